// A stand-in for the Windows DirectShow media stack, not the real DirectShowLib library.
// The "ASF writer" writes a RIFF/WAVE file of silence (8 kHz, 16-bit, mono PCM) whatever the
// file name or the profile; readers detect the format by header.
using System;
using System.IO;
using System.Text;

namespace DirectShowLib
{
    public class CaptureGraphBuilder2 : ICaptureGraphBuilder2
    {
        FilterGraph graph;

        /// <summary>The graph must be a FilterGraph of this assembly.</summary>
        public int SetFiltergraph(IGraphBuilder graph)
        {
            this.graph = (FilterGraph)graph;
            return 0;
        }

        /// <summary>Only MediaSubType.Asf is accepted; mux and sink are the same writer filter.</summary>
        public int SetOutputFileName(Guid type, string file, out IBaseFilter mux, out IFileSinkFilter sink)
        {
            var writer = type == MediaSubType.Asf ? new AsfWriterFilter(file) : null;
            mux = writer;
            sink = writer;
            return writer == null ? DsError.Unsupported : 0;
        }

        /// <summary>Connects the device to the writer; category, type and source are not read.</summary>
        public int RenderStream(Guid? category, Guid? mediaType, object source, IBaseFilter compressor, IBaseFilter renderer)
        {
            graph.Recorder = (AsfWriterFilter)renderer;
            return 0;
        }
    }

    internal sealed class DeviceSourceFilter : IBaseFilter
    {
    }

    internal sealed class AsfWriterFilter : IBaseFilter, IFileSinkFilter, IConfigAsfWriter
    {
        readonly string path;

        internal AsfWriterFilter(string path)
        {
            this.path = path;
        }

        /// <summary>Any profile is accepted; the output stays 8 kHz mono PCM.</summary>
        public int ConfigureFilterUsingProfileGuid(Guid profile)
        {
            return 0;
        }

        internal int Write(long ticks)
        {
            try
            {
                Wave.WriteSilence(path, ticks);
                return 0;
            }
            catch (Exception e)
            {
                return e.HResult;
            }
        }
    }

    internal static class Wave
    {
        const int SampleRate = 8000;
        const int BlockAlign = 2;    // 16-bit mono
        const int ByteRate = SampleRate * BlockAlign;

        internal static void WriteSilence(string path, long ticks)
        {
            long size = ticks * SampleRate / TimeSpan.TicksPerSecond * BlockAlign;
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write(Encoding.ASCII.GetBytes("RIFFxxxxWAVEfmt "));
                w.Write(16);
                w.Write((short)1);              // PCM
                w.Write((short)1);              // mono
                w.Write(SampleRate);
                w.Write(ByteRate);
                w.Write((short)BlockAlign);
                w.Write((short)16);
                w.Write(Encoding.ASCII.GetBytes("data"));
                w.Write((uint)size);
                var zeros = new byte[ByteRate];
                for (long left = size; left > 0; left -= zeros.Length)
                {
                    w.Write(zeros, 0, (int)Math.Min(left, zeros.Length));
                }
                w.Seek(4, SeekOrigin.Begin);
                w.Write((uint)(36 + size));
            }
        }

        /// <summary>Duration in 100-ns ticks (data size / byte rate), or -1 if not a RIFF/WAVE file.</summary>
        internal static long ReadDuration(string path)
        {
            using (var r = new BinaryReader(File.OpenRead(path)))
            {
                Stream s = r.BaseStream;
                if (s.Length < 12)
                {
                    return -1;
                }
                string riff = Tag(r);
                r.ReadUInt32();
                if (riff != "RIFF" || Tag(r) != "WAVE")
                {
                    return -1;
                }
                long byteRate = 0;
                while (s.Position + 8 <= s.Length)
                {
                    string id = Tag(r);
                    long size = r.ReadUInt32();
                    long next = s.Position + size + (size & 1);
                    if (id == "fmt " && size >= 16)
                    {
                        r.ReadBytes(8);
                        byteRate = r.ReadUInt32();
                    }
                    else if (id == "data")
                    {
                        return byteRate > 0 ? size * TimeSpan.TicksPerSecond / byteRate : -1;
                    }
                    s.Position = next;
                }
                return -1;
            }
        }

        static string Tag(BinaryReader r)
        {
            return Encoding.ASCII.GetString(r.ReadBytes(4));
        }
    }
}
