// A stand-in for the Windows DirectShow media stack, not the real DirectShowLib library.
// Plain C# interfaces with only the members the client calls; methods return HRESULTs (0 = S_OK).
using System;

namespace DirectShowLib
{
    public interface IBaseFilter
    {
    }

    public interface IFileSinkFilter
    {
    }

    public interface IMediaPosition
    {
    }

    public interface IGraphBuilder
    {
        int RenderFile(string file, string playList);
    }

    public interface IFilterGraph2 : IGraphBuilder
    {
        int AddSourceFilterForMoniker(DeviceMoniker mon, object ctx, string name, out IBaseFilter filter);
    }

    public interface IMediaControl
    {
        int Run();
        int Pause();
        int Stop();
    }

    public interface IBasicAudio
    {
        int put_Volume(int volume);
    }

    public interface IMediaSeeking
    {
        int GetDuration(out long duration);
        int SetPositions(long current, AMSeekingSeekingFlags currentFlags, long stop, AMSeekingSeekingFlags stopFlags);
    }

    public interface ICaptureGraphBuilder2
    {
        int SetFiltergraph(IGraphBuilder graph);
        int SetOutputFileName(Guid type, string file, out IBaseFilter mux, out IFileSinkFilter sink);
        int RenderStream(Guid? category, Guid? mediaType, object source, IBaseFilter compressor, IBaseFilter renderer);
    }

    public interface IConfigAsfWriter
    {
        int ConfigureFilterUsingProfileGuid(Guid profile);
    }
}
