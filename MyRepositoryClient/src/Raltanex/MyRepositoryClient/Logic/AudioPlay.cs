using System;
using System.Runtime.InteropServices;
using DirectShowLib;
using Raltanex.MyRepositoryClient.Forms;


namespace Raltanex.MyRepositoryClient.Logic
{
    public class AudioPlay
    {
        /// <summary>
        /// put_Volume takes hundredths of a decibel from -10000 to 0, so 0 is full volume and
        /// -10000 is silence.
        /// </summary>
        const int VolumeFull = 0;
        const int VolumeSilence = -10000;
        IGraphBuilder graphBuilder;
        IMediaControl mediaControl;
        IBasicAudio basicAudio;
        public IMediaSeeking mediaSeeking;
        IMediaPosition mediaPosition;
        /// <summary>
        /// Returns the duration of the loaded media; zero if no media is loaded.
        /// </summary>
        public TimeSpan Duration
        {
            // GetDuration returns 100-nanosecond units, the same unit as TimeSpan ticks, so no
            // conversion is needed.
            get
            {
                long ticks = 0;
                if (mediaSeeking != null)
                {
                    int hr = mediaSeeking.GetDuration(out ticks);
                    DsError.ThrowExceptionForHR(hr);
                }
                return TimeSpan.FromTicks(ticks);
            }
        }
        /// <summary>
        /// Sets fast forward or rewind on the media to the specified position.
        /// </summary>
        /// <param name="seconds"></param>
        public void SetPosition(int seconds)
        {
            if (mediaSeeking != null)
            {
                // The stop position is set to the full duration, so seeking also resumes play to
                // the end; seconds converts through TimeSpan, so 90 becomes 900,000,000 ticks.
                mediaSeeking.SetPositions(
                    new TimeSpan(0, 0, seconds).Ticks,
                    AMSeekingSeekingFlags.AbsolutePositioning,
                    Duration.Ticks,
                    AMSeekingSeekingFlags.AbsolutePositioning);
            }
        }
        /// <summary>
        /// Each call builds a new graph without stopping or releasing the previous one; call Stop
        /// first.
        /// </summary>
        public void OpenFile(string fileName)
        {
            int hr = 0;

            // Don't do anything if the file name is blank.
            if (fileName == string.Empty)
                return;

            // Tell the graph to render the file.
            graphBuilder = (IGraphBuilder)new FilterGraph();
            // RenderFile picks and connects the filters itself; a failure HRESULT becomes an
            // exception before any fields except graphBuilder are set.
            hr = graphBuilder.RenderFile(fileName, null);
            DsError.ThrowExceptionForHR(hr);

            // Get media control interfaces.
            mediaControl = (IMediaControl)graphBuilder;
            mediaSeeking = (IMediaSeeking)graphBuilder;
            mediaPosition = (IMediaPosition)graphBuilder;
            // A graph with no audio renderer leaves basicAudio null, and SetVolume then does
            // nothing.
            basicAudio = graphBuilder as IBasicAudio;

            // Start the movie playing.
            hr = mediaControl.Run();
            DsError.ThrowExceptionForHR(hr);
        }
        public void Stop()
        {
            if (mediaControl != null)
            {
                mediaControl.Stop();
            }

            CloseInterfaces();
        }
        /// <summary>
        /// Sets the volume of any audio streams rendered.
        /// </summary>
        /// <param name="value">Volume in decibels</param>
        public void SetVolume(int value)
        {
            if (basicAudio != null)
            {
                basicAudio.put_Volume(value);
            }
        }
        /// <summary>
        /// The interface fields all point at the same COM object as graphBuilder, so they are only
        /// cleared and it is released once.
        /// </summary>
        void CloseInterfaces()
        {
            try
            {
                if (mediaSeeking != null)
                {
                    mediaSeeking = null;
                }
                if (mediaPosition != null)
                {
                    mediaPosition = null;
                }
                if (mediaControl != null)
                {
                    mediaControl = null;
                }
                if (basicAudio != null)
                {
                    basicAudio = null;
                }
                if (graphBuilder != null)
                    Marshal.ReleaseComObject(graphBuilder);
                graphBuilder = null;
            }
            catch { }
        }
    }
}
