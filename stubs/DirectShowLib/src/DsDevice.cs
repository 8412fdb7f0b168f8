// A stand-in for the Windows DirectShow media stack, not the real DirectShowLib library.
// There is no device enumeration: the audio input category holds one stand-in device that
// records silence.
using System;

namespace DirectShowLib
{
    public class DsDevice
    {
        internal DsDevice(DeviceMoniker mon, string name)
        {
            Mon = mon;
            Name = name;
        }

        public DeviceMoniker Mon { get; }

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

    /// <summary>Names the stand-in device for FilterGraph.AddSourceFilterForMoniker, which reads nothing else from it.</summary>
    public sealed class DeviceMoniker
    {
        internal DeviceMoniker()
        {
        }
    }
}
