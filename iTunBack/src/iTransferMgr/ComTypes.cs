using System;
using System.Text;
using System.Runtime.InteropServices;

namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// Transfer notification from native code. It must stay Ansi: Mono aborts when it builds the
    /// function pointer of a delegate that marshals a StringBuilder as Unicode.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Winapi, CharSet = CharSet.Ansi)]
    public delegate void ComSyncEvent(IntPtr iPodBaseBLL, StringBuilder fileName, int code, int param);

    /// <summary>
    /// Device notification: 1 = connected, 2 = disconnected (sender = the device's iTransfer
    /// pointer); iTunes modal dialog: 6 = shown, 7 = gone, 8 = OK/Yes, 9 = Cancel/No.
    /// </summary>
    public delegate void ComConnectNotifyHandler(IntPtr sender, IntPtr receiver, int NotifiCode, int NotifiParam);

    /// <summary>
    /// param values of a ComSyncEvent.
    /// </summary>
    public enum ComNotify
    {
        THE_NOTIFY_TRANSFER_FILE_WRITE = 1001,
        THE_NOTIFY_SYNC_WRITE_PROGRESS = 1002,
    }

    /// <summary>
    /// 0 = photo, 1 = video (GetVideoorPhotoCount).
    /// </summary>
    public enum PreviewType
    {
        PREVIEW_PHOTO = 0,
        PREVIEW_VEDIO = 1,
    }

    /// <summary>
    /// Device media types, passed straight through as the type code of a device query.
    /// </summary>
    public enum DeviceMediaType : uint
    {
        AudioBook = 0x8,
        Epub = 0x400000,
        PDF = 0x800000,
    }
}
