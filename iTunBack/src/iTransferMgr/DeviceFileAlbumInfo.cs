using System;
using System.Runtime.InteropServices;

namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// A device playlist. The bool crosses as a 4-byte BOOL.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct DeviceFileAlbumInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string Title;
        public bool SmartPalylist;
        public uint SongCount;
    }
}
