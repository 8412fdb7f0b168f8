// A stand-in for the Windows DirectShow media stack, not the real DirectShowLib library.
using System;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    public static class DsError
    {
        internal const int E_NOTIMPL = unchecked((int)0x80004001);
        internal const int E_FAIL = unchecked((int)0x80004005);
        internal const int E_UNEXPECTED = unchecked((int)0x8000FFFF);
        internal const int E_INVALIDARG = unchecked((int)0x80070057);
        internal const int VFW_E_UNSUPPORTED_STREAM = unchecked((int)0x80040265);

        /// <summary>Throws the exception that matches a failure HRESULT (hr &lt; 0); does nothing otherwise.</summary>
        public static void ThrowExceptionForHR(int hr)
        {
            if (hr < 0)
            {
                Exception e = Marshal.GetExceptionForHR(hr);
                throw e is COMException ? new COMException("DirectShow error 0x" + hr.ToString("X8"), hr) : e;
            }
        }

        internal static int FromException(Exception e)
        {
            return e.HResult < 0 ? e.HResult : E_FAIL;
        }
    }

    public enum AMSeekingSeekingFlags
    {
        NoPositioning = 0,
        AbsolutePositioning = 1
    }

    public static class MediaSubType
    {
        public static readonly Guid Asf = new Guid("3DB80F90-9412-11D1-ADED-0000F8754B99");
    }

    public static class FilterCategory
    {
        public static readonly Guid AudioInputDevice = new Guid("33D9A762-90C8-11D0-BD43-00A0C911CE86");
    }

    /// <summary>A 64-bit value passed by reference; null means "no value".</summary>
    public class DsLong
    {
        internal readonly long Value;

        public DsLong(long value)
        {
            Value = value;
        }

        public static implicit operator DsLong(long value)
        {
            return new DsLong(value);
        }
    }

    /// <summary>A GUID passed by reference; null means "any".</summary>
    public class DsGuid
    {
        internal readonly Guid Value;

        public DsGuid(Guid value)
        {
            Value = value;
        }

        public static implicit operator DsGuid(Guid value)
        {
            return new DsGuid(value);
        }
    }
}
