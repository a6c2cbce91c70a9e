using System;
using System.Runtime.InteropServices;

namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// Name, model (e.g. "iPhone 4") and firmware version (e.g. "4.3.3") of a device.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct DeviceInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string DeviceName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string TypeName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string Version;
    }
}
