/*
 * Wraps one shared native component, obtained through iTransferLib.GetiPodBLLMgr, and runs every
 * call to it on a single STA Synchronizer thread through runner.Invoke, so the component is
 * created and used on the same apartment thread. The runner, the component and the two
 * notification callbacks are static, so all wrappers share them. Each constructor raises
 * runnerNum, and the first one creates the runner and tries to obtain the component. Dispose
 * lowers the count and disposes the runner when it reaches zero. When the component is missing,
 * the methods return false or 0 without touching the runner.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
using iTunBack.Common;

namespace iTunBack.iTransferMgr
{
    public class ComBaseiPodBLL :IDisposable
    {
        /// <summary>
        /// Number of live wrappers. The constructor raises it and Dispose(true) lowers it. It
        /// decides when the shared runner is torn down.
        /// </summary>
        private static int runnerNum = 0;

        /// <summary>
        /// Shared STA worker on which every call into baseIPodB runs.
        /// </summary>
        private static Synchronizer runner;
        /// <summary>
        /// Shared component. It is set at most once per successful fetch and is never cleared, so a
        /// later wrapper built after the runner was disposed gets a new runner but keeps this
        /// instance.
        /// </summary>
        private static IBaseiPodBLL baseIPodB = null;

        // 声明通知事件 用来设置事件句柄
        private static ComConnectNotifyHandler comConnectNotifyEvent;
        /// <summary>
        /// Both callback fields hold the delegates whose function pointers were handed to native
        /// code, so the delegates stay reachable while native code may still call them.
        /// </summary>
        private static ComConnectNotifyHandler callbackiTunesModalDialogEvent;

        public ComBaseiPodBLL()
        {
            runnerNum++;
            if (runner == null)
            {
                // STA so that the component obtained below lives in a single-threaded apartment on
                // the runner's thread.
                runner = new Synchronizer(ApartmentState.STA);
            }
            if (null == baseIPodB)
            {
                // Fetching the component inside the runner ties its creation to the same thread
                // that later calls it.
                runner.Invoke(new VoidReturnHandler(delegate()
                {
                    IntPtr iPodBLLPtr = IntPtr.Zero;
                    iTunBack.Common.UtilityTools.DebugLog.WriteString("iTransferLib ComBaseiPodBLL :Enter ");
                    iTransferLib.GetiPodBLLMgr(out iPodBLLPtr);
                    if (iPodBLLPtr != IntPtr.Zero)
                    {
                        // Marshal.GetObjectForIUnknown gives a managed wrapper over the raw
                        // interface pointer. If the pointer stays zero, baseIPodB stays null and
                        // Available reports false.
                        baseIPodB = (IBaseiPodBLL)Marshal.GetObjectForIUnknown(iPodBLLPtr);
                        Marshal.AddRef(iPodBLLPtr);
                    }
                    iTunBack.Common.UtilityTools.DebugLog.WriteString("iTransferLib ComBaseiPodBLL :Out ");
                } 
                ), null);
              
            }
        }

        /// <summary>
        /// Dispose(false) does nothing, so a wrapper that is only finalized never lowers runnerNum.
        /// </summary>
        ~ComBaseiPodBLL()
        {
            this.Dispose(false);
        }


        /// <summary>
        /// 通知定制 -- 激活设备断开通知
        /// </summary>
        /// <param name="connectCallBack"></param>
        /// <returns></returns>
        internal bool NotificationSubscribe(ComConnectNotifyHandler connectCallBack,IntPtr receiver)
        {
            // The native call reports success as 1. Any other value becomes false.
            return (baseIPodB == null) ? false : (bool)runner.Invoke(new BoolReturnHandler(delegate()
            {
                comConnectNotifyEvent = connectCallBack;
                return (baseIPodB.NotificationSubscribe(Marshal.GetFunctionPointerForDelegate(comConnectNotifyEvent), receiver) == 1);
            }), null);
        }

        internal bool CallbackiTunesModalDialog(ComConnectNotifyHandler callBackiTunesModalDialog)
        {
            return (baseIPodB == null) ? false : (bool)runner.Invoke(new BoolReturnHandler(delegate()
            {
                callbackiTunesModalDialogEvent = callBackiTunesModalDialog;
                // The native call's outcome is not checked, so this returns true whenever the
                // component exists.
                baseIPodB.SetCallbackiTunesModalDialog(Marshal.GetFunctionPointerForDelegate(callbackiTunesModalDialogEvent));
                return (true);
            }), null);
        }

        public bool CancelOperator()
        {
            return (baseIPodB == null) ? false : (bool)runner.Invoke(new BoolReturnHandler(delegate()
            {
                return (baseIPodB.CancelOperator() == 1);
            }), null);
        }

        /// <summary>
        /// 获取设备文件信息 -- 此方法已过时
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="fileType"></param>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        public bool GetMediaId3Info(string filePath, int fileType, ref DeviceFileInfo fileInfo)
        {
            filePath = CheckFilePath.CheckFilePathWithStandard(filePath);
            // The delegate writes its ref argument into this array, which is copied back below.
            object[] args = new object[] { fileInfo };
            // Invoke passes args to the delegate. Its ref parameter updates args[0], which is why
            // fileInfo is read back from the array afterwards.
            bool bResult = (baseIPodB == null) ? false : (bool)runner.Invoke(new BooleanRetMediaInfoParamHandler(delegate(ref DeviceFileInfo mediaInfo)
            {
                // The native call fills a structure that it is given room for.
                IntPtr mediaInfoPointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DeviceFileInfo)));
                // fDeleteOld is false because the block was just allocated and holds no earlier
                // structure to release.
                Marshal.StructureToPtr(mediaInfo, mediaInfoPointer, false);
                bool result = baseIPodB.GetMediaId3Info(filePath, fileType, mediaInfoPointer);
                mediaInfo = (DeviceFileInfo)Marshal.PtrToStructure(mediaInfoPointer, typeof(DeviceFileInfo));
                // The structure is copied back into mediaInfo before the block is freed.
                Marshal.FreeHGlobal(mediaInfoPointer);
                return result;
            }), args);
            fileInfo = (DeviceFileInfo)args[0];
            return bResult;
        }

        public bool AddFileToiTunesLib(string filePath)
        {
            // Uses a default DeviceFileInfo and passes no progress callback.
            return AddFileToiTunesLib(new DeviceFileInfo(), filePath, null);
        }

        public bool AddFileToiTunesLib(DeviceFileInfo taskInfo, string filePath,ComSyncEvent callback)
        {
            bool bResult = false;
            // Any exception, including one raised while marshalling or inside the runner, is
            // swallowed, and the method returns false.
            try
            {
                filePath = CheckFilePath.CheckFilePathWithStandard(filePath);
                // 获取callback的值
                IntPtr callbackPtr;
                // A null callback becomes a zero function pointer for the native side.
                if (null == callback)
                {
                    callbackPtr = IntPtr.Zero;
                }
                else
                {
                    callbackPtr = Marshal.GetFunctionPointerForDelegate(callback);
                }
                bResult = (baseIPodB == null) ? false : (bool)runner.Invoke(new BoolReturnHandler(delegate()
                {
                    // SizeOf is taken from the boxed taskInfo value, which gives the unmanaged
                    // size of DeviceFileInfo.
                    IntPtr pTaskInfo = Marshal.AllocHGlobal(Marshal.SizeOf(taskInfo));
                    Marshal.StructureToPtr(taskInfo, pTaskInfo, false);
                    bool added = baseIPodB.AddMusicToiTunesLib(pTaskInfo, filePath, callbackPtr);
                    Marshal.FreeHGlobal(pTaskInfo);
                    return added;
                }), null);
            }
            catch (Exception)
            {
            }
            return bResult;
        }

        public bool GetEpubOrPdfInfo(string filePath,
                                     string artWorkPath,
                                     ref DeviceFileInfo taskInfo,int isEpub)
        {
            bool bResult = false;
            filePath = CheckFilePath.CheckFilePathWithStandard(filePath);
            artWorkPath = CheckFilePath.CheckFilePathWithStandard(artWorkPath);
            // A local copy is used because C# does not let an anonymous method capture the ref
            // parameter taskInfo. The result is copied out afterwards.
            DeviceFileInfo taskInfoTemp = new DeviceFileInfo();
            if (baseIPodB == null)
            {
                // On this path taskInfo is returned unchanged.
                return false;
            }
            bResult = (bool)runner.Invoke(new BoolReturnHandler(delegate()
            {
                return (1 == baseIPodB.GetEpubOrPdfInfo(filePath, artWorkPath, ref taskInfoTemp, isEpub));
            }), null);
            taskInfo = taskInfoTemp;
            return bResult;
        }

        public bool FreeiTunes()
        {
            return (baseIPodB == null) ? false : (bool)runner.Invoke(new BoolReturnHandler(delegate()
            {
                return baseIPodB.FreeiTunes();
            }), null);
        }

        public int RuniTunes()
        {
            // Returns 0 when the component is missing, so callers cannot tell that case apart from
            // a native result of 0.
            return (baseIPodB == null) ? 0 : (int)runner.Invoke(new IntReturnHandler(delegate()
            {
                return (baseIPodB.UIRunItunes());
            }), null);
        }

        /// <summary>
        /// 获取iTunes版本号  不启动iTunes
        /// </summary>
        /// <param name="iTunesVersion"></param>
        /// <returns></returns>
        public int GetiTunesVerWithoutRuniTunes(StringBuilder iTunesVersion)
        {
            // The native side writes the version into the caller's StringBuilder, so the caller
            // sets its capacity.
            return (baseIPodB == null) ? 0 : (int)runner.Invoke(new IntReturnHandler(delegate()
            {
                return (baseIPodB.GetiTunesVerWithoutRuniTunes(iTunesVersion));
            }), null);
        }

        public int NeedSetupiTunes()
        {
            int result = 0;
            if (baseIPodB != null)
            {
                result = (int)runner.Invoke(new IntReturnHandler(delegate()
                {
                    return (baseIPodB.IsNeedSetupiTunes());
                }), null);
            }
            return result;
        }

        /// <summary>
        /// 确定组件是否可用
        /// </summary>
        public bool Available
        {
            get { return baseIPodB != null; }
        }

        // 注册设备断开通知对函回调方法
        public ComConnectNotifyHandler ConnectNotifyEvent
        {
            // Subscribes with a zero receiver pointer and discards the success flag.
            set { NotificationSubscribe(value, IntPtr.Zero); }
        }

        // 注册操作状态回调方法（操作状态如动作栏等显示信息）
        public ComConnectNotifyHandler CallbackiTunesModalDialogEvent
        {
            set { this.CallbackiTunesModalDialog(value); }
        }

        // 获取BaseiPodBLL基类指针
        public IBaseiPodBLL BaseiPodBLL
        {
            get { return baseIPodB; }
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool dispose)
        {
            if (dispose)
            {
                // Each call lowers the count, so calling Dispose twice on one wrapper counts
                // twice.
                runnerNum--;
                // 堵住潜在的内存泄露
                if (runnerNum <= 0 && runner != null)
                {
                    runner.Dispose();
                    runner = null;
                }
            }
        }
        #endregion
    }
}
