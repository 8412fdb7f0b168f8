// A stand-in for the Windows DirectShow media stack, not the real DirectShowLib library.
// No sound is played or captured: a graph keeps its state and a clock. Playing: RenderFile reads
// the duration from a RIFF/WAVE header and the position follows the clock. Recording: once
// RenderStream has connected the device to a writer, the file is (re)written as silence as long
// as the time the graph has run, when Run starts and whenever it stops running (Pause or Stop).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices.ComTypes;

namespace DirectShowLib
{
    public class FilterGraph : IFilterGraph2, IMediaControl, IBasicAudio, IMediaSeeking, IMediaPosition
    {
        readonly List<IBaseFilter> filters = new List<IBaseFilter>();
        readonly Stopwatch clock = new Stopwatch();
        bool running;
        long duration = -1;              // 100-ns ticks of the rendered file; -1 before RenderFile
        long seekBase;                   // position set by SetPositions
        long seekMark;                   // clock reading when seekBase was set
        long stopPosition = long.MaxValue;
        AsfWriterFilter recorder;

        /// <summary>-10000 (silence) to 0 (full), as set by put_Volume.</summary>
        internal int Volume { get; private set; }

        /// <summary>Play position in 100-ns ticks: the position last set plus the time run since.</summary>
        internal long CurrentPosition => Math.Min(stopPosition, seekBase + clock.Elapsed.Ticks - seekMark);

        /// <summary>Accepts RIFF/WAVE files only (detected by header, not extension); anything else
        /// fails with VFW_E_UNSUPPORTED_STREAM, a missing or unreadable file with the I/O error.</summary>
        public int RenderFile(string file, string playList)
        {
            long ticks;
            try
            {
                ticks = Wave.ReadDuration(file);
            }
            catch (Exception e)
            {
                return DsError.FromException(e);
            }
            if (ticks < 0)
            {
                return DsError.VFW_E_UNSUPPORTED_STREAM;
            }
            duration = ticks;
            return SetPositions(0, AMSeekingSeekingFlags.AbsolutePositioning, ticks, AMSeekingSeekingFlags.AbsolutePositioning);
        }

        public int AddSourceFilterForMoniker(IMoniker mon, IBindCtx ctx, string name, out IBaseFilter filter)
        {
            filter = null;
            if (!(mon is DeviceMoniker))
            {
                return DsError.E_INVALIDARG;
            }
            filter = Add(new DeviceSourceFilter());
            return 0;
        }

        public int Run()
        {
            if (!running)
            {
                int hr = recorder != null ? recorder.Write(clock.Elapsed.Ticks) : 0;
                if (hr != 0)
                {
                    return hr;
                }
                clock.Start();
                running = true;
            }
            return 0;
        }

        public int Pause()
        {
            return Halt();
        }

        /// <summary>Stops the clock; the position is kept.</summary>
        public int Stop()
        {
            return Halt();
        }

        public int put_Volume(int volume)
        {
            if (volume < -10000 || volume > 0)
            {
                return DsError.E_INVALIDARG;
            }
            Volume = volume;
            return 0;
        }

        public int GetDuration(out long duration)
        {
            duration = Math.Max(this.duration, 0);
            return this.duration < 0 ? DsError.E_NOTIMPL : 0;
        }

        /// <summary>AbsolutePositioning sets a position; NoPositioning or a null value keeps it.</summary>
        public int SetPositions(DsLong current, AMSeekingSeekingFlags currentFlags, DsLong stop, AMSeekingSeekingFlags stopFlags)
        {
            long from = Pick(current, currentFlags, CurrentPosition);
            long to = Pick(stop, stopFlags, stopPosition);
            if (from < 0 || to < from)
            {
                return DsError.E_INVALIDARG;
            }
            seekBase = from;
            seekMark = clock.Elapsed.Ticks;
            stopPosition = to;
            return 0;
        }

        static long Pick(DsLong value, AMSeekingSeekingFlags flags, long old)
        {
            return value != null && flags == AMSeekingSeekingFlags.AbsolutePositioning ? value.Value : old;
        }

        int Halt()
        {
            bool wasRunning = running;
            clock.Stop();
            running = false;
            return wasRunning && recorder != null ? recorder.Write(clock.Elapsed.Ticks) : 0;
        }

        internal IBaseFilter Add(IBaseFilter filter)
        {
            filters.Add(filter);
            return filter;
        }

        internal int Connect(object source, IBaseFilter renderer)
        {
            var device = source as DeviceSourceFilter;
            var writer = renderer as AsfWriterFilter;
            if (device == null || writer == null || !filters.Contains(device) || !filters.Contains(writer))
            {
                return DsError.E_INVALIDARG;
            }
            recorder = writer;
            return 0;
        }
    }
}
