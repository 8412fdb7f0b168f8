// A stand-in for the Windows DirectShow media stack, not the real DirectShowLib library.
// There is no device enumeration: the audio input category holds one stand-in device that
// records silence.
using System;
using System.Runtime.InteropServices.ComTypes;

namespace DirectShowLib
{
    public class DsDevice
    {
        internal DsDevice(IMoniker mon, string name)
        {
            Mon = mon;
            Name = name;
        }

        public IMoniker Mon { get; }

        public string Name { get; }

        /// <summary>One stand-in device for FilterCategory.AudioInputDevice; none for other categories.</summary>
        public static DsDevice[] GetDevicesOfCat(Guid category)
        {
            if (category != FilterCategory.AudioInputDevice)
            {
                return new DsDevice[0];
            }
            return new[] { new DsDevice(new DeviceMoniker(), "Stand-in audio input (silence)") };
        }
    }

    /// <summary>Names the stand-in device; FilterGraph.AddSourceFilterForMoniker accepts only this moniker.</summary>
    internal sealed class DeviceMoniker : IMoniker
    {
        const string Text = "@device:stand-in:audio-input";

        public void GetDisplayName(IBindCtx c, IMoniker l, out string name) => name = Text;
        public int IsEqual(IMoniker other) => other is DeviceMoniker ? 0 : 1;
        public void Hash(out int hash) => hash = Text.GetHashCode();
        public int IsDirty() => 1;
        public int IsSystemMoniker(out int kind)
        {
            kind = 0;
            return 1;
        }

        // Not needed by the callers.
        public void GetClassID(out Guid id) => throw new NotSupportedException();
        public void Load(IStream s) => throw new NotSupportedException();
        public void Save(IStream s, bool clear) => throw new NotSupportedException();
        public void GetSizeMax(out long size) => throw new NotSupportedException();
        public void BindToObject(IBindCtx c, IMoniker l, ref Guid iid, out object o) => throw new NotSupportedException();
        public void BindToStorage(IBindCtx c, IMoniker l, ref Guid iid, out object o) => throw new NotSupportedException();
        public void Reduce(IBindCtx c, int how, ref IMoniker l, out IMoniker m) => throw new NotSupportedException();
        public void ComposeWith(IMoniker r, bool only, out IMoniker m) => throw new NotSupportedException();
        public void Enum(bool forward, out IEnumMoniker e) => throw new NotSupportedException();
        public int IsRunning(IBindCtx c, IMoniker l, IMoniker n) => throw new NotSupportedException();
        public void GetTimeOfLastChange(IBindCtx c, IMoniker l, out FILETIME t) => throw new NotSupportedException();
        public void Inverse(out IMoniker m) => throw new NotSupportedException();
        public void CommonPrefixWith(IMoniker o, out IMoniker m) => throw new NotSupportedException();
        public void RelativePathTo(IMoniker o, out IMoniker m) => throw new NotSupportedException();
        public void ParseDisplayName(IBindCtx c, IMoniker l, string name, out int eaten, out IMoniker m) => throw new NotSupportedException();
    }
}
