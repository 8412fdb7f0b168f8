/*
 * Records audio from a DirectShow capture device into an ASF file. The constructor stores the
 * device. Start builds a fresh filter graph through SetupGraph, which connects the device's source
 * filter to an ASF writer set to a Windows Media profile, then runs the graph and sets m_bRunning.
 * Pause pauses the graph and clears the flag, so the next Start stops and releases that graph and
 * builds a new one for the given file rather than resuming. CloseInterfaces, reached from Start,
 * Dispose and the finalizer, stops the graph and releases it.
 */
using System;
using System.Runtime.InteropServices;
using DirectShowLib;

namespace DirectShowFeatures.DXClasses
{
    public class AudioCapture  
    {
        //////////////////////////////////////////////////
        // VARIABLES
        //////////////////////////////////////////////////

	    private IFilterGraph2 m_FilterGraph = null;
        /// <summary>
        /// Taken from the graph at the end of SetupGraph; Start runs it and CloseInterfaces stops
        /// it.
        /// </summary>
        public IMediaControl m_mediaCtrl = null;
	    private DsDevice _audioInputDevice;
	    /// <summary>
	    /// True only between a successful Run in Start and the next Pause or CloseInterfaces; Start
	    /// and Pause check it, so a repeated call does nothing.
	    /// </summary>
	    public bool m_bRunning = false;

		/// <summary>
		/// Profile identifiers that can be passed to the ASF writer; SetupGraph passes
		/// WMProfile_V80_288MonoAudio.
		/// </summary>
		private static readonly Guid WMProfile_V80_288MonoAudio = new Guid("7EA3126D-E1BA-4716-89AF-F65CEE0C0C67");
		private static readonly Guid WMProfile_V80_288StereoAudio = new Guid("7E4CAB5C-35DC-45bb-A7C0-19B28070D0CC");
		private static readonly Guid WMProfile_V80_32StereoAudio = new Guid("60907F9F-B352-47e5-B210-0EF1F47E9F9D");
		private static readonly Guid WMProfile_V80_48StereoAudio = new Guid("5EE06BE5-492B-480a-8A8F-12F373ECF9D4");
		private static readonly Guid WMProfile_V80_64StereoAudio = new Guid("09BB5BC4-3176-457f-8DD6-3CD919123E2D");
		private static readonly Guid WMProfile_V80_96StereoAudio = new Guid("1FC81930-61F2-436f-9D33-349F2A1C0F10");
		private static readonly Guid WMProfile_V80_128StereoAudio = new Guid("407B9450-8BDC-4ee5-88B8-6F527BD941F2");
        // http://msdn.microsoft.com/workshop/imedia/windowsmedia/forstudents/wmencode.asp


		//////////////////////////////////////////////////
		// PUBLIC METHODS
		//////////////////////////////////////////////////

        public AudioCapture(DsDevice audioInputDevice)
        {
            _audioInputDevice = audioInputDevice;
        }

        public void Start(String outFileName)
        {
            if (!m_bRunning)
            {
                // A graph left by Pause or by a failed Run is stopped and released first.
                CloseInterfaces();
                SetupGraph(_audioInputDevice, outFileName);
                int hr = m_mediaCtrl.Run();
                // ThrowExceptionForHR throws for a failure HRESULT, so m_bRunning stays false and
                // the built graph waits for the next Start or Dispose to release it.
                Marshal.ThrowExceptionForHR(hr);

                m_bRunning = true;
            }
        }

        public void Pause()
        {
            if (m_bRunning)
            {
                // This is the same graph that m_mediaCtrl refers to, cast again to IMediaControl.
                IMediaControl mc = m_FilterGraph as IMediaControl;

                // Pause the graph
                int hr = mc.Pause();
                Marshal.ThrowExceptionForHR(hr);

                // After this, a following Start does not resume: it stops and releases this graph
                // and records into the file name passed to that call.
                m_bRunning = false;
            }
        }

        public void SetupGraph(DsDevice dev, String szOutputFileName)
        {
            int hr;

            IBaseFilter pSource = null;
            ICaptureGraphBuilder2 capGraph = null;
            IFileSinkFilter sink = null;
            IBaseFilter pMux = null;

            // The new graph is stored in the field before any step can fail, so if a later step
            // throws, CloseInterfaces can still release the partly built graph.
            m_FilterGraph = (IFilterGraph2)new FilterGraph();

            try
            {
                capGraph = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
                hr = capGraph.SetFiltergraph(m_FilterGraph);
                Marshal.ThrowExceptionForHR(hr);

                hr = m_FilterGraph.AddSourceFilterForMoniker(dev.Mon, null, dev.Name, out pSource);
                Marshal.ThrowExceptionForHR(hr);

                // With MediaSubType.Asf the builder adds an ASF writer for the file and returns it
                // as pMux, along with its file sink interface.
                hr = capGraph.SetOutputFileName(
                    MediaSubType.Asf,
                    szOutputFileName,
                    out pMux,
                    out sink);
                Marshal.ThrowExceptionForHR(hr);

                // The writer gets its profile here, before RenderStream connects the source to it.
                IConfigAsfWriter configAsf = pMux as IConfigAsfWriter;

                hr = configAsf.ConfigureFilterUsingProfileGuid(WMProfile_V80_288MonoAudio);
                Marshal.ThrowExceptionForHR(hr);

                // Null pin category and media type let the builder choose the source's output pin
                // and insert any filters needed between the source and the writer.
                hr = capGraph.RenderStream(null, null, pSource, null, pMux);
                Marshal.ThrowExceptionForHR(hr);
                
                m_mediaCtrl = m_FilterGraph as IMediaControl;
            }
            finally
            {
                // The graph holds its own references to the filters it contains, so releasing
                // these local references here does not tear the graph down; they are released on
                // success and on failure alike.
                if (pSource != null)
                {
                    ReleaseComObject(pSource);
                    pSource = null;
                }
                if (capGraph != null)
                {
                    ReleaseComObject(capGraph);
                }
                if (sink != null)
                {
                    ReleaseComObject(sink);
                }
                if (pMux != null)
                {
                    ReleaseComObject(pMux);
                }
            }
        } // end SetupGraph

        //////////////////////////////////////////////////
        // DISPOSING
        //////////////////////////////////////////////////

        #region IDisposable Members

        public void Dispose()
        {
            // Finalization is suppressed first so the finalizer cannot run cleanup again on an
            // object that is already closed.
            GC.SuppressFinalize(this);
            CloseInterfaces();
        }

        ~AudioCapture()
        {
            Dispose();
        }

        #endregion

        private void CloseInterfaces()
        {
            try
            {
                if (m_mediaCtrl != null)
                {
                    // Errors from Stop are swallowed so that the graph below is still released.
                    m_mediaCtrl.Stop();
                    m_bRunning = false;
                }
            }
            catch { }

            if (m_FilterGraph != null)
            {
                ReleaseComObject(m_FilterGraph);
                // Clearing the field makes a later call, such as Dispose after Start, skip the
                // release.
                m_FilterGraph = null;
            }
        } // end CloseInterfaces

        /// <summary>
        /// Releases a COM object; an object of a graph that is no COM object (as on a platform
        /// without COM) has nothing to release.
        /// </summary>
        private static void ReleaseComObject(object comObject)
        {
            if (Marshal.IsComObject(comObject))
            {
                Marshal.ReleaseComObject(comObject);
            }
        }
    }
}
