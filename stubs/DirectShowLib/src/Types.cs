// A stand-in for the Windows DirectShow media stack, not the real DirectShowLib library.
// The GUIDs are the stand-in's own, made anew each run: the callers only hand them back to it.
using System;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    public static class DsError
    {
        /// <summary>The stand-in's own failure HRESULT (customer bit set): a file or media type it does not take.</summary>
        internal const int Unsupported = unchecked((int)0xA0000001);

        /// <summary>Throws the exception that matches a failure HRESULT (hr &lt; 0); does nothing otherwise.</summary>
        public static void ThrowExceptionForHR(int hr)
        {
            if (hr < 0)
            {
                Exception e = Marshal.GetExceptionForHR(hr);
                throw e is COMException ? new COMException("DirectShow error 0x" + hr.ToString("X8"), hr) : e;
            }
        }
    }

    public enum AMSeekingSeekingFlags
    {
        AbsolutePositioning
    }

    public static class MediaSubType
    {
        public static readonly Guid Asf = Guid.NewGuid();
    }

    public static class FilterCategory
    {
        public static readonly Guid AudioInputDevice = Guid.NewGuid();
    }
}
