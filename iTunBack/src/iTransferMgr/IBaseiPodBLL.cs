using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// The manager object that GetiPodBLLMgr returns. This is a COM vtable interface: the native
    /// side binds each method by its position, so never reorder, insert or remove members here.
    /// </summary>
    [ComImport,
     Guid("5E0A7C1B-3D64-4F8E-9A21-B7C4D9E6F031"),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBaseiPodBLL
    {
        /// <summary>
        /// 1 on success. Connect (1) and disconnect (2) notifications arrive later on a native
        /// thread, with the device's iTransfer pointer as sender.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int NotificationSubscribe(IntPtr callback, IntPtr receiver);

        /// <summary>
        /// Codes 6 (an iTunes modal dialog appeared) and 7 (it is gone) arrive on a native thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetCallbackiTunesModalDialog(IntPtr callback);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int CancelOperator();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool GetMediaId3Info([MarshalAs(UnmanagedType.LPWStr)]string filePath, int fileType, IntPtr fileInfo);

        /// <summary>
        /// taskInfo points to a DeviceFileInfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool AddMusicToiTunesLib(IntPtr taskInfo, [MarshalAs(UnmanagedType.LPWStr)]string filePath, IntPtr callback);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetEpubOrPdfInfo(
            [MarshalAs(UnmanagedType.LPWStr)]string filePath,
            [MarshalAs(UnmanagedType.LPWStr)]string artWorkPath,
            ref DeviceFileInfo taskInfo,
            int isEpub);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        bool FreeiTunes();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int UIRunItunes();

        /// <summary>
        /// Writes at most capacity - 1 characters, e.g. "10.7.0.21" into a builder of capacity 10.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetiTunesVerWithoutRuniTunes([Out, MarshalAs(UnmanagedType.LPWStr)]StringBuilder iTunesVersion);

        /// <summary>
        /// 0 = ok, 1 = iTunes not installed, 2 = iTunes locked.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int IsNeedSetupiTunes();
    }
}
