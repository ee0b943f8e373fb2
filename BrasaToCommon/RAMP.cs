/*
 * Lays out a gamma ramp for SetDeviceGammaRamp in sequential order, with three inline 256-entry
 * UInt16 arrays, one per colour channel.
 */
namespace BrasaToCommon
{
    using System;
    using System.Runtime.InteropServices;

    // for win32 SetDeviceGammaRamp (c# compatible)
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct RAMP
    {
        /// <summary>
        /// In a default struct these arrays are null, and each must hold exactly 256 entries before
        /// marshalling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public UInt16[] Red;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public UInt16[] Green;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public UInt16[] Blue;
    }

}
