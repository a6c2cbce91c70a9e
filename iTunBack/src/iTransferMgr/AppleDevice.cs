/*
 * Wraps one connected Apple device that is given as a native pointer. The constructor passes the
 * pointer to a ComBaseiTransfer, creates a ComBaseiPodBLL, reads the device info once, and builds
 * the photo, media, book and ringtone managers around this object. Device actions such as stop,
 * eject, refresh and cancel go straight to those two objects. The manager properties load their
 * data lazily on first access, and ReInitAlbum clears their loaded flags so the next access
 * reloads them. Type and version checks read the cached DeviceInfo, which only the constructor and
 * Refresh fill.
 */
using System;
using System.Collections.Generic;
using System.Text;
using iTunBack.Common.Config;
using COMBaseiPodLib;

using COMBaseiPodDLLBase;
using COMBaseiPodBLLBase;

namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// 表示苹果设备及设备下的所有文件
    /// </summary>
    public class AppleDevice : IDisposable
    {
        //表示设备连接是否成功的锁
        private static readonly object lockisConnected = new object();

        /// <summary>
        /// Raw device pointer kept as given; the same pointer is also handed to ComBaseiTransfer,
        /// which performs the device calls.
        /// </summary>
        internal IntPtr handle = IntPtr.Zero;

        /// <summary>
        /// 设备类
        /// </summary>
        private ComBaseiTransfer comBaseiTransfer;

        //ComBaseiPodDLL回调函数处理类
        private ComBaseiPodBLL comBaseiPodBll;

        /// <summary>
        /// 设备信息
        /// </summary>
        private DeviceInfo info;

        //表示设备连接是否成功
        private bool isConnected;

        /// <summary>
        /// 图片的相关操作
        /// </summary>
        private PhotoMgr photoMgr;

        /// <summary>
        /// 媒体的相关操作
        /// </summary>
        private MediaMgr mediaMgr;

        //书籍的相关操作
        private BookMgr bookMgr;

        /// <summary>
        /// 铃声的相关操作
        /// </summary>
        private RingtoneMgr ringtoneMgr;

        //当前设备是否需要备份播放列表
        private bool needBackupPlayList = false;

        /// <summary>
        /// AppleDevice的构造函数
        /// </summary>
        /// <param name="pDevice">设备</param>
        public AppleDevice(IntPtr pDevice)
        {
            // The pointer is stored and passed on as is, without a zero check.
            handle = pDevice;
            comBaseiTransfer = new ComBaseiTransfer(pDevice);
            comBaseiPodBll = new ComBaseiPodBLL();
            // Device info is read before the managers are built. Its success flag is ignored here,
            // so info holds whatever the out parameter received.
            GetDeviceInfo();
            // Each manager gets this device object. None of them loads data yet; loading waits
            // until its property is first read.
            photoMgr = new PhotoMgr(this);
            mediaMgr = new MediaMgr(this);
            bookMgr = new BookMgr(this);
            ringtoneMgr = new RingtoneMgr(this);
        }

        /// <summary>
        /// Dispose的析构函数
        /// </summary>
        ~AppleDevice()
        {
            // The finalizer passes false, and Dispose(bool) only acts when disposing is true, so
            // this path releases nothing itself.
            Dispose(false);
        }

        /// <summary>
        /// 获取设备信息
        /// </summary>
        /// <returns>获取成功否</returns>
        private bool GetDeviceInfo()
        {
            // Fills the cached info field that Title, Info, Version and all the type checks read.
            return comBaseiTransfer.GetDeviceInfo(out info);
        }

        #region

        /// <summary>
        /// 停止设备所有的后台操作
        /// </summary>
        public bool StopAllTasks()
        {
            return comBaseiTransfer.StopThread();
        }

        /// <summary>
        /// 弹出设备
        /// </summary>
        public bool EjectDevice()
        {
            return comBaseiTransfer.EjectiPhone();
        }

        /// <summary>
        /// 刷新设备连接
        /// </summary>
        public bool Refresh()
        {
            // The refresh result is captured first, because info is reloaded afterwards whether or
            // not the refresh succeeded.
            bool refreshResult = comBaseiTransfer.Refresh();
            GetDeviceInfo();

            // The caller gets the refresh outcome only; a failed info reload is not reported.
            return refreshResult;
        }

        /// <summary>
        /// 取消下载或导入
        /// </summary>
        public bool CancelDownFileFromDevice()
        {
            // Cancellation goes through ComBaseiPodBLL rather than ComBaseiTransfer, the object
            // that carries the other device commands here.
            return comBaseiPodBll.CancelOperator();
        }

        public uint GetiTunesMusicFolder(StringBuilder musicFolder)
        {
            // The iTunes list is initialised on every call, before the folder query, so each call
            // pays that setup cost.
            comBaseiTransfer.InitItunesList();
            // The callee writes the folder path into the caller's StringBuilder; the uint result
            // is returned unchanged.
            return comBaseiTransfer.GetiTunesMusicFolder(musicFolder);
        }

        /// <summary>
        /// 检查设备名字中是否包括指定的字符串
        /// </summary>
        /// <param name="type">指定的字符串</param>
        /// <returns>检查结果</returns>
        public bool CheckDeviceContainType(string type)
        {
            return PrjUtil.StringContains(info.TypeName, type);
        }

        /// <summary>
        /// 重新加载媒体的专辑
        /// </summary>
        public void ReInitAlbum()
        {
            // Only the loaded flags are cleared; no data is reloaded here. Reloading happens on
            // the next read of Medias, Books, Photos or Ringtones.
            if (mediaMgr != null)
            {
                mediaMgr.IsInitData = false;
            }

            if (bookMgr != null)
            {
                bookMgr.IsInitData = false;
            }

            if (photoMgr != null)
            {
                photoMgr.IsInitData = false;
            }

            if (ringtoneMgr != null)
            {
                ringtoneMgr.IsInitData = false;
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// COMBaseiPodBLL属性
        /// </summary>
        public ComBaseiPodBLL ComBaseiPodBll
        {
            get
            {
                return comBaseiPodBll;
            }
        }

        /// <summary>
        /// COMBaseiTransfer属性
        /// </summary>
        public ComBaseiTransfer COMBaseiTransfer
        {
            get
            {
                return comBaseiTransfer;
            }
        }

        /// <summary>
        /// 获取设备下所有的文件项
        /// </summary>
        public List<DeviceFileItem> Items
        {
            get
            {
                List<DeviceFileItem> items = new List<DeviceFileItem>();
                // Reading each manager property here can trigger its lazy load. So the first
                // access to Items may load all four kinds of data.
                items.AddRange(Medias.Items);
                items.AddRange(Books.Items);
                items.AddRange(Ringtones.Items);
                items.AddRange(Photos.Items);
                return items;
            }
        }

        /// <summary>
        /// 获取设备下被选中文件项
        /// </summary>
        public List<DeviceFileItem> CheckItems
        {
            get
            {
                // Unlike Items, photos are left out and each manager is null-checked before use.
                List<DeviceFileItem> items = new List<DeviceFileItem>();
                if (Medias != null)
                    items.AddRange(Medias.CheckedItems);
                if (Ringtones != null)
                    items.AddRange(Ringtones.CheckedItems);
                if (Books != null)
                    items.AddRange(Books.CheckedItems);
                return items;
            }
        }

        /// <summary>
        /// 媒体的相关操作
        /// </summary>
        public MediaMgr Medias
        {
            get
            {
                if (mediaMgr != null)
                {
                    // While IsInitData is false, every read of Medias first reinitialises the
                    // iTunes state and then calls InitData. Whether InitData sets the flag is up
                    // to MediaMgr.
                    if (!mediaMgr.IsInitData)
                    {
                        mediaMgr.ITunesStateMgr.ReInit();
                        mediaMgr.InitData();
                    }
                }
                return mediaMgr;
            }
        }

        /// <summary>
        /// 书籍的相关操作
        /// </summary>
        public BookMgr Books
        {
            get
            {
                if (bookMgr != null)
                {
                    if (!bookMgr.IsInitData)
                    {
                        bookMgr.InitData();
                    }
                }
                return bookMgr;
            }
        }

        /// <summary>
        /// 铃声的相关操作
        /// </summary>
        public RingtoneMgr Ringtones
        {
            get
            {
                if (ringtoneMgr != null)
                {
                    if (!ringtoneMgr.IsInitData)
                    {
                        // Like Medias, ringtones reset the iTunes state before loading. Books and
                        // Photos call InitData without that step.
                        ringtoneMgr.ITunesStateMgr.ReInit();
                        ringtoneMgr.InitData();
                    }
                }
                return ringtoneMgr;
            }
        }


        /// <summary>
        /// 图片的相关操作
        /// </summary>
        public PhotoMgr Photos
        {
            get
            {
                // No null check here, unlike the other manager properties.
                if (!photoMgr.IsInitData)
                {
                    photoMgr.InitData();
                }
                return photoMgr;
            }
        }

        /// <summary>
        /// 当前设备是否需要备份播放列表
        /// </summary>
        public bool NeedBackupPlaylist
        {
            get { return needBackupPlayList; }
            set { needBackupPlayList = value; }
        }

        /// <summary>
        /// 设备名字
        /// </summary>
        public string Title
        {
            get { return info.DeviceName; }
        }

        /// <summary>
        /// 设备信息
        /// </summary>
        public DeviceInfo Info
        {
            get { return info; }
        }

        /// <summary>
        /// 指示设备是否手动管理的属性
        /// </summary>
        public bool IsCheckManuallyManage
        {
            get
            {
                return comBaseiTransfer.GetIsCheckManuallyManage();
            }
        }

        /// <summary>
        /// 获得ITunes版本号的属性
        /// </summary>
        public Version ITunesVersion
        {
            get
            {
                // The builder starts empty with capacity 10, and the native call writes the
                // version text into it.
                StringBuilder ver = new StringBuilder("", 10);
                comBaseiPodBll.GetiTunesVerWithoutRuniTunes(ver);
                // Text that is empty or is not two to four numeric parts, as when no version is
                // written back, gives 0.0, which is below every iTunes version: ITunesSupport then
                // reports false for devices that need a minimum iTunes version.
                Version version;
                return Version.TryParse(ver.ToString(), out version) ? version : new Version(0, 0);
            }
        }

        /// <summary>
        /// 获得版本信息的属性
        /// </summary>
        public Version Version
        {
            get
            {
                // Unlike ITunesVersion, this uses the Version string constructor, which throws if
                // info.Version is null or not a valid version string.
                return new Version(info.Version);
            }
        }

        /// <summary>
        /// 检查设备与ITunes版本的兼容性，否则不能正常连接设备
        /// </summary>
        public bool ITunesSupport
        {
            get
            {
                bool retVal = true;
                // The two checks are independent, and each can only clear retVal, so a device that
                // reaches both thresholds must meet both iTunes minimums. Example: for a device at
                // or above device4_3_0_0 with ITunesVersion 0.0, the first check sets false and
                // nothing sets it back.
                if (Version >= ConstVersion.device4_3_0_0)
                {
                    if (ITunesVersion < ConstVersion.iTunes10_2_0_0)
                    {
                        retVal = false;
                    }
                }

                // A device below device4_2_0_0 that also fails the first test passes both checks
                // and returns true.
                if (Version >= ConstVersion.device4_2_0_0)
                {
                    if (ITunesVersion < ConstVersion.iTunes10_1_0_0)
                    {
                        retVal = false;
                    }
                }

                return retVal;
            }
        }

        /// <summary>
        /// 设备不一样，其它的功能也不一样，命名规则就有些不同
        /// </summary>
        public bool HaveRingtone
        {
            get
            {
                // Exact-name matching against five type names, so a type name outside this list
                // reports no ringtone support.
                return
                           PrjUtil.StringEquals(info.TypeName, "iPhone")
                        || PrjUtil.StringEquals(info.TypeName, "iPhone 3G")
                        || PrjUtil.StringEquals(info.TypeName, "iPhone 3GS")
                        || PrjUtil.StringEquals(info.TypeName, "iPhone 4")
                        || PrjUtil.StringEquals(info.TypeName, "iPod touch 4");
            }
        }

        /// <summary>
        /// 设备 第六代的ipodnano
        /// </summary>
        public bool Isnano6
        {
            get
            {
                // An exact match on the full type name, unlike the Shuffle checks below, which
                // test for containment.
                return PrjUtil.StringEquals(info.TypeName, "iPod nano 6th generation");
            }
        }

        /// <summary>
        /// 当前设备是不是iPod
        /// </summary>
        public bool IsiPod
        {
            get
            {
                // Only a type name equal to iPod matches; a longer iPod type name does not.
                return PrjUtil.StringEquals(info.TypeName, "iPod");
            }
        }

        /// <summary>
        /// 当前设备是不是iPod Shuffle
        /// </summary>
        public bool IsShuffle
        {
            get
            {
                // The broadest of the three Shuffle checks: any type name containing Shuffle
                // matches.
                return PrjUtil.StringContains(info.TypeName, "Shuffle");
            }
        }

        /// <summary>
        /// 当前设备是不是iPod Shuffle 3
        /// </summary>
        public bool IsShuffle3
        {
            get
            {
                return PrjUtil.StringContains(info.TypeName, "iPod Shuffle 3");
            }
        }

        /// <summary>
        /// 当前设备是不是iPod Shuffle
        /// </summary>
        public bool IsipodShuffle
        {
            get
            {
                return PrjUtil.StringContains(info.TypeName, "iPod Shuffle");
            }
        }


        /// <summary>
        /// 是否设备连接成功
        /// </summary>
        public bool isCurrOperateDevice
        {
            get
            {
                // The lock object is static, so all AppleDevice instances serialise on it, even
                // though each keeps its own isConnected value.
                lock (lockisConnected)
                {
                    return isConnected;
                }
            }
            set
            {
                lock (lockisConnected)
                {
                    isConnected = value;
                }
            }
        }
        #endregion

        #region IDisposable 成员

        /// <summary>
        /// 销毁函数
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// 销毁函数
        /// </summary>
        /// <param name="disposing">指示销毁</param>
        protected virtual void Dispose(bool disposing)
        {
            // All the releasing happens only on an explicit Dispose call.
            if (disposing)
            {
                try
                {
                    // Photo and media managers are released and cleared before the two device
                    // objects, which are disposed but not cleared.
                    if (photoMgr != null)
                    {
                        photoMgr.Dispose();
                        photoMgr = null;
                    }

                    if (mediaMgr != null)
                    {
                        mediaMgr.Dispose();
                        mediaMgr = null;
                    }

                    if (comBaseiTransfer != null)
                    {
                        comBaseiTransfer.Dispose();
                    }

                    if (comBaseiPodBll != null)
                    {
                        comBaseiPodBll.Dispose();
                    }
                }
                catch (Exception)
                {


                }
            }
        }

        #endregion
    }
}
