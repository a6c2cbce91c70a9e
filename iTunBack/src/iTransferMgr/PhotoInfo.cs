using System;
using System.Runtime.InteropServices;

namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// Only named by UIGetPhotoInfoByIndex/UIGetPhotoInfoByID, which nothing calls; it has no
    /// fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct PhotoInfo
    {
    }
}
