using System;
using System.Runtime.InteropServices;

namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// One track, as the device or the iTunes library describes it. The layout is shared with the
    /// native library: the 8-byte field comes first and the strings are inline arrays.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct DeviceFileInfo
    {
        public ulong dbid;              // 64位歌曲ID
        public uint MediaType;          // 媒体类型
        public uint size;               // 文件大小(字节)
        public uint length;             // 时长(毫秒)
        public uint dwTrackID;          // iTunes Track ID
        public uint ulArtworkID;        // 封面ID
        public byte ucHasArtwork;       // 1 表示有封面
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string Title;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string Artist;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string Album;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string Genre;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string pfiletype;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string Location;         // 设备上的路径, 含扩展名
    }
}
