// A stand-in for the Windows DirectShow media stack, not the real DirectShowLib library.
// No sound is played or captured: a graph keeps its state and a clock. Playing: RenderFile reads
// the duration from a RIFF/WAVE header. Recording: once RenderStream has connected the device to
// a writer, the file is (re)written as silence as long as the time the graph has run, when Run
// starts and whenever it stops running (Pause or Stop).
using System;
using System.Diagnostics;

namespace DirectShowLib
{
    public class FilterGraph : IFilterGraph2, IMediaControl, IBasicAudio, IMediaSeeking, IMediaPosition
    {
        readonly Stopwatch clock = new Stopwatch();
        long duration;                   // 100-ns ticks of the rendered file

        /// <summary>The writer RenderStream connected the device to; null in a playing graph.</summary>
        internal AsfWriterFilter Recorder { get; set; }

        /// <summary>Accepts RIFF/WAVE files only (detected by header, not extension); anything else
        /// fails with DsError.Unsupported, a missing or unreadable file with the I/O error.</summary>
        public int RenderFile(string file, string playList)
        {
            long ticks;
            try
            {
                ticks = Wave.ReadDuration(file);
            }
            catch (Exception e)
            {
                return e.HResult;
            }
            if (ticks < 0)
            {
                return DsError.Unsupported;
            }
            duration = ticks;
            return 0;
        }

        public int AddSourceFilterForMoniker(DeviceMoniker mon, object ctx, string name, out IBaseFilter filter)
        {
            filter = new DeviceSourceFilter();
            return 0;
        }

        public int Run()
        {
            if (!clock.IsRunning)
            {
                int hr = Write();
                if (hr != 0)
                {
                    return hr;
                }
                clock.Start();
            }
            return 0;
        }

        public int Pause()
        {
            return Halt();
        }

        /// <summary>Stops the clock, as Pause does.</summary>
        public int Stop()
        {
            return Halt();
        }

        /// <summary>No sound is played, so the volume is not kept.</summary>
        public int put_Volume(int volume)
        {
            return 0;
        }

        public int GetDuration(out long duration)
        {
            duration = this.duration;
            return 0;
        }

        /// <summary>No sound is played, so there is no position to move.</summary>
        public int SetPositions(long current, AMSeekingSeekingFlags currentFlags, long stop, AMSeekingSeekingFlags stopFlags)
        {
            return 0;
        }

        int Halt()
        {
            if (!clock.IsRunning)
            {
                return 0;
            }
            clock.Stop();
            return Write();
        }

        int Write()
        {
            return Recorder != null ? Recorder.Write(clock.Elapsed.Ticks) : 0;
        }
    }
}
