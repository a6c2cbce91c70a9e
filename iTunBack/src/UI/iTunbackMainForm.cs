/*
 * Main window that hosts the welcome, file-choice and backup pages in one animated page control
 * and moves between them as devices connect, are ejected or are chosen, and as a backup starts and
 * ends. Device events arrive from the device manager, the pages and the backup page; each handler
 * re-posts itself to the UI thread before touching controls. The static backupstatus holds the
 * current stage and gates most handlers. While a backup runs, a one-second timer and a lower-layer
 * callback both look for the iTunes modal dialog: unregistered copies close it, registered copies
 * show a tip. The transfer object is built only in Shown, after the iTunes checks, so device
 * handling starts from there.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Diagnostics;
using System.Timers;

using iTunBack.iTransferMgr;
using iTunBack.Common.Forms;
using iTunBack.Common.UtilityTools;
using iTunBack.Common.Config;

using WUL.Ctrls;
using WUL.Forms;
using WUL.GDI;
using WUL.Animation;


namespace iTunBack.UI
{
    /// <summary>
    /// 主窗体当前的页面状态
    /// </summary>
    public enum BackupStatus
    {
        /// <summary>
        /// Stages in order: bsWelcome at start and whenever the device list empties; bsChooseFile
        /// when the first device connects; bsBackingup in EnterBackuppage; bsBackedup in
        /// EnterBackupFinishedPage.
        /// </summary>
        bsWelcome,
        bsChooseFile,
        bsBackingup,
        bsBackedup
    }

    public partial class iTunbackMainForm : GHostForm
    {
        const int WM_iTunesModalDialogMsg = 0x52D; //自定义消息,当遇到iTunes弹出模态框的时候，发送此消息给本窗体句柄
        #region 界面元素

        private GPanel pnlBk;

        private GButton btnHelp;

        private AnimatedPageControl PagesMgr;

        private Button button1;

        private Button button2;

        private DeviceListBox pnlDevice;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem tsmonlinehelp;
        private ToolStripMenuItem tsmPurchase;
        private ToolStripMenuItem tsmRegister;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem tsmSuportcenter;
        private ToolStripMenuItem tsmProductpage;
        private ToolStripMenuItem tsmCheckupdate;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripSeparator tsmCheckupdateSplite;
        private ToolStripMenuItem tsmShare;
        private ToolStripMenuItem tsmAbout;

        private GImage ImgStep;

        private GPanel pnlMask;

        private GButton gButton2;
        private ToolStripMenuItem tsmFacebook;
        private ToolStripMenuItem tsmTwitter;
        private ToolStripMenuItem surveyToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem5;
        private ContextMenuStrip ctShareMenulist;

        private GLabel gLabel1;

        private GButton gButton1;

        #endregion
        #region 页面元素
        private WelComePage welcomepage;
        private ChooseFilePage choosefilepage;
        private BackupPage backuppage;

        #endregion
        #region 业务相关的对象
        private Transfer transfer;
        private AppleDeviceManager deviceManager;
        /// <summary>
        /// Static and read from the timer's pool thread and the lower-layer callback thread as well
        /// as the UI thread, so the modal-dialog handling can tell whether a backup is running.
        /// </summary>
        public static BackupStatus backupstatus;
        /// <summary>
        /// Created signalled in the constructor, so the first wait on this auto-reset event passes
        /// at once and later waits block until it is set again.
        /// </summary>
        public static AutoResetEvent iTunesCheckEvent;//iTunesCheck事件
        public AppleDevice ChangedAppleDevice;
        public ConnectionEventArgs connectEventArgs;
        private RegisterMgr registerMgr;
        public static bool IsReScan = false;
        /// <summary>
        /// 监听iTunes弹出模态对话框的时间
        /// </summary>
        System.Timers.Timer ScaniTunesModaldialog;

        /// <summary>
        /// Static flags shared with other windows: the modal-dialog flag follows notification codes
        /// 6 and 7, and RegisterFormClosed is false only while the register dialog is open.
        /// </summary>
        public static bool iTunesModalDialogShow = false; //设置iTunes是否有模态对象框的标志
        public static bool RegisterFormClosed = true;//设置注册界面是否已经离开
        FlashTaskBar flashTaskBar;

        /// <summary>
        /// One WebClient for the life of the form; the survey upload reuses it and FormClosed
        /// disposes it.
        /// </summary>
        WebClient wc = null;
        public static bool IsBacking = false;//是否正在备份中
        public static bool IsClosing = false;//是否已经关闭备份界面
        private LinkMgr linkMgr;
        /// <summary>
        /// Set by the survey form's completion event and read once that dialog closes to decide
        /// whether to upload.
        /// </summary>
        bool upLoadCustomerinfotoFtp = false;
        #endregion

        #region 构造函数,析构函数
        /// <summary>
        /// Order matters: InitializeComponent must run first because the page control, the device
        /// panel and the menu items it creates are used by the steps below.
        /// </summary>
        public iTunbackMainForm()
        {
            InitializeComponent();
            flashTaskBar = new FlashTaskBar();

            linkMgr = new LinkMgr();

            #region 初始化几个欢迎，导出界面列表, 通知界面等
            welcomepage = new WelComePage();
            welcomepage.Dock = DockStyle.Fill;
            this.PagesMgr.Pages.Add(welcomepage);
            backupstatus = BackupStatus.bsWelcome;
            #endregion
            // Sets the static iTunes check event; a new form replaces any earlier instance.
            iTunesCheckEvent = new AutoResetEvent(true);
            ChangedAppleDevice = null;
            #region 添加注册消息
            registerMgr = RegisterMgr.GetRegisterMgr();
            registerMgr.RegisterChanged += new RegisterEventHandle(registerMgr_RegisterChanged);
            #endregion
            PagesMgr.Dock = DockStyle.Fill;
            // Needs pnlDevice from InitializeComponent; it binds the fade animation and hides the
            // device list.
            InitPnlDeviceAnimation();

            // Built disabled; EnterBackuppage starts it and EnterBackupFinishedPage stops it. With
            // no synchronizing object its Elapsed handler runs on a thread-pool thread, not the UI
            // thread.
            ScaniTunesModaldialog = new System.Timers.Timer();
            ScaniTunesModaldialog.Enabled = false;
            ScaniTunesModaldialog.Interval = 1000;
            ScaniTunesModaldialog.Elapsed += new ElapsedEventHandler(ScaniTunesModaldialog_Elapsed);

            wc = new WebClient();
        }
        #endregion

        //判定模态框是否存在
        public static bool IsExistsiTunesModalDialog()
        {
            // Looks up a top-level window by class name alone, with any title; a non-zero handle
            // means the iTunes modal dialog is open.
            if (WinApi.FindWindow("iTunesCustomModalDialog", null) != IntPtr.Zero)
            {
                return true;
            }
            return false;
        }
       
        /// <summary>
        /// 关闭Form线程
        /// </summary>
        private void CloseForm()
        {
            // Close must run on the UI thread; when called from another thread (the backup page's
            // close request) the delegate is run through Invoke, which blocks the caller until the
            // form has handled it.
            iTunBack.Common.UtilityTools.Action callback = null;
            if (this.InvokeRequired)
            {
                //索取安全的Action，多线程下有时闪退
                if (callback == null) callback=  delegate
                {
                    this.Close();
                };
                this.Invoke(callback);
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Runs once a second on a pool thread while a backup runs. When no dialog is found the tip
        /// guard is cleared, so the next dialog that appears shows the tip again.
        /// </summary>
        void ScaniTunesModaldialog_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (IsExistsiTunesModalDialog())
            {
                iTunesModalDialogDeal();
            }
            else
            {
                tipsFormShow = false;
            }
        }

        /// <summary>
        /// Flashes the taskbar button only when the window is minimized; in any other state nothing
        /// happens.
        /// </summary>
        public void DoFlashTaskBar()
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                flashTaskBar.Flash(500, 6, this.Handle); //非激活状态下，按照500ms的频率，闪烁6次
            }
        }

        /// <summary>
        /// Only the Registered notification changes the menu; None and TrialDue are ignored.
        /// </summary>
        void registerMgr_RegisterChanged(object sender, RegisterEventArgs e)
        {
            switch (e.RegisterType)
            {
                case RegisterType.None:
                    break;
                case RegisterType.TrialDue:
                    break;
                case RegisterType.Registered:
                    // When registered, the purchase item is hidden and taken out of the help menu
                    // and the register item is relabelled to show registration info; otherwise the
                    // purchase item is made visible and the label asks to register.
                    if (registerMgr.Registered)
                    {
                        tsmPurchase.Visible = false;
                        tsmRegister.Text = WUL.Localization.ML.GetText("INFO_StrRegMenuText", "Register info");
                        if (tsmPurchase != null) contextMenuStrip1.Items.Remove(tsmPurchase);
                    }
                    else
                    {
                        tsmPurchase.Visible = true;
                        tsmRegister.Text = WUL.Localization.ML.GetText("INFO_StrUnRegMenuText", "Register");
                    }
                    break;
                default:
                    break;
            }
        }

        #region 初始化数据和对象
        /// <summary>
        /// Called from Shown only after iTunes is found installed. Until then transfer and
        /// deviceManager stay null, and no device events are received.
        /// </summary>
        private void InitData()
        {
            DebugLog.WriteString("iTunBack UI iTunBackMainForm InitData : Enter");
            // The device manager comes from the new transfer; both its connection and
            // default-device events are wired here, each handler marshalling to the UI thread.
            transfer = new Transfer();
            DebugLog.WriteString("iTunBack UI iTunBackMainForm InitData : transfer creator sucess");
            deviceManager = transfer.DeviceManager;
            this.deviceManager.Connection += new ConnectionHandler(DeviceConnection);
            this.deviceManager.DefaultDeviceChange += new ConnectionHandler(ChangeCurrDevice);
            // The welcome page is created in the constructor, before the transfer exists, so it is
            // handed the transfer here if it is still alive.
            if ((this.welcomepage != null) && !this.welcomepage.IsDisposed)
            {
                this.welcomepage.Transfer = this.transfer;
            }
            DebugLog.WriteString("iTunBack UI iTunBackMainForm InitData : Out");
        }
        #endregion

        #region iTunes相关的API接口
        /// <summary>
        /// Registers the lower-layer callback from a separate highest-priority thread so the Shown
        /// handler does not wait for it; InitData must have run first because the thread reads
        /// transfer.
        /// </summary>
        private void SetiTunesModalDialogCallBack()
        {
            Thread mythread = new Thread(new ThreadStart(SetiTunesModalDialogFormCallBack));
            mythread.Priority = ThreadPriority.Highest;
            mythread.Start();
        }
        private void SetiTunesModalDialogFormCallBack()
        {
            if (transfer.DeviceManager != null)
            {
                DebugLog.WriteString("iTunBack UI AppleDeviceManager AppleDeviceManager:设置底层的模态回调函数");
                transfer.DeviceManager.ComBaseiPodBLL.CallbackiTunesModalDialogEvent = new ComConnectNotifyHandler(CallbackiTunesModaldialogHandle);
            }
        }
        /// <summary>
        /// Called by the lower layer with a notification code, on whatever thread it uses; only the
        /// code is passed on.
        /// </summary>
        private void CallbackiTunesModaldialogHandle(IntPtr sender, IntPtr receiver, int NotifiCode, int NotifiParam)
        {
            DebugLog.WriteString("iTunBack UI iTunBackMainForm CallbackiTunesModaldialogHandle:收到底层的消息" + NotifiCode.ToString());
            deviceManager_CallBackiTunesModalDialogEvent(NotifiCode);
        }
        /// <summary>
        /// Codes are acted on only while a backup runs; in any other stage every code is dropped.
        /// </summary>
        void deviceManager_CallBackiTunesModalDialogEvent(int NotifiCode)
        {
            if (backupstatus == BackupStatus.bsBackingup)
            {
                switch (NotifiCode)
                {
                    // Code 6 sets the static flag and then handles the dialog at once, without
                    // waiting for the next timer tick.
                    case 6:  //有模态框出现
                        iTunesModalDialogShow = true;
                        iTunesModalDialogDeal();
                        break;
                    // Code 7 also clears the tip guard, so a later dialog in the same backup shows
                    // the tip again.
                    case 7: //模态框消息，已经消失
                        iTunesModalDialogShow = false;
                        tipsFormShow = false;
                        break;
                    case 8: //模态框消息，按下确定或者YES
                        break;
                    case 9: //模态框消息，按下取消和No
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Reached from the timer thread and the callback thread; it returns unless a backup is
        /// running.
        /// </summary>
        private void iTunesModalDialogDeal()
        {
            if (backupstatus != BackupStatus.bsBackingup) return;
            // Unregistered copies do not show a tip: the dialog window is found again by class
            // name and sent WM_CLOSE, and nothing happens if it has already gone.
            if (!this.registerMgr.Registered)
            {
                #region 未注册版本

                IntPtr Wnd = IntPtr.Zero;
                Wnd = WinApi.FindWindow("iTunesCustomModalDialog", null);
                if (Wnd != IntPtr.Zero)
                {
                    WinApi.SendMessage(Wnd, WinApi.WM_CLOSE, 0, 0); //向句柄发送close的消息ID 0X0010
                }
                #endregion
            }
            else
            {
                #region 已经注册版本
                // Registered copies show the tip at most once until the guard is cleared by a
                // timer tick that finds no dialog or by code 7.
                if (!tipsFormShow)
                {
                    // The flag is set before the tip is marshalled, so a tick or notification
                    // that arrives while the form is opening sees it already set.
                    tipsFormShow = true;
                    if (this.InvokeRequired)
                    {
                        iTunBack.Common.UtilityTools.Action callback = delegate
                        {
                            DoFlashTaskBar();
                            string Msg = WUL.Localization.ML.GetText("INFO_StriTunesModalDialogTips", "Please close the popup window of iTunes to continue.");
                            iTunesModalDialoagTipsForm iTunesModalTipForm = new iTunesModalDialoagTipsForm();
                            iTunesModalTipForm.ShowMsg(Msg, TipsFormTpye.ftiTunesModalDialog, new Point(0, 0));
                        };
                        // Invoke blocks the calling timer or callback thread until the UI thread
                        // has flashed the taskbar and shown the tip form.
                        this.Invoke(callback);
                    }
                    else
                    {
                        string Msg = WUL.Localization.ML.GetText("INFO_StriTunesModalDialogTips", "Please close the popup window of iTunes to continue.");
                        iTunesModalDialoagTipsForm iTunesModalTipForm = new iTunesModalDialoagTipsForm();
                        iTunesModalTipForm.ShowMsg(Msg, TipsFormTpye.ftiTunesModalDialog, new Point(0, 0));
                    }
                }
                #endregion
            }
        }
        #endregion

        #region 设备连接,改变的相关事件
        /// <summary>
        /// 预先判定连接的开始事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeviceConnection(object sender, ConnectionEventArgs e)
        {
            // BeginInvoke queues the handler on the UI thread and returns at once, so the device
            // manager's thread is not held while pages change.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ConnectionHandler(OnDeviceConnect), new object[] { sender, e });
            }
            else
            {
                OnDeviceConnect(sender, e);
            }
        }
        //用于获取不同的设备数量
        private int GetDeviceListCount()
        {
            // Counts distinct device titles. With zero or one device in the list the loop is
            // skipped and the result is 0; two devices with the same title give 1, two with
            // different titles give 2. Callers test the result against 1, so the change-device
            // button appears only with at least two distinct titles.
            int retCount = 0;
            List<string> distinctTitles = new List<string>();
            distinctTitles.Clear();
            if (deviceManager.DeviceList.Count > 1)
            {
                foreach (AppleDevice _device in deviceManager.DeviceList)
                {
                    if (distinctTitles.Contains(_device.Title))
                    {

                    }
                    else
                    {
                        distinctTitles.Add(_device.Title);
                    }
                }
            }
            return distinctTitles.Count;
        }
        /// <summary>
        /// Runs on the UI thread. Any exception is logged and swallowed, so a failing refresh
        /// leaves the page as it was.
        /// </summary>
        private void OnDeviceConnect(object sender, ConnectionEventArgs e)
        {
            try
            {
                switch (e.ConnectState)
                {
                    case ConnectionState.None:
                        break;
                    case ConnectionState.Connect:
                        #region 有设备拔入文件判断是否有没备份的内容
                        DebugLog.WriteString("iTunBack UI iTunbackMainForm OnDeviceConnect: Detect Device:" + e.AppleDevice.Title);
                        pnlDevice.Visible = false;
                        // The file-choice page is built lazily on the first connection and reused
                        // afterwards. Switching to it happens only when the first device arrives,
                        // so a second connected device does not pull the user off their current
                        // page. Devices present at start may all be in the list before the first
                        // event is handled here, so a page not yet built also counts as the first.
                        if (choosefilepage == null || this.deviceManager.DeviceList.Count == 1)//如果没有选择过固件，则切换到ChooseFile界面)
                        {
                            if (choosefilepage == null)
                            {
                                choosefilepage = new ChooseFilePage(this.transfer);
                                choosefilepage.OnChangeDeviceEvent += new ConnectionHandler(ChangeCurrDevice);
                                choosefilepage.OnBackupFilesEvent += new BackupFilesEvent(EnterBackuppage);
                                choosefilepage.OnChangeDeviceEventdelegate+=new ChangeDeviceEvent(ChangeDeviceEvent);
                                choosefilepage.MouseClick += new MouseEventHandler(choosefilepage_MouseClick);
                                choosefilepage.MouseClickEvent += new MouseEventHandler(choosefilepage_MouseClick);
                                choosefilepage.Dock = DockStyle.Fill;
                                this.PagesMgr.Pages.Add(choosefilepage);
                            }
                            DebugLog.WriteString("iTunBack UI iTunbackMainForm OnDeviceConnect: enter choosefilepage page");
                            this.PagesMgr.ActivePage = choosefilepage;
                            backupstatus = BackupStatus.bsChooseFile;
                        }

                        // Reached for every connection, not just the first, so the change-device
                        // button reflects the current number of distinct titles each time a device
                        // arrives.
                        this.choosefilepage.DisplayChangeDeviceBtn(GetDeviceListCount()>1,e);
                        #endregion
                        break;
                    case ConnectionState.Eject:
                        #region 拔出设备，判断目录里是否有数据，如果有，则可恢复，反之则退出该页面返回到选择页面
                        DebugLog.WriteString("iTunBack UI iTunbackMainForm OnDeviceConnect: Eject Device:" + e.AppleDevice.Title);
                        // The flag is cleared here; whether it was the operated device is kept for
                        // the refresh below.
                        bool wasCurrOperateDevice = e.AppleDevice.isCurrOperateDevice;
                        e.AppleDevice.isCurrOperateDevice = false;
                        pnlDevice.Visible = false;
                            // While a backup runs the page is left alone; the return from a backup
                            // on eject goes through BackingupEjectDeviceRefreshUI instead.
                            if (backupstatus != BackupStatus.bsBackingup)
                            {
                                // The list has already lost the ejected device, so a count of 0
                                // means none remain and the form returns to the welcome page; the
                                // file-choice page is still refreshed below.
                                if (deviceManager.DeviceList.Count == 0)
                                {
                                    this.PagesMgr.ActivePage = welcomepage;
                                    backupstatus = BackupStatus.bsWelcome;
                                }
                                if (choosefilepage != null)
                                {
                                    // The choice page is refreshed only when the ejected device
                                    // was the one being operated on.
                                    if(wasCurrOperateDevice)choosefilepage.ChangeDeviceRefreshUI();
                                    choosefilepage.DisplayChangeDeviceBtn(GetDeviceListCount() > 1, e);
                                }
                            }

                        #endregion
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exp)
            {
                DebugLog.WriteString("iTunBack UI iTunBackMainForm OnDeviceConnect:Exception");
                DebugLog.WriteException(exp);
            }
        }


        void choosefilepage_MouseClick(object sender, MouseEventArgs e)
        {
            pnlDevice.Visible = false;
        }



        void ChangeCurrDevice(object sender, ConnectionEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ConnectionHandler(OnChangeCurrDevice), new object[] { sender, e });
            }
            else
            {
                OnChangeCurrDevice(sender, e);
            }
        }

        /// <summary>
        /// Only the Changed state acts; None, Connect, Eject and Paired are ignored. It is reached
        /// from the device manager's default-device event, the file-choice page's change request
        /// and the backup page's back button.
        /// </summary>
        private void OnChangeCurrDevice(object sender, ConnectionEventArgs e)
        {
            try
            {
                switch (e.ConnectState)
                {
                    case ConnectionState.None:
                        break;
                    case ConnectionState.Connect:
                        break;
                    case ConnectionState.Eject:
                        break;
                    case ConnectionState.Paired:
                        break;
                    case ConnectionState.Changed:
                        #region 当前设备被选中切换为当前设备,如果不是符合的连接条件，则切换
                        // The chosen device and its event args are kept;
                        // BackingupEjectDeviceRefreshUI later reuses connectEventArgs to restore
                        // the choice page after an eject.
                        e.AppleDevice.isCurrOperateDevice = true;
                        this.ChangedAppleDevice = e.AppleDevice;
                        connectEventArgs = e;
                        // During a backup the device is recorded but the page is not switched.
                        if (backupstatus != BackupStatus.bsBackingup)
                        {
                            // From the welcome or finished stage the choice page is brought
                            // forward; backupstatus itself is left as it was.
                            if (backupstatus != BackupStatus.bsChooseFile)
                            {
                                this.PagesMgr.ActivePage = choosefilepage;
                            }
                            choosefilepage.DisplayChangeDeviceBtn(GetDeviceListCount()>1,e);
                            choosefilepage.OnChangeDeviceRefresh(e);
                        }
                        #endregion
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exp)
            {
                DebugLog.WriteString("iTunBack UI iTunBackMainForm OnChangeCurrDevice:Exception");
                DebugLog.WriteException(exp);
            }
        }

        /// <summary>
        /// 跳转到当前导出界面
        /// </summary>
        private void EnterBackuppage(AppleDevice deviceobj)
        {
            // The backup page is built once and reused; its events are wired only on that first
            // build, so later backups do not add handlers twice.
            if (backuppage == null)
            {
                backuppage = new BackupPage(this.transfer);
                backuppage.OnBackupFinishedEvent += new BackupFilesEvent(EnterBackupFinishedPage);
                backuppage.OnBtnBack_Click += new ConnectionHandler(ChangeCurrDevice);
                backuppage.OnCloseMainForm += new iTunBack.Common.UtilityTools.Action(CloseForm);
                backuppage.BackingupEjectDevicerefreshUIEvent += new ChangeDeviceRefreshUIEvent(BackingupEjectDeviceRefreshUI);
                backuppage.Dock = DockStyle.Fill;
                this.PagesMgr.Pages.Add(backuppage);
            }
            this.PagesMgr.ActivePage = backuppage;
            backuppage.CurrAppleDevice = deviceobj;
            backupstatus = BackupStatus.bsBackingup;
            // Before the backup starts, iTunes is asked to clear the new creator playlist album,
            // and only when both the transfer and its iTunes object exist.
            if (this.transfer != null)
            {
                if (this.transfer.ITunes != null)
                {
                    this.transfer.ITunes.ClearNewCreatorPlaylistAlbum();
                }
            }
            // The status is set to bsBackingup before the timer starts, so the first tick, a
            // second later, already passes the backing-up check.
            ScaniTunesModaldialog.Enabled = true;
            ScaniTunesModaldialog.Start();
        }
        /// <summary>
        /// 跳转到导出完毕界面
        /// </summary>
        private void EnterBackupFinishedPage(AppleDevice deviceobj)
        {
            // Ends the backup stage and stops the modal-dialog polling; the page shown does not
            // change here. The device argument is not used, so the eject path passes null.
            backupstatus = BackupStatus.bsBackedup;
            ScaniTunesModaldialog.Enabled = false;
            ScaniTunesModaldialog.Stop();
        }

        /// <summary>
        /// Called by the backup page when a device is ejected mid-backup. It re-posts itself to the
        /// UI thread without waiting, ends the backup as a finished one does, then either returns
        /// to the welcome page or refreshes the file-choice page for the last chosen device.
        /// </summary>
        private void BackingupEjectDeviceRefreshUI()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ChangeDeviceRefreshUIEvent(BackingupEjectDeviceRefreshUI), null);
            }
            else
            {
                // After this call backupstatus is bsBackedup, so the bsChooseFile test below is
                // true and the choice page is made active whenever that branch is reached.
                EnterBackupFinishedPage(null);
                if (this.deviceManager.DeviceList.Count == 0)
                {
                    this.PagesMgr.ActivePage = welcomepage;
                    backupstatus = BackupStatus.bsWelcome;
                }
                else
                {
                    if (choosefilepage != null)
                    {
                        // connectEventArgs comes from the last Changed event; the page is
                        // refreshed only if that device is still the one being operated on.
                        if (connectEventArgs.AppleDevice.isCurrOperateDevice)
                        {
                            if (backupstatus != BackupStatus.bsChooseFile)
                            {
                                this.PagesMgr.ActivePage = choosefilepage;
                            }
                            // The test here is against 0: with a single device GetDeviceListCount
                            // returns 0 and the button is hidden, while two devices sharing one
                            // title give 1 and show it.
                            choosefilepage.DisplayChangeDeviceBtn(GetDeviceListCount()>0, connectEventArgs);
                            choosefilepage.OnChangeDeviceRefresh(connectEventArgs);
                        }
                    }
                }
            }
        }
        #endregion

        #region 初始化窗体事件
        /// <summary>
        /// 窗体卸载时的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iTunbackMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Disposes the transfer, the web client and the polling timer; any failure is logged
            // and closing goes on.
            try
            {
                if (transfer != null)
                {
                    transfer.Dispose();
                }
                if (wc != null)
                {
                    wc.Dispose();
                }
                ScaniTunesModaldialog.Dispose();
            }
            catch (Exception exp)
            {
                DebugLog.WriteException(exp);
            }
        }

        private void iTunbackMainForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Version.TryParse needs at least a major and a minor part: "11.0.2" parses and is
                // at least 10.4, so the copy runs; "10.3.1" is lower and "10" does not parse, so
                // both skip it.
                string iTunesV = PrjUtil.GetiTuneVersion();//获取itunes的版本信息
                Version iTunesVersion;
                if (Version.TryParse(iTunesV, out iTunesVersion) && iTunesVersion >= new Version(10, 4))//只拷贝10.4版本以上
                {
                    // The library in the JScript subfolder overwrites any copy in the startup
                    // folder; nothing is copied if the source is absent.
                    string srcPath = System.IO.Path.Combine(Application.StartupPath, "JScript\\SQLite3.dll");
                    string fileName = System.IO.Path.Combine(Application.StartupPath, "SQLite3.dll");
                    if (File.Exists(srcPath))
                    {
                        File.Copy(srcPath, fileName, true);
                        Thread.Sleep(5);
                    }
                }
            }
            catch (Exception exp)
            {
                DebugLog.WriteException(exp);
            }
        }

        
        private void iTunbackMainForm_Shown(object sender, EventArgs e)
        {
            // Order of startup: the running check may show a modal prompt first; without iTunes
            // installed the handler returns and no transfer is built; InitData must run before the
            // callback thread, which reads transfer.
            DebugLog.WriteString("iTunBack UI iTunbackMainForm iTunbackMainForm_Shown: 开始检测iTunes是否启动");
            CheckiTunesisRunning();
            if (!CommonFunUtils.CheckiTunesHaveInstalled())
                return;
            //取得iTunes的版本，绑定activeX
            DebugLog.WriteString("iTunBack UI iTunbackMainForm iTunbackMainForm_Shown: 开始检测创建设备、iTunes管理对象Transfer");
            InitData();//初始化数据
            SetiTunesModalDialogCallBack();

            // With automatic updates on, an update check runs at start; with them off, the
            // check-for-update item and its separator are removed from the help menu so no stray
            // separator is left.
            if (linkMgr.AutoUpdate)
            {
                LiveUpdate.LiveUpdate.CheckAppUpdate(this, LiveUpdate.CheckUpdateMethod.AtStart, PrjUtil.GetProductID(), registerMgr.Email);
            }
            else
            {
                tsmCheckupdate.Visible = false;
                if (tsmCheckupdate != null) contextMenuStrip1.Items.Remove(tsmCheckupdate);
                tsmCheckupdateSplite.Visible = false;
                if (tsmCheckupdateSplite != null) contextMenuStrip1.Items.Remove(tsmCheckupdateSplite);
            }
            // Sets the purchase and register items from the registration state at start, the same
            // way registerMgr_RegisterChanged does on later changes.
            if (registerMgr.Registered)
            {
                tsmPurchase.Visible = false;
                if (tsmPurchase != null) contextMenuStrip1.Items.Remove(tsmPurchase);
                tsmRegister.Text = WUL.Localization.ML.GetText("INFO_StrRegMenuText", "Register info");
            }
            else
            {
                tsmPurchase.Visible = true;
                tsmRegister.Text = WUL.Localization.ML.GetText("INFO_StrUnRegMenuText", "Register");
            }
        }
        private void CheckiTunesisRunning()
        {
            // Looks for any process named iTunes; when none runs and iTunes is installed, a modal
            // tip form is shown and this call returns only after it closes.
            if (CommonFunUtils.CheckiTunesHaveInstalled())
            {
                Process[] iTunesProcesses = Process.GetProcessesByName("iTunes");
                bool IsRunning = iTunesProcesses.Length > 0;
                if (!IsRunning)  //检测Itunes是否启动
                {
                    using (CheckiTunesTipsForm checkiTunesForm = new CheckiTunesTipsForm())
                    {
                        checkiTunesForm.ShowDialog(this);
                    }
                }
            }
        }


        //底部帮助按钮
        private void btnHelp_Click(object sender, EventArgs e)
        {
            // The button sits in form client coordinates, so its bottom-left corner is taken: at
            // (610, 4) with height 19 that is (610, 23), converted to screen coordinates so the
            // menu opens just under the button.
            Point pt = new Point(btnHelp.Location.X, btnHelp.Location.Y + btnHelp.Size.Height);
            pt = this.PointToScreen(pt);

            contextMenuStrip1.Show(pt);
        }
        private void tsmRegister_Click(object sender, EventArgs e)
        {
            // The static flag is false only while the modal register dialog is open and is set
            // back once the dialog is closed and disposed.
            RegisterFormClosed = false;
            using (RegisterForm regForm = new RegisterForm())
            {
                regForm.ShowInTaskbar = false;
                regForm.ShowDialog(this);
            }
            RegisterFormClosed = true;
        }


        private void iTunbackMainForm_MouseDown(object sender, MouseEventArgs e)
        {
            // e.Location is in form coordinates, while the panel's Bounds are in those of pnlBk, so
            // they are moved by pnlBk's position: a click outside the panel hides the list.
            Rectangle deviceListBounds = pnlDevice.Bounds;
            deviceListBounds.Offset(pnlBk.Location);
            // Example: the panel at (154, 225) inside pnlBk at (6, 92) covers form points from
            // (160, 317) over 503 by 160, so a click at (100, 100) hides the list.
            if (!deviceListBounds.Contains(e.Location))
            {
                pnlDevice.Visible = false;
            }
        }
        private void tsmAbout_Click(object sender, EventArgs e)
        {
            using (AboutForm frm = new AboutForm())
            {
                frm.ShowDialog(this);
            }
        }
        private void tsmCheckupdate_Click(object sender, EventArgs e)
        {
            LiveUpdate.LiveUpdate.CheckAppUpdate(this, LiveUpdate.CheckUpdateMethod.MenuCommand, PrjUtil.GetProductID(), registerMgr.Email);
        }
        private void tsmSuportcenter_Click(object sender, EventArgs e)
        {
            UIHelper.OpenBrowser(this.linkMgr.SupportPage);
        }
        private void tsmProductpage_Click(object sender, EventArgs e)
        {
            UIHelper.OpenBrowser(this.linkMgr.ProductPage);
        }
        private void tsmPurchase_Click(object sender, EventArgs e)
        {
            string url = this.linkMgr.OrderPage;
            UIHelper.OpenBrowser(url);
        }
        private void tsmonlinehelp_Click(object sender, EventArgs e)
        {
            OpenOnHelp();
        }
        private void OpenOnHelp()
        {
            UIHelper.OpenBrowser(this.linkMgr.HelpPage);
        }
        private void iTunbackMainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so F1 reaches here even when a child control has
            // focus; KeyData must equal F1 exactly, so modified F1 keys do not open help.
            if (e.KeyData == Keys.F1)
            {
                OpenOnHelp();
            }
        }
        #endregion

        #region 设备列表相关函数
        private void InitPnlDeviceAnimation()
        {
            // The fade takes opacity from 0 to 1 over 500 ms; the setter skips the control once it
            // is disposed, so a fade still running after close does no harm.
            devicePnlOpacityAnimation.PropertySetter = new DoublePropertySetter(pnlDevice, (target, value) =>
               {
                   GControl c = target as GControl;
                   if (c != null && !c.IsDisposed)
                   {
                       c.Opacity = value;
                   }
               });

            devicePnlStoryboard.AddChild(devicePnlOpacityAnimation);

            pnlDevice.Visible = false;
            // The list hides when either the panel or its inner list box loses focus;
            // ChangeDeviceEvent focuses the list box so that a click elsewhere triggers this.
            pnlDevice.LostFocus += new EventHandler(pnlDevice_LostFocus);
            pnlDevice.ListBox.LostFocus += new EventHandler(pnlDevice_LostFocus);
        }

        private void InitDeviceList()
        {
            // The list is rebuilt from scratch on each opening, so it always matches the device
            // manager's current list.
            pnlDevice.ListBox.Items.Clear();
            pnlDevice.ListBox.SelectedIndexChanged -= new EventHandler(deviceView_SelectedIndexChanged);

            AppleDevice device = null;
            // i runs from 1 to Count and items use i - 1, so item positions match device list
            // positions; the default device's item is both selected and flagged.
            for (int i = 1; i <= transfer.DeviceManager.DeviceList.Count; i++)
            {
                device = transfer.DeviceManager.DeviceList[i - 1];
                DeviceListItem item = new DeviceListItem(device.Title, PrjConst.GetDeviceSmallSkinName(device.Info.TypeName));

                item.Tag = device;
                item.isSelected = false;
                item.ToolTip = device.Title;
                item.Click += new EventHandler(DeviceItem_Click);
                pnlDevice.ListBox.Items.Add(item);
                if (device.Equals(transfer.DeviceManager.DefaultDevice))
                {
                    pnlDevice.ListBox.SelectedIndex = i - 1;
                    item.isSelected = true;
                }
            }
        }


        private void deviceView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selection hides the list, and a device other than the default loses nothing: the
            // old default's current flag is cleared and the device manager's selected index moves
            // to the chosen device's position.
            GCustomListBox lstDevice = sender as GCustomListBox;
            if (lstDevice != null)
            {
                pnlDevice.Visible = false;
                DeviceListItem selectedItem = lstDevice.SelectedItem as DeviceListItem;
                if (selectedItem != null)
                {
                    AppleDevice device = selectedItem.Tag as AppleDevice;
                    if (!device.Equals(transfer.DeviceManager.DefaultDevice))
                    {
                        transfer.DeviceManager.DefaultDevice.isCurrOperateDevice = false;
                        transfer.DeviceManager.SelectedIndex = transfer.DeviceManager.DeviceList.IndexOf(device);
                    }
                }
            }
            pnlDevice.Visible = false;
        }

        private void DeviceItem_Click(object sender, EventArgs e)
        {
            DeviceListItem item = sender as DeviceListItem;
            if (item != null)
            {
                AppleDevice device = item.Tag as AppleDevice;
                // Clicking the current default only hides the list; any other device takes over as
                // described for the selection handler.
                if (!device.Equals(transfer.DeviceManager.DefaultDevice))
                {
                    transfer.DeviceManager.DefaultDevice.isCurrOperateDevice = false;
                    transfer.DeviceManager.SelectedIndex = transfer.DeviceManager.DeviceList.IndexOf(device);
                }
            }
            pnlDevice.Visible = false;
        }

        /// <summary>
        /// 改变当前设备选择设备的时候触发该事件
        /// </summary>
        /// <param name="pt"></param>
        private void ChangeDeviceEvent(Point pt)
        {
            // A request that arrives while the fade is still running is ignored, so the list is
            // never rebuilt mid-animation.
            if (!devicePnlStoryboard.IsRuning)
            {
                InitDeviceList();
                pnlDevice.BringToFront();
                // Opacity is set to 0 before the panel is shown so it does not appear at full
                // strength before the fade starts.
                pnlDevice.Opacity = 0;
                pnlDevice.Visible = true;
                pnlDevice.ListBox.Focus();
                devicePnlStoryboard.Begin();
            }
        }

        void pnlDevice_LostFocus(object sender, EventArgs e)
        {
            pnlDevice.Visible = false;
        }
        #endregion

        #region 界面效果
        /// <summary>
        /// showMask is read by both paint paths to decide whether the mask panel is drawn over the
        /// window.
        /// </summary>
        bool showMask = false;
        /// <summary>
        /// Guard that allows one modal-dialog tip at a time; set in iTunesModalDialogDeal and
        /// cleared by a timer tick with no dialog or by code 7.
        /// </summary>
        bool tipsFormShow = false;
        /// <summary>
        /// 显示Mask
        /// </summary>
        public void ShowMask()
        {
            this.showMask = true;
            this.InvalidateWindowFrame();
            // DoEvents pumps pending messages so the frame repaints with the mask before the
            // caller goes on.
            Application.DoEvents();
        }
        /// <summary>
        /// 隐藏Mask
        /// </summary>
        public void HideMask()
        {
            this.showMask = false;
            this.InvalidateWindowFrame();
        }
        protected override void OnPaintNC(SkinPaintEventArgs args)
        {
            base.OnPaintNC(args);
            // In the non-client paint the mask is drawn only when the form is not transparent;
            // with transparency the PaintWindow path draws it.
            if (this.showMask && !this.AllowTransparency)
            {
                this.PaintMask(args);
            }
        }
        private void PaintMask(SkinPaintEventArgs args)
        {
            // The hidden mask panel is stretched to the whole window each time and painted by
            // hand; it is never shown as a normal control.
            this.pnlMask.Bounds = new Rectangle(0, 0, this.Width, this.Height);
            this.pnlMask.PaintControl(args, new Rectangle(0, 0, this.Width, this.Height), this.pnlMask.Bounds);
        }
        protected override void PaintWindow(SkinPaintEventArgs args)
        {
            base.PaintWindow(args);
            if (this.showMask)
            {
                if (args.NeedFixAlpha)
                {
                    args.FixAlphaChannel(args.ClipRectangle);
                }
                DeviceContext dc = args.DC;
                dc.SaveHdc();
                try
                {
                    // The drawing surface is moved by the client origin's offset inside the window
                    // so the mask lands over the whole window, then moved back; RestoreHdc in
                    // finally restores the state even if painting throws.
                    Point pt = this.ClientToWindow(new Point(0, 0));
                    dc.TranslateTransform(-pt.X, -pt.Y);
                    this.PaintMask(args);
                    dc.TranslateTransform(pt.X, pt.Y);
                }
                finally
                {
                    dc.RestoreHdc();
                }
            }
        }


        private void gButton2_Click(object sender, EventArgs e)
        {
            // Opens a modal form with the shared transfer and disposes it once the dialog closes.
            using (GetMoreFileForm getMoreFileForm = new GetMoreFileForm(this.transfer))
            {
                getMoreFileForm.ShowDialog(this);
            }
        }

        private void gButton2_Click_1(object sender, EventArgs e)
        {
            try
            {
                // Reads each file in the user's cookie folder and deletes those whose text
                // contains the word facebook; any exception ends the scan with nothing reported.
                string[] cookies = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Cookies));
                foreach (string file in cookies)
                {
                    if (File.Exists(file))
                    {
                        if (File.ReadAllText(file).Contains("facebook"))//Is it a cookie from facebook,
                        {
                            File.Delete(file);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion

        private void tsmFacebook_Click(object sender, EventArgs e)
        {
            using (iTunBack.Common.ShareModule.FacebookShareForm facebookForm = new iTunBack.Common.ShareModule.FacebookShareForm())
            {
                facebookForm.ShowDialog(this);
            }
        }

        private void tsmTwitter_Click(object sender, EventArgs e)
        {
            using (iTunBack.Common.ShareModule.TwitterShareForm twitterForm = new iTunBack.Common.ShareModule.TwitterShareForm())
            {
                twitterForm.ShowDialog(this);
            }
        }

        private void surveyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (iTunBack.Common.ShareModule.CustomerSurvey surveyForm = new iTunBack.Common.ShareModule.CustomerSurvey())
            {
                // The completion handler only records whether the survey was submitted; the upload
                // waits until the dialog has closed.
                surveyForm.ShareCompleteRefreshUIEvent += new iTunBack.Common.ShareModule.CustomerSurveyCompeleteEvent(surveyForm_ShareCompleteRefreshUIEvent);
                surveyForm.ShowDialog(this);
                UploadFileToFtp(upLoadCustomerinfotoFtp);//将文件保存到服务器上
            }
        }

        void surveyForm_ShareCompleteRefreshUIEvent(bool hasSubmit)
        {
            DebugLog.WriteString("surveyForm_ShareCompleteRefreshUIEvent :hasSubmit =" + hasSubmit.ToString());
            upLoadCustomerinfotoFtp = hasSubmit;
        }
        private void UploadFileToFtp(bool hasSubmit)
        {
            DebugLog.WriteString("iTunBack UI UploadFileToFtp :enter");
            // Nothing is written or sent unless the survey was submitted.
            if (!hasSubmit) return;
            DebugLog.WriteString("iTunBack UI UploadFileToFtp :begin read infomation");
            try
            {
                CustomerSurveyInfo sInfo = new CustomerSurveyInfo();
                sInfo.Transfer = this.transfer;
                sInfo.GetFileInfo();
                // The name joins the current year, month, day, then hour, minute, second and
                // millisecond, with no zero padding, so five minutes appears as "5" rather than
                // "05".
                string saveFileName = DateTime.Now.Year.ToString() + "_" + DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString()
                                 + " " + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString() + "_" + DateTime.Now.Second.ToString() + "_" + DateTime.Now.Millisecond.ToString();
                saveFileName += ".dat";
                string saveFileFullPath = System.IO.Path.Combine(Application.StartupPath, "Log\\" + saveFileName);
                DebugLog.WriteString("iTunBack UI UploadFileToFtp :saveFile=" + saveFileFullPath.ToString());
                // The survey details gathered from the transfer are saved as XML under the Log
                // folder, then uploaded under the same file name with credentials from linkMgr; an
                // exception is logged as a single line and the file stays on disk.
                XmlHelper.Save<CustomerSurveyInfo>(saveFileFullPath, sInfo);
                if (wc != null)
                {
                    wc.Credentials = new NetworkCredential(linkMgr.FeedbackFtpUser, linkMgr.FeedbackFtpPassword);
                    wc.UploadFile(System.IO.Path.Combine(linkMgr.FeedbackFtpPath, saveFileName), saveFileFullPath);
                }
            }
            catch(Exception)
            {
                DebugLog.WriteString("iTunBack UI UploadFileToFtp :Exception");
            }
        }

        private void iTunbackMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (deviceManager != null)
                if (deviceManager.DefaultDevice != null)
                {
                    // The default device stops being the one operated on whenever a close is
                    // requested, even when the close is cancelled below.
                    deviceManager.DefaultDevice.isCurrOperateDevice = false;//当前设备取消
                    Thread.Sleep(3);
                }
            // While a backup is running the close is cancelled and IsClosing records the request
            // for the code that reads it.
            if (IsBacking)
            {
                IsClosing = true;
                e.Cancel = true;//取消winform关闭
            }
        }
    }
}
