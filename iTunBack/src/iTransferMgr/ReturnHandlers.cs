using System;

namespace iTunBack.iTransferMgr
{
    // 在 STA 工作线程上执行的委托（Synchronizer.Invoke 的参数），返回值按确切类型取出
    public delegate void VoidReturnHandler();
    public delegate bool BoolReturnHandler();
    public delegate int IntReturnHandler();
    public delegate uint UintReturnHandler();
    /// <summary>
    /// Because of ref, the worker can fill the caller's DeviceFileInfo in place and still return a
    /// bool.
    /// </summary>
    public delegate bool TransferMediaToiPhoneHandler(ref DeviceFileInfo deviceInfo);
    /// <summary>
    /// outItem is ref, not out, so the caller must initialise it before the call.
    /// </summary>
    public delegate int IntReturnIntptrHandler(ref IntPtr outItem);
    public delegate uint SaveOutArtworkImageByImageIDHandler(ref int fileFormat, ref int width);
    public delegate bool DeleteMediaFromiPhoneHandle();
    public delegate int FindBookTrackEventHandle(ref DeviceFileInfo taskInfo);
    public delegate bool BooleanRetMediaInfoParamHandler(ref DeviceFileInfo mediaInfo);
}
