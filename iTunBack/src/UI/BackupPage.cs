/*
 * Runs the backup screen: a loader thread reads the device's checked items, queues one CommonTask
 * per item into commonTaskDownLoadFiles and adds a matching row to lstBox, starting the downloader
 * once 12 rows are pending or the list is complete. Each per-file callback arrives in
 * DownLoadFile. Unregistered users go straight to DownLoadSingleFileFinished. Registered users
 * pass through RegDownLoadSingleFileFinished, which queues finished files while an iTunes modal
 * dialog is open and replays them later through BackupDownLoadedTask. Every finished file is added
 * to iTunes, counted, and drives the progress bar, the status text and a storyboard that lifts the
 * next row into the "Now Copying" slot. When the downloader reports completion, DownLoadFiles
 * waits out any modal dialog and then AllFileBackupFinishRefreshUI shows the completed form and
 * the wizard's finish page, with most UI work marshalled through Invoke because callbacks and
 * System.Timers ticks arrive on worker threads.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using WUL.Ctrls;
using WUL.Animation;
using iTunBack.Common.UtilityTools;

using iTunBack.Common;
using iTunBack.iTransferMgr;
using System.Timers;
using Microsoft.Win32;
using iTunBack.Common.Config;
using WUL.Localization;
using iTunBack.Common.ShareModule;
using TORDEREX.BLL.ShareModule;

namespace iTunBack.UI
{
    /// <summary>
    /// Raised by AllFileBackupFinishRefreshUI with the backed-up device, after the finish page is
    /// shown, and only while that device is still the one being operated on.
    /// </summary>
    public delegate void BackupFilesEvent(AppleDevice deviceobj);
    /// <summary>
    /// Raised by AllFileBackupFinishRefreshUI instead of BackupFilesEvent when the device stopped
    /// being the current operated device before the backup ended.
    /// </summary>
    public delegate void ChangeDeviceRefreshUIEvent();

    /// <summary>
    /// A GUserControl holding a two-page wizard: the backing-up page with the progress bar, percent
    /// label and animated list, and the finish page with the result text, warning links and share
    /// buttons.
    /// </summary>
    public class BackupPage : GUserControl
    {
        /// <summary>
        /// Registry value names written after the first successful share on each service, so
        /// SaveGrace is granted only once per service.
        /// </summary>
        private const string haveShareFaceBook = "HadShareFaceBook";
        private const string haveShareTwitter = "HadShareTwitter";
        #region 动画控制字段

		//移动动画
		private DoubleAnimation lstBoxScrollAnimation;
        /// <summary>
        /// Lifts the moveItemUp overlay by its own height, from the list top at y 186 to y 170 with
        /// the designer sizes, next to the "Now Copying" title.
        /// </summary>
        private DoubleAnimation moveUpAnimation;
        private DoubleAnimation moveRightAnimation;
        private DoubleAnimation moveRightOpacityAnimation;
        private Storyboard lstBoxStoryboard;

        /// <summary>
        /// The right slide and fade run from 0 to 500 ms; the scroll and the upward move begin at
        /// 500 ms and last 200 ms, so one storyboard run ends at 700 ms.
        /// </summary>
        private int rightDuration = 500;  //方向右移动/透明度动画持续时间
        private int upDuration = 200;     //方向上移动动画持续时间
        /// <summary>
        /// Holds the row the running or next storyboard run works on; PerformStepA() reads it, so
        /// it must be set before that call.
        /// </summary>
        private GCustomListItem currentAnimateItem = null; //当前正在动画播放条目，可能与期望值不同
        /// <summary>
        /// Holds the most recent row asked for; if several rows are requested during one run, only
        /// the last one is kept and animated.
        /// </summary>
        private GCustomListItem expectAnimateItem = null;	//期望动画播放条目
        private bool isDelay = false;       //是否延迟动画播放，当动画播放时有n(n=1,2...)个新Item被加入到列表中，则标识为延迟动画为真，当动画播放结束时，设置当前动画Item为expectAnimateItem,并播放指定的动画


        //fadein动画相关的字段
        private DoubleAnimation pnlFadeinAnimation;
        private DoublePropertySetter pnlfadeinAnimationSetter;
        private Storyboard pnlfadeinStoryboard;

        /// <summary>
        /// Builds the four-part list storyboard and the Cancel/Back fade storyboard. It must run
        /// after InitializeComponent because the setters capture lstBox, moveItemUp and
        /// moveItemRight, and the Completed handlers read them.
        /// </summary>
        private void InitAnimation()
        {
            // The scroll starts after the right slide so the list moves up by one row only once
            // the finished item has left the title slot.
            lstBoxScrollAnimation = new DoubleAnimation();
            lstBoxScrollAnimation.BeginTime = TimeSpan.FromMilliseconds(rightDuration);
            lstBoxScrollAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(upDuration));
            lstBoxScrollAnimation.FillBehavior = FillBehavior.HoldEnd;  //动画结束将停留在最后一帧
            lstBoxScrollAnimation.FrameRate = 50;
            // 设置ListBox上下滚动的动画
            lstBoxScrollAnimation.PropertySetter = new DoublePropertySetter(lstBox, 
                delegate(object target, double value)
                {
                    GCustomListBox lstBoxForScroll = target as GCustomListBox;
                    if (lstBoxForScroll != null)
                    {
                        // Skipping a value equal to the current position avoids resetting
                        // AutoScrollPosition on frames where the integer value has not changed.
                        int newScrollUpValue = (int) value;
                        if (newScrollUpValue != lstBoxForScroll.AutoScrollPosition.Y)
                        {
                            lstBoxForScroll.AutoScrollPosition = new Point(lstBoxForScroll.AutoScrollPosition.X, (int)(value));
                        }
                    }
                });

            //设置ListBox上移项的动画
            moveUpAnimation = new DoubleAnimation();
            moveUpAnimation.BeginTime = TimeSpan.FromMilliseconds(rightDuration);
            moveUpAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(upDuration));
            moveUpAnimation.FillBehavior = FillBehavior.HoldEnd;  //动画结束将停留在最后一帧
            moveUpAnimation.FrameRate = 50;
            moveUpAnimation.PropertySetter = new DoublePropertySetter(moveItemUp,
                delegate(object target, double value)
                {
                    // Every setter checks IsDisposed because storyboard frames can still arrive
                    // while the page is being torn down.
                    GControl ctrl = target as GControl;
                    if (ctrl != null && !ctrl.IsDisposed)
                    {
                        ctrl.Location = new Point(ctrl.Location.X, (int)value);
                    }
                });
            //将上移项的信息赋给右移的项，并停止上移动画
            moveUpAnimation.Completed += delegate(object sender, EventArgs e)
            {
                // When the upward move ends, the text that just rose is handed to moveItemRight at
                // full opacity, which the next run slides right and fades out; moveItemUp is
                // hidden and put back at the list top for the next row.
                if (!moveItemRight.IsDisposed)
                {
                    moveItemRight.Text = moveItemUp.Text;
                    moveItemRight.Opacity = 1;
                    moveItemRight.Visible = true;
                }
                if (!moveItemUp.IsDisposed)
                {
                    moveItemUp.Visible = false;
                    moveItemUp.Location = lstBox.Location;
                }
            };

            //设置ListBox右移动项的动画
            moveRightAnimation = new DoubleAnimation();
            moveRightAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(rightDuration));
            moveRightAnimation.FrameRate = 50;
            moveRightAnimation.FillBehavior = FillBehavior.Stop;
            moveRightAnimation.PropertySetter = new DoublePropertySetter(moveItemRight,
                delegate(object target, double value)
                {
                    BackUpListItem item = target as BackUpListItem;
                    if (item != null && !item.IsDisposed)
                    {
                        item.Location = new Point((int)value, item.Location.Y);
                    }
                });
            //右移项的透明度动画
            moveRightOpacityAnimation = new DoubleAnimation();
            moveRightOpacityAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(rightDuration));
            moveRightOpacityAnimation.FillBehavior = FillBehavior.HoldEnd;
            moveRightOpacityAnimation.PropertySetter = new DoublePropertySetter(moveItemRight,
                delegate(object target, double value)
                {
                    GControl ctrl = target as GControl;
                    if (ctrl != null && !ctrl.IsDisposed)
                    {
                        ctrl.Opacity = value;
                    }
                });
            // At the end of the 500 ms fade moveItemRight is hidden; it reappears at 700 ms when
            // moveUpAnimation completes with the new text.
            moveRightOpacityAnimation.Completed += delegate(object sender, EventArgs e)
                {
                    if (moveItemRight!=null && !moveItemRight.IsDisposed)
                    {
                        moveItemRight.Opacity = 0;
                        moveItemRight.Visible = false;
                    }
                };

            //ListBox的移动动画
            lstBoxStoryboard = new Storyboard();
            lstBoxStoryboard.AddChild(moveUpAnimation);
            lstBoxStoryboard.AddChild(lstBoxScrollAnimation);
            lstBoxStoryboard.AddChild(moveRightAnimation);
            lstBoxStoryboard.AddChild(moveRightOpacityAnimation);
            //Storyboard完成时事件，如果当前延迟动画为真，则播放检查后的条目的动画，之后将将isdelay设置为假
            lstBoxStoryboard.Completed += delegate(Object sender, EventArgs e)
            {
                if (isDelay)
                {
                    currentAnimateItem = expectAnimateItem;
                    PerformStepA();
                }
                // Hook for derived classes, called after every storyboard run whether or not
                // another run was started.
                OnSingleBackupAFinished();
            };
            //fadein动画
            pnlFadeinAnimation = new DoubleAnimation();
            pnlFadeinAnimation.AutoReverse = false;
            pnlFadeinAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(500));
            pnlFadeinAnimation.BeginTime = TimeSpan.FromMilliseconds(100);
            pnlFadeinAnimation.FromValue = 1;
            pnlFadeinAnimation.ToValue = 0;
            pnlFadeinAnimation.Completed += new EventHandler(pnlFadeinAnimation_Completed);
            // The target is null because the setter writes both buttons directly instead of one
            // target.
            pnlfadeinAnimationSetter = new DoublePropertySetter(null, 
                delegate(object target, double value)
                {
                    if (btnCancel != null && !btnCancel.IsDisposed)
                    {
                        btnCancel.Opacity = value;
                    }
                    if (btnBack != null && !btnBack.IsDisposed)
                    {
                        btnBack.Opacity = (1 - value);
                    }
                });
            pnlFadeinAnimation.PropertySetter = pnlfadeinAnimationSetter;
            // fadein动画的Strinboard
            pnlfadeinStoryboard = new Storyboard();
            pnlfadeinStoryboard.AddChild(pnlFadeinAnimation);

            /* 注册ListBox的事件 */
            lstBox.Scroll += new ScrollEventHandler(lstBox_Scroll);
            this.Disposed += new EventHandler(BackupPage_Disposed);
        }

        /// <summary>
        /// Aborts a loader thread that is still queuing items and stops both storyboards so no more
        /// frames are written to controls after disposal.
        /// </summary>
        void BackupPage_Disposed(object sender, EventArgs e)
        {
            if (thread.IsAlive)
                thread.Abort();
            DebugLog.WriteString("iTunBack UI BackupPage BackupPage_Disposed: enter");
            pnlfadeinStoryboard.Stop();
            lstBoxStoryboard.Stop();
            DebugLog.WriteString("iTunBack UI BackupPage BackupPage_Disposed: out");
        }

        void lstBox_Scroll(object sender, ScrollEventArgs e)
        {
            OpacityListBoxA();
        }

        /// <summary>
        /// Finds the top visible row by hit-testing point (2,2) and fades up to nine rows below it
        /// by how far down the view their centres sit. With a 96 px list, a 16 px row whose top is
        /// 48 px into the view gets (96 - (48 + 8)) / 96, about 0.42; the top row itself keeps its
        /// opacity.
        /// </summary>
        private void OpacityListBoxA()
        {
            BackUpListItem firstItem = (BackUpListItem)lstBox.GetItemAt(2, 2);
            if (firstItem != null)
            {
                int firstItemIndex = lstBox.Items.IndexOf(firstItem);
                int lastItemIndex = firstItemIndex + 9;

                double newOpacity = 1;
                // The loop stops after nine rows or at the end of the list, whichever comes first.
                for (int i = firstItemIndex + 1; i <= lastItemIndex && i < lstBox.Items.Count; i++)
                {
                    GCustomListItem item = lstBox.Items[i];
                    newOpacity = (double)(lstBox.Height - (item.Location.Y - lstBox.AutoScrollPosition.Y + item.Height / 2)) / lstBox.Height;
                    item.Opacity = newOpacity;  //item.Location.Y - this.AutoScrollPosition.Y:item相对与容器的实际Y坐标 容器高度：this.Height
                }
            }
        }

        /// <summary>
        /// Queues a row for animation: if the storyboard is idle the row plays at once, otherwise
        /// isDelay is set and the storyboard's Completed handler plays the latest expected row.
        /// Three files finishing during one 700 ms run therefore animate only the third row.
        /// </summary>
        private void PerformStepA(GCustomListItem item)
        {
            expectAnimateItem = item;  //获取要播放动画的Item
            //滚动动画正在播放是当前条目播放动画会被覆盖，则需要等待播放
            if (isDelay)
            {
                isDelay = true;
                if (!lstBoxStoryboard.IsRuning)
                {
                    currentAnimateItem = expectAnimateItem;//更新需要播放动画的item
                    PerformStepA();//没有被打断，执行延迟动画
                }
            }
            else
            {
                if (!lstBoxStoryboard.IsRuning)//是否正在播放动画
                {
                    //无正在播放的动画直接执行
                    currentAnimateItem = expectAnimateItem;
                    PerformStepA();
                }
                else
                {
                    //有正在播放的动画置延迟动画为真
                    isDelay = true;
                }
            }
        }

        /// <summary>
        /// Starts one storyboard run for currentAnimateItem, and does nothing while a run is still
        /// going or when the row is not a BackUpListItem. It scrolls the list to the row, copies
        /// its text into moveItemUp and hides the real row, so the overlay appears to lift the row
        /// out of the list.
        /// </summary>
        private void PerformStepA()
        {
            if (!lstBoxStoryboard.IsRuning)//动画完成
            {
                //设置当前动画为无延迟动画
                isDelay = false;

                //让当前播放的条目出现在列表框中
                lstBox.AutoScrollPosition = currentAnimateItem.Location;
                //获得当前播放动画的条目
                BackUpListItem item = currentAnimateItem as BackUpListItem;
                if (item != null)
                {
                    //设置上方的项的显示内容
                    moveItemUp.Text = item.Text;
                    moveItemUp.Visible = true;
                    moveItemUp.Opacity = 1;

                    //将当前播放动画的项隐藏
                    item.Visible = false;

                    //设置列表的动画属性值
                    lstBoxScrollAnimation.FromValue = lstBox.AutoScrollPosition.Y;
                    // The 16 px step matches the row height of moveItemUp and moveItemRight, so
                    // the list scrolls exactly one row.
                    lstBoxScrollAnimation.ToValue = lstBox.AutoScrollPosition.Y + 16;
                    //设置右移动效果的不透明值
                    moveRightOpacityAnimation.FromValue = 1;
                    moveRightOpacityAnimation.ToValue = 0;
                    //设置右移动效果的位置
                    moveRightAnimation.FromValue = moveItemRight.Location.X;
                    // With the designer sizes, a 705 px page and a 232 px item, the slide ends at
                    // x 473, against the right edge.
                    moveRightAnimation.ToValue = Width - moveItemRight.Width;
                    //设置上移效果的位置
                    moveUpAnimation.FromValue = moveItemUp.Location.Y;
                    // From y 186 the overlay rises 16 px to y 170.
                    moveUpAnimation.ToValue = moveItemUp.Location.Y - moveItemUp.Height;
                    //启动动画
                    lstBoxStoryboard.Begin();
                }
            }
        }
        /// <summary>
        /// Plays the Cancel-to-Back fade; called at the end of BackupCompletedRefreshUI once the
        /// finish page is set up.
        /// </summary>
        private void StartA()
        {
            //启动动画
            pnlfadeinStoryboard.Begin();
        }
        #endregion
        private GImage ImgDevice;
        private GImage imgiTunes;
        private GLabel lbDeviceName;
        private GLabel lbiTunes;
        private GButton btnCancel;
        private GProgressBar proBarBack;
        private GLabel lbbackupprocess;
        private GButton btnBack;
        private GTrackBar gTrackBar1;
        private iTunBack.Common.Forms.AnimationWizardControl wizdBackup;
        private GWizardPage wizdBackingupPage;
        private GWizardPage wizdBackupFinishPage;
        private GTrackBar gTrackBar2;
        private BackUpListBox lstBox;
        private BackUpListItem moveItemUp;
        private BackUpListItem moveItemRight;
        private GLabel lblTitle;
        private GImage gImage2;
        private GImage gImage1;
        private GLabel lbImportant;
        private GImage gImage4;
        private GImage gImage3;
        private GImage gImage5;
        private GPanel pnlMiddle;
        private GButton btntwitter;
        private GButton btnfacebook;
        private GImage ImgGo;
        private GLinkLabel lbDisconect;
        private GLinkLabel lbdetail;
        private GLabel lbFinished;
        /// <summary>
        /// A WinForms timer, so its 300 ms ticks run on the UI thread and MonitorFileSize_Tick can
        /// touch labels without Invoke; it is owned by components.
        /// </summary>
        private System.Windows.Forms.Timer MonitorFileSize;
        private GLabel lbpercent;
        private GLinkLabel lbinfo;
        /// <summary>
        /// Disposes the designer container, which owns MonitorFileSize, before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ImgDevice = new WUL.Ctrls.GImage();
            this.imgiTunes = new WUL.Ctrls.GImage();
            this.lbDeviceName = new WUL.Ctrls.GLabel();
            this.lbiTunes = new WUL.Ctrls.GLabel();
            this.btnCancel = new WUL.Ctrls.GButton();
            this.btnBack = new WUL.Ctrls.GButton();
            this.gTrackBar1 = new WUL.Ctrls.GTrackBar();
            this.gTrackBar2 = new WUL.Ctrls.GTrackBar();
            this.MonitorFileSize = new System.Windows.Forms.Timer(this.components);
            this.lbImportant = new WUL.Ctrls.GLabel();
            this.lbDisconect = new WUL.Ctrls.GLinkLabel();
            this.lbdetail = new WUL.Ctrls.GLinkLabel();
            this.lbFinished = new WUL.Ctrls.GLabel();
            this.lbinfo = new WUL.Ctrls.GLinkLabel();
            this.btntwitter = new WUL.Ctrls.GButton();
            this.ImgGo = new WUL.Ctrls.GImage();
            this.btnfacebook = new WUL.Ctrls.GButton();
            this.wizdBackup = new iTunBack.Common.Forms.AnimationWizardControl();
            this.wizdBackupFinishPage = new WUL.Ctrls.GWizardPage();
            this.pnlMiddle = new WUL.Ctrls.GPanel();
            this.gImage2 = new WUL.Ctrls.GImage();
            this.gImage1 = new WUL.Ctrls.GImage();
            this.wizdBackingupPage = new WUL.Ctrls.GWizardPage();
            this.lbbackupprocess = new WUL.Ctrls.GLabel();
            this.proBarBack = new WUL.Ctrls.GProgressBar();
            this.lstBox = new iTunBack.UI.BackUpListBox();
            this.moveItemUp = new iTunBack.UI.BackUpListItem();
            this.moveItemRight = new iTunBack.UI.BackUpListItem();
            this.lblTitle = new WUL.Ctrls.GLabel();
            this.gImage4 = new WUL.Ctrls.GImage();
            this.gImage3 = new WUL.Ctrls.GImage();
            this.gImage5 = new WUL.Ctrls.GImage();
            this.lbpercent = new WUL.Ctrls.GLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ImgDevice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgiTunes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgGo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizdBackup)).BeginInit();
            this.wizdBackup.SuspendLayout();
            this.wizdBackupFinishPage.SuspendLayout();
            this.pnlMiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gImage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gImage1)).BeginInit();
            this.wizdBackingupPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gImage4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gImage3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gImage5)).BeginInit();
            this.SuspendLayout();
            // 
            // ImgDevice
            // 
            this.ImgDevice.Location = new System.Drawing.Point(5, 44);
            this.ImgDevice.Name = "ImgDevice";
            this.ImgDevice.Size = new System.Drawing.Size(199, 236);
            this.ImgDevice.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ImgDevice.TabStop = false;
            // 
            // imgiTunes
            // 
            this.imgiTunes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.imgiTunes.Location = new System.Drawing.Point(599, 123);
            this.imgiTunes.Name = "imgiTunes";
            this.imgiTunes.Size = new System.Drawing.Size(70, 71);
            this.imgiTunes.SkinName = "ImgiTunes";
            this.imgiTunes.TabStop = false;
            // 
            // lbDeviceName
            // 
            this.lbDeviceName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbDeviceName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lbDeviceName.Location = new System.Drawing.Point(5, 291);
            this.lbDeviceName.Name = "lbDeviceName";
            this.lbDeviceName.Size = new System.Drawing.Size(199, 30);
            this.lbDeviceName.TabStop = false;
            this.lbDeviceName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbDeviceName.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lbDeviceName.UseCompatibleTextRendering = true;
            // 
            // lbiTunes
            // 
            this.lbiTunes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbiTunes.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbiTunes.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lbiTunes.Location = new System.Drawing.Point(562, 195);
            this.lbiTunes.Name = "lbiTunes";
            this.lbiTunes.Size = new System.Drawing.Size(145, 23);
            this.lbiTunes.TabStop = false;
            this.lbiTunes.Text = "iTunes";
            this.lbiTunes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbiTunes.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lbiTunes.UseCompatibleTextRendering = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackgroundSkin = "btnCancel";
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(577, 336);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(92, 37);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "       Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.BackgroundSkin = "btnBack";
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBack.ForeColor = System.Drawing.Color.White;
            this.btnBack.Location = new System.Drawing.Point(577, 298);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(92, 37);
            this.btnBack.TabIndex = 2;
            this.btnBack.Text = "        Back";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // gTrackBar1
            // 
            this.gTrackBar1.Location = new System.Drawing.Point(156, 93);
            this.gTrackBar1.Name = "gTrackBar1";
            this.gTrackBar1.Size = new System.Drawing.Size(104, 45);
            this.gTrackBar1.TabStop = false;
            // 
            // gTrackBar2
            // 
            this.gTrackBar2.Location = new System.Drawing.Point(109, 44);
            this.gTrackBar2.Name = "gTrackBar2";
            this.gTrackBar2.Size = new System.Drawing.Size(104, 45);
            this.gTrackBar2.TabStop = false;
            // 
            // MonitorFileSize
            // 
            this.MonitorFileSize.Interval = 300;
            this.MonitorFileSize.Tick += new System.EventHandler(this.MonitorFileSize_Tick);
            // 
            // lbImportant
            // 
            this.lbImportant.AutoSize = true;
            this.lbImportant.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbImportant.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(168)))), ((int)(((byte)(208)))));
            this.lbImportant.Location = new System.Drawing.Point(11, 55);
            this.lbImportant.Name = "lbImportant";
            this.lbImportant.Size = new System.Drawing.Size(81, 15);
            this.lbImportant.TabStop = false;
            this.lbImportant.Text = "IMPORTANT: ";
            this.lbImportant.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            // 
            // lbDisconect
            // 
            this.lbDisconect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDisconect.AutoSize = true;
            this.lbDisconect.BackColor = System.Drawing.Color.Transparent;
            this.lbDisconect.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lbDisconect.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lbDisconect.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lbDisconect.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.lbDisconect.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(230)))));
            this.lbDisconect.Location = new System.Drawing.Point(11, 30);
            this.lbDisconect.Name = "lbDisconect";
            this.lbDisconect.Size = new System.Drawing.Size(233, 17);
            this.lbDisconect.TabStop = false;
            this.lbDisconect.Text = "It is OK to disconnect your iPhone.";
            this.lbDisconect.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lbDisconect.UseCompatibleTextRendering = true;
            // 
            // lbdetail
            // 
            this.lbdetail.ActiveLinkColor = System.Drawing.Color.Red;
            this.lbdetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbdetail.AutoSize = true;
            this.lbdetail.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbdetail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lbdetail.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(230)))));
            this.lbdetail.Location = new System.Drawing.Point(310, 9);
            this.lbdetail.Name = "lbdetail";
            this.lbdetail.Size = new System.Drawing.Size(97, 15);
            this.lbdetail.TabIndex = 111;
            this.lbdetail.TabStop = true;
            this.lbdetail.Text = "(detailed report) ";
            this.lbdetail.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lbdetail.Click += new System.EventHandler(this.lbdetail_Click);
            // 
            // lbFinished
            // 
            this.lbFinished.AutoSize = true;
            this.lbFinished.BackColor = System.Drawing.Color.Transparent;
            this.lbFinished.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbFinished.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lbFinished.Location = new System.Drawing.Point(11, 9);
            this.lbFinished.Name = "lbFinished";
            this.lbFinished.Size = new System.Drawing.Size(305, 15);
            this.lbFinished.TabStop = false;
            this.lbFinished.Text = "Finished!20 items have been copied to iTunes Library. ";
            this.lbFinished.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbFinished.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lbFinished.UseCompatibleTextRendering = true;
            // 
            // lbinfo
            // 
            this.lbinfo.ActiveLinkColor = System.Drawing.Color.Red;
            this.lbinfo.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbinfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lbinfo.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(230)))));
            this.lbinfo.Location = new System.Drawing.Point(11, 56);
            this.lbinfo.Name = "lbinfo";
            this.lbinfo.Size = new System.Drawing.Size(351, 98);
            this.lbinfo.TabIndex = 111;
            this.lbinfo.TabStop = true;
            this.lbinfo.Text = "                                     (detailed report)";
            this.lbinfo.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lbinfo.LinkClicked += new WUL.Ctrls.GLinkLabelLinkClickedEventHandler(this.lklb_LinkClicked);
            // 
            // btntwitter
            // 
            this.btntwitter.BackgroundSkin = "BtnTwitter";
            this.btntwitter.Location = new System.Drawing.Point(273, 56);
            this.btntwitter.Name = "btntwitter";
            this.btntwitter.Size = new System.Drawing.Size(65, 95);
            this.btntwitter.TabIndex = 4;
            this.btntwitter.Click += new System.EventHandler(this.btntwitter_Click);
            // 
            // ImgGo
            // 
            this.ImgGo.Location = new System.Drawing.Point(11, 70);
            this.ImgGo.Name = "ImgGo";
            this.ImgGo.Size = new System.Drawing.Size(170, 66);
            this.ImgGo.SkinName = "ImgShare";
            this.ImgGo.TabStop = false;
            // 
            // btnfacebook
            // 
            this.btnfacebook.BackgroundSkin = "BtnFaceBook";
            this.btnfacebook.Location = new System.Drawing.Point(193, 56);
            this.btnfacebook.Name = "btnfacebook";
            this.btnfacebook.Size = new System.Drawing.Size(65, 95);
            this.btnfacebook.TabIndex = 3;
            this.btnfacebook.Click += new System.EventHandler(this.btnfacebook_Click);
            // 
            // wizdBackup
            // 
            this.wizdBackup.ActivePage = this.wizdBackupFinishPage;
            this.wizdBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wizdBackup.BackColor = System.Drawing.Color.Transparent;
            this.wizdBackup.Location = new System.Drawing.Point(204, 6);
            this.wizdBackup.Name = "wizdBackup";
            this.wizdBackup.NeedAnimation = true;
            this.wizdBackup.Pages.Add(this.wizdBackingupPage);
            this.wizdBackup.Pages.Add(this.wizdBackupFinishPage);
            this.wizdBackup.Size = new System.Drawing.Size(477, 377);
            this.wizdBackup.TabIndex = 0;
            this.wizdBackup.TabStop = true;
            // 
            // wizdBackupFinishPage
            // 
            this.wizdBackupFinishPage.GControls.Add(this.pnlMiddle);
            this.wizdBackupFinishPage.GControls.Add(this.gImage2);
            this.wizdBackupFinishPage.GControls.Add(this.gImage1);
            this.wizdBackupFinishPage.Name = "wizdBackupFinishPage";
            this.wizdBackupFinishPage.Size = new System.Drawing.Size(477, 377);
            this.wizdBackupFinishPage.TabStop = false;
            // 
            // pnlMiddle
            // 
            this.pnlMiddle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.pnlMiddle.GControls.Add(this.lbinfo);
            this.pnlMiddle.GControls.Add(this.lbImportant);
            this.pnlMiddle.GControls.Add(this.btntwitter);
            this.pnlMiddle.GControls.Add(this.ImgGo);
            this.pnlMiddle.GControls.Add(this.lbDisconect);
            this.pnlMiddle.GControls.Add(this.lbdetail);
            this.pnlMiddle.GControls.Add(this.btnfacebook);
            this.pnlMiddle.GControls.Add(this.lbFinished);
            this.pnlMiddle.Location = new System.Drawing.Point(6, 95);
            this.pnlMiddle.Name = "pnlMiddle";
            this.pnlMiddle.Size = new System.Drawing.Size(465, 180);
            this.pnlMiddle.TabStop = false;
            // 
            // gImage2
            // 
            this.gImage2.Location = new System.Drawing.Point(3, 285);
            this.gImage2.Name = "gImage2";
            this.gImage2.Size = new System.Drawing.Size(468, 17);
            this.gImage2.SkinName = "ImgBottonLine";
            this.gImage2.TabStop = false;
            // 
            // gImage1
            // 
            this.gImage1.Location = new System.Drawing.Point(3, 49);
            this.gImage1.Name = "gImage1";
            this.gImage1.Size = new System.Drawing.Size(468, 17);
            this.gImage1.SkinName = "ImgTopLine";
            this.gImage1.TabStop = false;
            // 
            // wizdBackingupPage
            // 
            this.wizdBackingupPage.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizdBackingupPage.GControls.Add(this.lbbackupprocess);
            this.wizdBackingupPage.GControls.Add(this.proBarBack);
            this.wizdBackingupPage.GControls.Add(this.lstBox);
            this.wizdBackingupPage.GControls.Add(this.moveItemUp);
            this.wizdBackingupPage.GControls.Add(this.moveItemRight);
            this.wizdBackingupPage.GControls.Add(this.lblTitle);
            this.wizdBackingupPage.GControls.Add(this.gImage4);
            this.wizdBackingupPage.GControls.Add(this.gImage3);
            this.wizdBackingupPage.GControls.Add(this.gImage5);
            this.wizdBackingupPage.GControls.Add(this.lbpercent);
            this.wizdBackingupPage.Name = "wizdBackingupPage";
            this.wizdBackingupPage.Size = new System.Drawing.Size(477, 377);
            this.wizdBackingupPage.TabStop = false;
            // 
            // lbbackupprocess
            // 
            this.lbbackupprocess.AutoSize = true;
            this.lbbackupprocess.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbbackupprocess.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lbbackupprocess.Location = new System.Drawing.Point(8, 113);
            this.lbbackupprocess.Name = "lbbackupprocess";
            this.lbbackupprocess.Size = new System.Drawing.Size(48, 15);
            this.lbbackupprocess.TabStop = false;
            this.lbbackupprocess.Text = "gLabel1";
            this.lbbackupprocess.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lbbackupprocess.UseCompatibleTextRendering = true;
            // 
            // proBarBack
            // 
            this.proBarBack.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.proBarBack.Location = new System.Drawing.Point(7, 141);
            this.proBarBack.Name = "proBarBack";
            this.proBarBack.NewStyle = true;
            this.proBarBack.ShowPercent = false;
            this.proBarBack.Size = new System.Drawing.Size(344, 18);
            this.proBarBack.TabStop = false;
            // 
            // lstBox
            // 
            this.lstBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBox.BackColor = System.Drawing.Color.Transparent;
            this.lstBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstBox.FloatScrollBar = true;
            this.lstBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstBox.Location = new System.Drawing.Point(95, 186);
            this.lstBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lstBox.Name = "lstBox";
            this.lstBox.ScrollBarSize = new System.Drawing.Size(0, 1);
            this.lstBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lstBox.Size = new System.Drawing.Size(232, 96);
            this.lstBox.TabStop = false;
            this.lstBox.ToolTip = "Back Up List";
            // 
            // moveItemUp
            // 
            this.moveItemUp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.moveItemUp.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.moveItemUp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(230)))));
            this.moveItemUp.Location = new System.Drawing.Point(95, 186);
            this.moveItemUp.Name = "moveItemUp";
            this.moveItemUp.Size = new System.Drawing.Size(232, 16);
            this.moveItemUp.TabStop = false;
            // 
            // moveItemRight
            // 
            this.moveItemRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.moveItemRight.BackColor = System.Drawing.Color.Transparent;
            this.moveItemRight.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.moveItemRight.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(230)))));
            this.moveItemRight.Location = new System.Drawing.Point(95, 167);
            this.moveItemRight.Name = "moveItemRight";
            this.moveItemRight.Size = new System.Drawing.Size(232, 16);
            this.moveItemRight.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lblTitle.Location = new System.Drawing.Point(6, 167);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(81, 15);
            this.lblTitle.TabStop = false;
            this.lblTitle.Text = "Now Copying:";
            this.lblTitle.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lblTitle.UseCompatibleTextRendering = true;
            // 
            // gImage4
            // 
            this.gImage4.Location = new System.Drawing.Point(15, 293);
            this.gImage4.Name = "gImage4";
            this.gImage4.Size = new System.Drawing.Size(450, 17);
            this.gImage4.SkinName = "ImgBottonLine";
            this.gImage4.TabStop = false;
            // 
            // gImage3
            // 
            this.gImage3.Location = new System.Drawing.Point(15, 54);
            this.gImage3.Name = "gImage3";
            this.gImage3.Size = new System.Drawing.Size(450, 17);
            this.gImage3.SkinName = "ImgTopLine";
            this.gImage3.TabStop = false;
            // 
            // gImage5
            // 
            this.gImage5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gImage5.Location = new System.Drawing.Point(356, 140);
            this.gImage5.Name = "gImage5";
            this.gImage5.Size = new System.Drawing.Size(27, 19);
            this.gImage5.SkinName = "ImgGo";
            this.gImage5.TabStop = false;
            // 
            // lbpercent
            // 
            this.lbpercent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbpercent.AutoSize = true;
            this.lbpercent.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbpercent.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(230)))));
            this.lbpercent.Location = new System.Drawing.Point(330, 168);
            this.lbpercent.Name = "lbpercent";
            this.lbpercent.Size = new System.Drawing.Size(51, 15);
            this.lbpercent.TabStop = false;
            this.lbpercent.Text = "gLabel1";
            this.lbpercent.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lbpercent.UseCompatibleTextRendering = true;
            // 
            // BackupPage
            // 
            this.GControls.Add(this.wizdBackup);
            this.GControls.Add(this.imgiTunes);
            this.GControls.Add(this.ImgDevice);
            this.GControls.Add(this.lbDeviceName);
            this.GControls.Add(this.lbiTunes);
            this.GControls.Add(this.btnCancel);
            this.GControls.Add(this.btnBack);
            this.Name = "BackupPage";
            this.Size = new System.Drawing.Size(705, 395);
            this.VisibleChanged += new System.EventHandler(this.BackupPage_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.ImgDevice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgiTunes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgGo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizdBackup)).EndInit();
            this.wizdBackup.ResumeLayout(false);
            this.wizdBackupFinishPage.ResumeLayout(false);
            this.pnlMiddle.ResumeLayout(false);
            this.pnlMiddle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gImage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gImage1)).EndInit();
            this.wizdBackingupPage.ResumeLayout(false);
            this.wizdBackingupPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gImage4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gImage3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gImage5)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion

        #region
        /// <summary>
        /// Container for designer-created components; Dispose releases it.
        /// </summary>
        private IContainer components = null;
        //UnregCanBackupCount:记录非注册用户将要备份的文件数
        private int UnregCanBackupfileCunt = 0;
        //nBackupIndex:当前正在备份的文件的位置,对list遍历的索引加一正好是当前正在备份的文件数
        private int nBackupIndex = 1;
        //NeedrefreshUI:标识是否需要刷新UI
        private bool NeedrefreshUI = true;
        //pointCount每0.2秒增加一次用于显示备份界面正在进行的动画效果
        private int pointCount = 0;
        //补偿第一个文件快速备份时滚动条跳过等待区
        private bool firstfileDownloaded = false;
        //backingup：标识当前是否有任务在执行
        private bool backingup = false;
        //registercancelbackup: true:标识刚注册不欲是否要终止备份
        private bool registerCancelbackup = false;
        //记录当前已经备份的文件数
        private int currentBackIndex = 0;
        private bool finished = false;  //标识本次备份是否是第一次备份完成
        /// <summary>
        /// Counts files added to iTunes, excluding playlist items and capped at totalFileCount;
        /// shown in the finish text, the cancel prompt and BackupCompletedForm.
        /// </summary>
        int copyedFileCont = 0; //记录备份成功的文件数
        /// <summary>
        /// Advanced by AddFileToiTunes for every finished non-playlist file, success or not, and
        /// used both as the progress bar value and as the index of the next row to animate.
        /// </summary>
        private int AnimationIndex = 0;//记录TreeView动画结束前，备份文件都已经下载下来了的个数，可防止拖拽到上下边界时出现过度拖拽情况
        /// <summary>
        /// Set by the Cancel button, by CancelBackupFile, or at the end when the device is no
        /// longer current; it stops the replay loop and is passed to BackupCompletedForm.
        /// </summary>
        private bool isCancel = false; //标识是否是点击过取消按钮(保证userID赋值正确)
        /// <summary>
        /// Reset to 0 when a file begins and recomputed by MonitorFileSize_Tick, capped at 95.
        /// </summary>
        private double currTaskDownloadedPercent = 0;//记录备份任务已下载的的百分比

        private Transfer transfer;
        private AppleDeviceManager appleDeviceManager;
        private AppleDevice appledevice;
        /// <summary>
        /// Tasks whose AddToiTunes returned false in this run; GetAllFailedFileList merges them
        /// with the downloader's own failure list.
        /// </summary>
        private List<object> backupfailList;
        /// <summary>
        /// Set when the downloader starts, so GetUsedTime measures only download time and not the
        /// loading of the list.
        /// </summary>
        private DateTime starttime;
        private BackupFilesEvent backupfinishedEvent;
        private RegisterMgr registerMgr;
        /// <summary>
        /// Raised by the Back button and after the registration thank-you dialog, both with
        /// ConnectionState.Changed and IsReScan set.
        /// </summary>
        private ConnectionHandler btnBackClickEvent;
        /// <summary>
        /// 200 ms pool-thread timer that cycles the "Finishing task" dots after a confirmed cancel,
        /// until AllFileBackupFinishRefreshUI stops it.
        /// </summary>
        private System.Timers.Timer FinishingRefreshUitimer;
        /// <summary>
        /// 200 ms pool-thread timer that moves the bar forward before the first file finishes, so
        /// the bar is not idle during the first download.
        /// </summary>
        private System.Timers.Timer Singlefilebackupprocesstimer;
        /// <summary>
        /// One-shot 300 ms timer started when the page becomes visible; its tick launches the
        /// loader thread.
        /// </summary>
        private System.Timers.Timer InitTaskTimer;
        private ChangeDeviceRefreshUIEvent backingupEjectdevicerefreshUIevent;
        /// <summary>
        /// Polls every 300 ms for the register form to close after a registration interrupted a
        /// backup, then shows the thank-you dialog.
        /// </summary>
        private System.Timers.Timer timer;
        private int backupsucCount;
        /// <summary>
        /// TaskLists and TaskFileArgs are filled together, so the same index pairs a downloader
        /// with the arguments of one file that finished while a modal dialog was open.
        /// </summary>
        private List<DownLoadFilesBase> TaskLists;
        private List<DownLoadFileArgs> TaskFileArgs;
        /// <summary>
        /// Auto-reset signal set when a replay ends; RegDownLoadSingleFileFinished blocks on it so
        /// the current file is handled only after the queued ones.
        /// </summary>
        private AutoResetEvent autoResetEvent;
        /// <summary>
        /// Loader thread running InitBackupFile; a new one replaces it each time the page is shown.
        /// </summary>
        private Thread thread;
        /// <summary>
        /// initTaskCount and pendingDownloadCount are changed from the loader thread and from download
        /// callbacks, so they use Interlocked. pendingDownloadCount is the number of list entries queued
        /// but not yet downloaded.
        /// </summary>
        private volatile int initTaskCount;
        /// <summary>
        /// The threshold rule: the loader pauses once 12 entries are pending, and a beginning
        /// download wakes it again only when 6 or fewer remain and the list is not yet fully
        /// queued.
        /// </summary>
        private volatile int pendingDownloadCount;
        /// <summary>
        /// Becomes true at the first download callback; until then the loader itself starts the
        /// downloader, afterwards it only signals DownloadedEvent.
        /// </summary>
        private bool DownloadedFileBegin;
        private ManualResetEvent InitTaskEvent;
        /// <summary>
        /// Handshake between the loader thread and the download callbacks: each side sets it to
        /// release the other and resets it after waking.
        /// </summary>
        private ManualResetEvent DownloadedEvent;
        private object InitTaskobject;
        /// <summary>
        /// True once every checked item is queued; from then on download callbacks stop waking the
        /// loader.
        /// </summary>
        private bool InitTaskFinish;
        /// <summary>
        /// totalTaskCount counts every checked item; totalFileCount, from GetFileTotalCount, leaves
        /// out playlist items whose connected item is checked, so it can be smaller.
        /// </summary>
        private int totalTaskCount;
        private int totalFileCount;
        /// <summary>
        /// The file currently downloading, set at each begin callback and polled by
        /// MonitorFileSize_Tick for its partial size.
        /// </summary>
        private DeviceFileItem currDownloadedItem;
        /// <summary>
        /// Waited on twice in DownLoadFiles: first for the iTunes modal dialog to close, then for
        /// the replay of queued files to end.
        /// </summary>
        private ManualResetEvent monitoriTunesDialogClose;
        private System.Timers.Timer tMonitoriTunesDialog;
        /// <summary>
        /// If set and the main form is closing when all downloads end, it is called instead of
        /// showing the finish UI.
        /// </summary>
        private iTunBack.Common.UtilityTools.Action closeMainForm;
         
        #endregion
        //构造函数
        public BackupPage(Transfer transferobj)
        {
            // InitializeComponent must come before InitAnimation because the animation setters
            // capture the designer controls.
            InitializeComponent();
            InitAnimation();

            this.Disposed += new EventHandler(BackupPage_Disposed);
            // A registration during a running backup cancels it through
            // registerMgr_RegisterChanged.
            registerMgr = RegisterMgr.GetRegisterMgr();
            registerMgr.RegisterChanged += new RegisterEventHandle(registerMgr_RegisterChanged);
            transfer = transferobj;
            // The downloader reports each file's begin and end through DownLoadFile and the end of
            // the whole batch through DownLoadFiles.
            commonTaskDownLoadFiles = new CommonTaskDownLoadFiles();
            commonTaskDownLoadFiles.DownLoadFile += new DownLoadFileEvent(DownLoadFile);
            commonTaskDownLoadFiles.DownLoadFiles += new DownLoadFilesEvent(DownLoadFiles);
            backupfailList = new List<object>();

            appleDeviceManager = transferobj.DeviceManager;
            // These System.Timers timers elapse on pool threads, which is why their handlers
            // marshal to the UI thread or only touch shared flags.
            FinishingRefreshUitimer = new System.Timers.Timer();
            FinishingRefreshUitimer.Interval = 200;
            FinishingRefreshUitimer.Elapsed += new ElapsedEventHandler(FinishingRefreshUitimer_Elapsed);
            FinishingRefreshUitimer.Enabled = false;
            Singlefilebackupprocesstimer = new System.Timers.Timer();
            Singlefilebackupprocesstimer.Interval = 200;
            Singlefilebackupprocesstimer.Elapsed += new ElapsedEventHandler(firstfilebackupprocesstimer_Elapsed);
            Singlefilebackupprocesstimer.Enabled = false;
            timer = new System.Timers.Timer();
            timer.Enabled = false;
            timer.Interval = 300;
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            tMonitoriTunesDialog = new System.Timers.Timer();
            tMonitoriTunesDialog.Enabled = false;
            tMonitoriTunesDialog.Interval = 300;
            tMonitoriTunesDialog.Elapsed += new ElapsedEventHandler(MonitoriTunesDialog_Tick);
            //RefreshUiTaskThread线程相关的对象的初始化
            InitTaskTimer = new System.Timers.Timer();
            InitTaskTimer.Enabled = false;
            InitTaskTimer.Interval = 300;
            InitTaskTimer.Elapsed += new ElapsedEventHandler(InitTaskTimer_Elapsed);
            TaskLists = new List<DownLoadFilesBase>();
            TaskFileArgs = new List<DownLoadFileArgs>();
            autoResetEvent = new AutoResetEvent(false);
            // This first thread is never started; it exists so the IsAlive checks in the Disposed
            // handler and InitTaskTimer_Elapsed have an object to test.
            thread = new Thread(new ThreadStart(InitBackupFile));
            InitTaskEvent = new ManualResetEvent(false);
            DownloadedEvent = new ManualResetEvent(false);
            InitTaskobject = new object();
            monitoriTunesDialogClose = new ManualResetEvent(false);
        }

        /// <summary>
        /// Runs once per showing: it disables itself, aborts a loader left from an earlier showing,
        /// and starts a new STA background thread, which does not keep the process alive on exit.
        /// </summary>
        void InitTaskTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            InitTaskTimer.Enabled = false;
            InitTaskTimer.Stop();
            if (thread.IsAlive)
            {
                thread.Abort();
            }
            thread = new Thread(new ThreadStart(InitBackupFile));
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }
        #region 注册相关
        /// <summary>
        /// Waits for the register form to close, then stops polling so the thank-you dialog is
        /// shown only once.
        /// </summary>
        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (iTunbackMainForm.RegisterFormClosed)
            {
                this.timer.Enabled = false;
                this.timer.Stop();
                ShowRegSucesstipsform();
            }
        }

        /// <summary>
        /// Shows how many songs were copied before the registration interrupted the run, marks the
        /// status as backed up, and raises the Back event so the main form rescans the device, as
        /// btnBack_Click does.
        /// </summary>
        private void ShowRegSucesstipsform()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new VoidReturnHandler(ShowRegSucesstipsform));
            }
            else
            {

                using (Common.Forms.tipsForm tipform = new Common.Forms.tipsForm(string.Format(ML.GetText("INFO_StrRegisterSuceess", "Thank you for registering Syromex iTunBack.{0} songs have been copied to iTunes,you can now choose more files to copy to iTunes."), this.backupsucCount), ML.GetText("INFO_StrTipsTitle", "Syromex iTunBack"), "ImgWarning"))
                {
                    tipform.TextLines = 3;
                    tipform.MsgBoxButtons = MessageBoxButtons.OK;
                    tipform.ReSetFormHeight();
                    tipform.ShowDialog(this);
                }
                iTunbackMainForm.backupstatus = BackupStatus.bsBackedup;
                if (btnBackClickEvent != null)
                {
                    iTunbackMainForm.IsReScan = true;
                    ConnectionEventArgs eventargs = new ConnectionEventArgs(appledevice, ConnectionState.Changed);
                    btnBackClickEvent.Invoke(this, eventargs);
                }
            }
        }
        #endregion

        //fadeinAnimation_Completed事件播完后隐藏btnCanel
        void pnlFadeinAnimation_Completed(object sender, EventArgs e)
        {
            // Once Cancel has faded to zero it is also hidden so it no longer takes clicks; the
            // iTunes image and label go with it.
            if (btnCancel != null && !btnCancel.IsDisposed)
            {
                btnCancel.Visible = false;
            }
            imgiTunes.Visible = false;
            lbiTunes.Visible = false;
        }
        //备份第一个文件动画事件
        void firstfilebackupprocesstimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Moves the bar 5 units per 200 ms tick while the value stays under one file's share
            // of the bar width, which InitTaskFinished set as the maximum. With a 344 px bar and 4
            // files the share is 86, so the value climbs 5, 10 … 85 and the timer stops.
            if (this.InvokeRequired)
            {
                this.Invoke(new VoidReturnHandler(delegate()
                {
                    firstfilebackupprocesstimer_Elapsed(sender, e);
                }));
            }
            else
            {
                int singleFileWidth = ((GControl)proBarBack).Width / totalFileCount;//单个长度
                if (proBarBack.Value + 5 < singleFileWidth)
                {
                    proBarBack.Value = proBarBack.Value + 5;
                }
                else
                {
                    Singlefilebackupprocesstimer.Enabled = false;
                    Singlefilebackupprocesstimer.Stop();
                }
            }
        }

        /// <summary>
        /// Cycles the status text on each tick by pointCount modulo 3: 1 gives one dot, 2 two dots,
        /// 3 three dots. Any exception, such as Invoke on a disposed control, is ignored.
        /// </summary>
        void FinishingRefreshUitimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new VoidReturnHandler(delegate()
                    {
                        FinishingRefreshUitimer_Elapsed(sender, e);
                    }));
                }
                else
                {
                    pointCount++;
                    switch (pointCount % 3)
                    {
                        case 0: lbbackupprocess.Text = ML.GetText("INFO_finishingtext", "Finishing task ..."); break;
                        case 1: lbbackupprocess.Text = ML.GetText("INFO_finishingtext1", "Finishing task ."); break;
                        case 2: lbbackupprocess.Text = ML.GetText("INFO_finishingtext2", "Finishing task .."); break;
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /* 初始化界面 */
        /// <summary>
        /// 根据当前设备信息初始化控件
        /// </summary>
        private void InitUI()
        {
            // Resets every per-run flag, counter and control before a new backup; called each time
            // the page becomes visible and before the loader starts.
            iTunbackMainForm.backupstatus = BackupStatus.bsBackingup;
            if (appleDeviceManager.DefaultDevice != null)
            {
                ImgDevice.SkinName = PrjConst.GetDeviceLargeSkinName(appleDeviceManager.DefaultDevice.Info.TypeName);
                lbDeviceName.Text = appleDeviceManager.DefaultDevice.Title.optimizeStr("...", 25, 8);
            }
            lbbackupprocess.Text = ML.GetText("INFO_InitText", "Starting task ...");
            imgiTunes.Visible = true;
            lbiTunes.Visible = true;
            ImgGo.Visible = false;
            btnfacebook.Visible = false;
            btntwitter.Visible = false;
            lbImportant.Visible = false;
            lbinfo.Visible = false;
            lbdetail.Visible = false;       
            moveItemRight.Text = "";
            moveItemUp.Text = "";
            btnCancel.Opacity = 1;
            btnCancel.Visible = true;
            btnBack.Visible = false;
            btnCancel.Enabled = true;
            proBarBack.Value = 0;
            registerCancelbackup = false;
            finished = false;
            wizdBackup.NeedAnimation = true;
            wizdBackingupPage.Opacity = 1;
            NeedrefreshUI = true;
            InitTaskFinish = false;
            initTaskCount = 0;
            pendingDownloadCount = 0;
            copyedFileCont = 0;
            AnimationIndex = 0;
            DownloadedFileBegin = false;
            // Clearing the event here keeps a signal left from the previous run from letting the
            // new loader skip its first wait.
            DownloadedEvent.Reset();
            isCancel = false;
            lbpercent.Text = "0%";
            currentBackIndex = 0;
            // For unregistered users, the allowance at the start of the run is kept for
            // BackupCompletedForm; registered users keep the previous value.
            if (!registerMgr.Registered)
            {
                UnregCanBackupfileCunt = registerMgr.TimesLeft;
            }
            wizdBackup.PageIndex = 0;
            nBackupIndex = 1;
        }
        //文件总数
        private int GetFileTotalCount(List<DeviceFileItem> FileList)
        {
            // Counts the files shown to the user: every non-playlist item, plus playlist items
            // whose connected item is not checked. Five items with two playlist entries, one of
            // them with a checked connected item, give 4.
            int filecount = 0;
            foreach (DeviceFileItem item in FileList)
            {
                if (item.Owner.Type != DeviceFileAlbumItemType.dfaitPlaylist)
                {
                   filecount++;
                }
                else
                {
                    MediaPlayListItem mitem=item as MediaPlayListItem;
                    if (!mitem.ConnectItem.Checked)
                    {
                        filecount++;
                    }
                }
            }
            return filecount;
        }
        private CommonTaskDownLoadFiles commonTaskDownLoadFiles;
        /// <summary>
        /// Runs on the loader thread. It queues one task and one list row per checked item,
        /// starting from initTaskCount (0 after InitUI). When 12 entries are pending it either
        /// starts the downloader and blocks, or signals DownloadedEvent and waits, so rows are
        /// added in batches ahead of the downloads.
        /// </summary>
        public void InitBackupFile()
        {
            commonTaskDownLoadFiles.Items.Clear();
            backupfailList.Clear();
            TaskLists.Clear();
            TaskFileArgs.Clear();
            // appledevice must have been set through CurrAppleDevice before the page is shown.
            List<DeviceFileItem> fileLst = appledevice.CheckItems;
            // totalTaskCount sizes the queue; totalFileCount is the count shown in the status text
            // and used for the progress bar.
            totalTaskCount = fileLst.Count;
            totalFileCount = GetFileTotalCount(fileLst);
            for (int i = initTaskCount; i < totalTaskCount; i++)
            {
                DeviceFileItem fileItem = fileLst[i];

                CommonTask commonTask = CommonTask.GetCommonTask(transfer.ITunes, appledevice, fileItem);
                commonTaskDownLoadFiles.Items.Add(commonTask);
                addTaskToList(new BackUpListItem(fileItem.Info.Title));
                Interlocked.Increment(ref initTaskCount);
                Interlocked.Increment(ref pendingDownloadCount);

                // Reached after the last item is queued; InitTaskFinish is set first so download
                // callbacks stop trying to wake the loader.
                if (totalTaskCount - initTaskCount <= 0)
                {
                    InitTaskFinish = true;
                    //在最后加一个不可见的项，保证最后一个可见项能够滚动到和第一个可见项的位置一致
                  
                    BackUpListItem itemdummy = new BackUpListItem();
                    itemdummy.Visible = false;
                    itemdummy.Height = lstBox.Height;
                    itemdummy.Text = string.Empty;
                    addTaskToList(itemdummy);
                 
                    // Lists shorter than 12 items never reach the pause below, so the downloader
                    // is started here.
                    if (!DownloadedFileBegin)
                    {
                        InitTaskFinished();
                        backingup = true;
                        starttime = DateTime.Now;
                        commonTaskDownLoadFiles.IsThread = true;
                        commonTaskDownLoadFiles.Start();
                    }
                    // Releases a download callback that may be waiting on the handshake; the
                    // loader then ends.
                    DownloadedEvent.Set();
                }
                else
                {
                    // The first time 12 entries are pending, the loader starts the downloader and
                    // blocks until a download callback sets DownloadedEvent.
                    if (pendingDownloadCount >= 12)//文件下载12个，暂停下载文件添加到项目列表
                    {
                        if (!DownloadedFileBegin)
                        {
                            InitTaskFinished();
                            backingup = true;
                            starttime = DateTime.Now;
                            commonTaskDownLoadFiles.IsThread = true;
                            commonTaskDownLoadFiles.Start();

                            DownloadedEvent.WaitOne();
                            DownloadedEvent.Reset();
                        }
                        else
                        {
                            // Once downloads have begun, the loader sets the event to release a
                            // waiting callback, yields for 3 ms, then waits and resets the event.
                            DownloadedEvent.Set();
                            Thread.Sleep(3);//防止通知已经下载完成的文件事件的线程忙
                            DownloadedEvent.WaitOne();
                            DownloadedEvent.Reset();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Uses the blocking Invoke so each row is in lstBox before the loader queues the next
        /// task, keeping rows in the same order as the tasks.
        /// </summary>
        private void addTaskToList(BackUpListItem item)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new VoidReturnHandler(delegate()
                {
                    addTaskToList(item);
                }));
            }
            else
            {
                lstBox.Items.Add(item);
            }
        }

        /// <summary>
        /// On the UI thread: animates row 0 into the title slot and starts the timed progress. The
        /// bar maximum becomes its pixel width until the first file ends, and the first estimate is
        /// one second per file, so 20 files show 20 seconds.
        /// </summary>
        private void InitTaskFinished()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new VoidReturnHandler(delegate()
                {
                    InitTaskFinished();
                }));
            }
            else
            {
                BackNext();

                proBarBack.Maximum = ((GControl)proBarBack).Width;
                firstfileDownloaded = false;
                Singlefilebackupprocesstimer.Enabled = true;
                Singlefilebackupprocesstimer.Start();
                lbbackupprocess.Text = string.Format(ML.GetText("INFO_Format", "Coping {0} of {1}. Estimated time remaining "), nBackupIndex, totalFileCount) + CommonFunUtils.GetDisplayTimeString(totalFileCount);
                this.Update();
            }
        }
        /// <summary>
        /// 所有任务备份完成，处理弹出模态Dialog时调用的备份函数,保持刷新UI退出后清空模态dialog没有设备没有备份文件的情况
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void HasiTunesModalDialogDownLoadSingleFileFinished(DownLoadFilesBase sender, DownLoadFileArgs e)
        {
            // Used while an iTunes modal dialog is open: nothing is added to iTunes here. A
            // successful end lowers the pending count and, while the list is still being queued
            // and 6 or fewer entries remain, wakes the loader and waits on the handshake.
            if (e.State == DownLoadState.dlsEnd && e.Success)
            {
                
                    ICommonTask commontask = sender.Items[e.Index] as ICommonTask;   
                    CommonTask currcommontask = commontask as CommonTask;
                    Interlocked.Decrement(ref pendingDownloadCount);
                    if (pendingDownloadCount <= 6 && !InitTaskFinish)
                    {
                        DownloadedEvent.Set();
                        DownloadedEvent.WaitOne();
                        DownloadedEvent.Reset();
                    }
                
            }
            // Any callback, successful or not, marks downloads as begun.
            DownloadedFileBegin = true;
        }
        /// <summary>
        /// Normal per-file handling. On begin it marks the app as backing up, may wake the loader,
        /// records the file for percent polling and resets the percent. On end it adds the file to
        /// iTunes only while the device is still current, and lowers the pending count either way.
        /// </summary>
        private void DownLoadSingleFileFinished(DownLoadFilesBase sender, DownLoadFileArgs e)
        {
            if (e.State == DownLoadState.dlsBegin)
            {
                iTunbackMainForm.IsBacking = true;
                // Waking the loader at 6 pending leaves room to queue more rows before the
                // 12-entry pause is reached again.
                if (pendingDownloadCount <= 6 && !InitTaskFinish)
                {
                    DownloadedEvent.Set();
                    Thread.Sleep(3);//防止通知已经下载完成的文件事件的线程忙
                    DownloadedEvent.WaitOne();//等待已经下载玩的文件的事件，如果发现该事件时忙，则通知文件添加线程
                    DownloadedEvent.Reset();
                }

                CommonTask commontask = sender.Items[e.Index] as CommonTask;
                currDownloadedItem = commontask.FileItem;
                currTaskDownloadedPercent = 0;
                InitPercentText();
            }
            else if (e.State == DownLoadState.dlsEnd)
            {
                if (appledevice.isCurrOperateDevice)
                {
                    AddFileToiTunes(sender, e);
                }
                Interlocked.Decrement(ref pendingDownloadCount);
                iTunbackMainForm.IsBacking = false;
            }
            DownloadedFileBegin = true;
        }

        /// <summary>
        /// Changes the iTunes image skin on the UI thread and repaints at once.
        /// </summary>
        private void UpdateiTunesSkin(string skinName)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new iTunBack.Common.UtilityTools.Action(delegate()
                {
                    this.imgiTunes.SkinName = skinName;
                    this.Update();
                }));
            }
            else
            {
                this.imgiTunes.SkinName = skinName;
                this.Update();
            }
        }

        /// <summary>
        /// 处理已经完成的文件下载的任务并添加到iTunes中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddFileToiTunes(DownLoadFilesBase sender, DownLoadFileArgs e)
        {
            // Runs on a download callback thread or on the replay pool thread, and returns quietly
            // if the task is not a CommonTask. A failed download is neither counted nor added to
            // backupfailList, but it still advances AnimationIndex and refreshes the screen.
            ICommonTask commontask = sender.Items[e.Index] as ICommonTask;
            CommonTask currcommontask = commontask as CommonTask;
            if (commontask == null || currcommontask == null)
                return;//此处发生异常
            if (e.Success)
            {
                try
                {
                    if (!commontask.AddToiTunes())//备份失败项的统计
                    {
                        DebugLog.WriteString("iTunBack UI BackupPate AddFileToiTunes:文件：" + currcommontask.FileItem.Title.ToString() + "备份不成功");
                        backupfailList.Add(commontask);
                    }
                    else
                    {                        
                        // Playlist entries are added to iTunes but not counted, so copyedFileCont
                        // stays within totalFileCount.
                        if (currcommontask.FileItem.Owner.Type != DeviceFileAlbumItemType.dfaitPlaylist)//此处播放列表只做自动动画播放不计数和容量统计
                        {
                            if (copyedFileCont < totalFileCount)
                            {
                                copyedFileCont++;
                            }
                        }
                        //切换测试工具的日期时，需要上注册表中取出注册信息并保存一次到注册表中
                        if (!registerMgr.Registered)
                        {
                            registerMgr.Save();
                            // Once the unregistered allowance reaches zero the remaining downloads
                            // are cancelled, so the run ends early and the finish page lists what
                            // was not copied.
                            if (registerMgr.TimesLeft <= 0)
                                CancelBackupFile();
                        }
                    }
                }
                catch (Exception ex)
                {
                    DebugLog.WriteException(ex);
                }
            }
            //当为CD备份,winmobile等时无进度显示区，只需播放动画
            if (currcommontask.FileItem.Owner.Type != DeviceFileAlbumItemType.dfaitPlaylist)
            {
                // AnimationIndex counts the same files as totalFileCount, so it can drive the
                // progress bar directly.
                AnimationIndex++;
            }
            firstfileDownloaded = true;
            DownLoadSingleFileFinishedRefresh(sender, e);
        }

       /// <summary>
       /// 初始化备份百分比从0开始
       /// </summary>
        private void InitPercentText()
        {
            // Shows 0% and starts the 300 ms size polling for the file that just began.
            if (this.InvokeRequired)
            {
                this.Invoke(new VoidReturnHandler(delegate()
                {
                    InitPercentText();
                }));
            }
            else
            {
                this.lbpercent.Text = "0%";
                this.MonitorFileSize.Enabled = true;
                this.MonitorFileSize.Start();
                this.Update();
            }
        }
        /// <summary>
        /// Registered path. While an iTunes modal dialog exists, successful ends are queued with
        /// their downloader for later instead of being added, and the percent stays at 95%; begin
        /// events and failed ends are not handled in that branch. Without a dialog, files queued
        /// earlier are replayed first and this callback blocks on autoResetEvent until the replay
        /// ends.
        /// </summary>
        private void RegDownLoadSingleFileFinished(DownLoadFilesBase sender, DownLoadFileArgs e)
        {
            if (iTunbackMainForm.IsExistsiTunesModalDialog())//如果存在模态窗体只备份到文件用
            {
                if (e.State == DownLoadState.dlsEnd && e.Success)
                {
                    this.TaskFileArgs.Add(e);
                    this.TaskLists.Add(sender);
                    HasiTunesModalDialogDownLoadSingleFileFinished(sender, e);
                    // Invoke is used on the label because this runs on a download callback thread.
                    this.lbpercent.Invoke(new VoidReturnHandler(() =>
                    {
                        this.lbpercent.Text = "95%";
                        this.Update();
                    }));               
                }
            }
            else
            {
                if (this.TaskLists.Count > 0)//保证退出备份模态调用后只启动一次DownLoadByItemInfo方法
                {//备份
                    BackupDownLoadedTask();
                    autoResetEvent.WaitOne();
                }        
                DownLoadSingleFileFinished(sender, e);
            }
        }       

        /// <summary>
        /// Replays queued files into iTunes on a pool thread. Cancel or a device change stops the
        /// loop, but the queues are still cleared. Both autoResetEvent and monitoriTunesDialogClose
        /// are signalled so that waiters in either handler resume; with nothing queued,
        /// monitoriTunesDialogClose is signalled at once.
        /// </summary>
        private void BackupDownLoadedTask()
        {
            if (this.TaskLists.Count > 0)
            {
              
                // The replay runs through an asynchronous delegate call on a pool thread; it reads
                // TaskLists.Count on each pass and indexes both lists with the same i.
                VoidReturnHandler func = new VoidReturnHandler(delegate()
                {
                    for (int i = 0; i < this.TaskLists.Count; i++)
                    {
                        if (this.isCancel||!this.appledevice.isCurrOperateDevice) //在回滚BackupDownLoadedTask方法过程中
                        { //if判断语句涉及线程间访问设备的CurrOperateDevice字段，可能会因设备拔出不能该为false，但回滚while循环仍执行，将设备名输入备份失败记录中，
                            DebugLog.WriteString("iTunBack UI BackupPage RegDownLoadSingleFileFinished:用户已经取消备份，退出循环");
                            break;
                        }                 
                            // Each replayed file shows 95% before it is added, since its bytes are
                            // already on disk.
                            this.lbpercent.Invoke(new VoidReturnHandler(() =>
                            {
                                this.lbpercent.Text = "95%";     
                                this.Update();
                            }));
                        
                            this.AddFileToiTunes(this.TaskLists[i], this.TaskFileArgs[i]);
                        
                    }
                    this.TaskLists.Clear();
                    this.TaskFileArgs.Clear();
                    this.autoResetEvent.Set();
                    monitoriTunesDialogClose.Set();
                    
                });
                func.BeginInvoke(null, null);
            }
            else
            {
                monitoriTunesDialogClose.Set();
            }
        }

        /// <summary>
        /// 动态增加单线程的项目，同时客户端增加动态显示进度的效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DownLoadFile(DownLoadFilesBase sender, DownLoadFileArgs e)
        {
            // Entry point for every begin and end callback from the downloader. An unplugged
            // device posts a cancel to the UI thread, yet this event is still handled below. The
            // registration state chooses the path.
            if (!appledevice.isCurrOperateDevice) //判断是否备份过程中已经拔出了设备
            {
                DebugLog.WriteString("iTunBack UI BackupPage DownLoadFile:当前备份的设备已经弹出");
                CancelBackupFile();//改变备份文件的状态
            }
            if (!registerMgr.Registered)
            {
                DownLoadSingleFileFinished(sender, e);
            }
            else
            {
                RegDownLoadSingleFileFinished(sender, e);
            }
        }

        /// <summary>
        /// 恢复备份
        /// </summary>
        private void ResumeBackupFile()
        {
            // Resume, suspend and cancel are posted with BeginInvoke, so a calling worker thread
            // continues before the UI thread runs them.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DownLoadFileCancelEvent(ResumeBackupFile), null);
            }
            else
            {
                commonTaskDownLoadFiles.Resume();
            }
        }

        /// <summary>
        /// 暂停备份
        /// </summary>
        private void SuspendBackupFile()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DownLoadFileCancelEvent(SuspendBackupFile), null);
            }
            else
            {
                commonTaskDownLoadFiles.Suspend();
            }
        }

        /// <summary>
        /// 取消备份
        /// </summary>
        private void CancelBackupFile()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new DownLoadFileCancelEvent(CancelBackupFile), null);
            }
            else
            {
                // isCancel is set before Cancel so that the replay loop and the finish code see
                // it.
                this.isCancel = true;
                commonTaskDownLoadFiles.Cancel();
            }
        }

        /// <summary>
        ///  单项下载完成后处理改变客户端显示；
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">DownLoadSingleFileFinishedRefresh事件的参数类型</param>
        private void DownLoadSingleFileFinishedRefresh(DownLoadFilesBase sender, DownLoadFileArgs e)
        {
            // Runs on the UI thread for end events only, and not at all after a confirmed cancel.
            // The first finished file switches the bar from pixels to files. With 10 files and the
            // third one done, the bar shows 3 of 10, the text reads "Coping 4 of 10" with 7 files
            // left in the estimate, and row 3 rises into the title slot.
            if (this.InvokeRequired)
            {
                this.Invoke(new VoidReturnHandler(delegate()
                {
                    DownLoadSingleFileFinishedRefresh(sender, e);
                }));
            }
            else
            {
                try
                {
                    //当为指定项下载时刷新模态窗体
                    if (e.State == DownLoadState.dlsEnd)
                    {
                        //如果需要，则刷新界面，反之不刷新
                        if (NeedrefreshUI)
                        {                            
                            // Switching the maximum to totalFileCount ends the timed progress that
                            // InitTaskFinished started.
                            if (firstfileDownloaded)
                            {
                                proBarBack.Maximum = totalFileCount;
                                Singlefilebackupprocesstimer.Enabled = false;//结束初始动画进程计时
                                Singlefilebackupprocesstimer.Stop();
                            }
                            //防止proBarBack.Value大于proBarBack.Maximum
                            if (AnimationIndex >= totalFileCount)
                            {
                                proBarBack.Value = totalFileCount;
                                
                            }
                            else
                            {
                                proBarBack.Value = AnimationIndex;
                            }
                            long totalSize = GetBackupTotalSize(sender);  //获取本次文件备份总大小
                            long downloadsize = GetDownloadedFileSize(sender, e); //获取已下载的文件总大小
                            double usedTime = GetUsedTime();  //计算已用时间
                            // nBackupIndex names the file now being copied, so it stops at
                            // totalFileCount; after that the text shows total of total with zero
                            // time left.
                            if (nBackupIndex < totalFileCount)
                            {
                                nBackupIndex++;  //正确显示文件数
                                lbbackupprocess.Text = string.Format(ML.GetText("INFO_Format", "Coping {0} of {1}. Estimated time remaining "), nBackupIndex, totalFileCount) + GetEstimatedTime(totalSize, downloadsize, usedTime, e.Count - e.Index - 1);
                            }
                            else
                            {
                                //防止文件下载完后失去真实数估计剩余时间字符串残留
                                lbbackupprocess.Text = string.Format(ML.GetText("INFO_Format", "Coping {0} of {1}. Estimated time remaining "), totalFileCount,totalFileCount) + CommonFunUtils.GetDisplayTimeString(0);
                            }
                            // Percent polling stops because this file is complete, and the next
                            // begin callback restarts it.
                            MonitorFileSize.Enabled = false;
                            MonitorFileSize.Stop();
                            lbpercent.Text = "100%";
                            this.Update();
                            CommonTask commontask = sender.Items[e.Index] as CommonTask;                           
                            if (commontask.FileItem.Owner.Type != DeviceFileAlbumItemType.dfaitPlaylist)//铃声播放列表不增加动画效果
                            {
                                // Row AnimationIndex is the next file to copy, since row 0 was
                                // lifted when the run started; the index check protects the last
                                // file, after the list has been cleared or fully used.
                                if (AnimationIndex < lstBox.Items.Count)//防止列表发生exception
                                {
                                    PerformStepA(lstBox.Items[AnimationIndex]);    //添加一项后，开始控制动画启动
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                   DebugLog.WriteString("iTunBack UI BackupPage DownLoadSingleFileFinishedRefresh:异常了");
                   DebugLog.WriteException(ex);
                }
            }

        }

        /// <summary>
        /// 增加预计时间的估算(秒)
        /// </summary>
        /// <param name="totalSize">所有文件大小(字节)</param>
        /// <param name="downloadsize">已下载的文件大小(字节)</param>
        /// <param name="usedTime">已用时间(秒)</param>
        /// <returns>转换好的时间刷(XXday XXhr)</returns>
        private string GetEstimatedTime(long totalSize, long downloadsize, double usedTime, int LeftFileCount)
        {
            //剩余文件数+(总文件大小-已下载的文件大小)*(已用时间/已下载完成的文件)  剩余任务数
            //剩余文件数+(和剩余文件大小/单位时间内所下文件大小)   剩余任务数
            double leftSecond = 0;
            // Remaining seconds are the remaining bytes divided by the bytes per second so far,
            // plus one second per remaining file. 100 MB in total with 25 MB done in 50 s gives
            // 0.5 MB/s, so 150 s, and with 3 files left 153 s. With nothing downloaded only the
            // file count is used.
            if (downloadsize <= 0)
            {
                leftSecond = (double)LeftFileCount;//修正dev 542剩余1个文件时估计时间显示于描述不符问题
            }
            else
            {
                leftSecond = (totalSize - (double)downloadsize) / (downloadsize / usedTime) + (double)LeftFileCount;
            }
            return CommonFunUtils.GetDisplayTimeString(leftSecond);
        }
        /// <summary>
        /// 获取增加预计时间的用时(秒)
        /// </summary>
        /// <returns>返回用时(秒)</returns>
        private double GetUsedTime()
        {
            // Measured from starttime, which is set when the downloader starts.
            return (DateTime.Now - starttime).TotalSeconds;
        }
        /// <summary>
        /// 获取需要备份的文件总大小
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        private long GetBackupTotalSize(DownLoadFilesBase sender)
        {
            // Sums the sizes of all checked items except playlists; sender is not used.
            long totalSize = 0;
            List<DeviceFileItem> fileLst = appledevice.CheckItems;
            foreach (DeviceFileItem item in fileLst)
            {
                if (item.Type != DeviceFileItemType.dfitPlaylist)
                {
                    totalSize += item.Size;
                }
            }
            return totalSize;
        }
        /// <summary>
        /// 获取已经下载的文件总大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private long GetDownloadedFileSize(DownLoadFilesBase sender, DownLoadFileArgs e)
        {
            // Sums the sizes of tasks 0 through e.Index, playlist tasks included, as the bytes
            // done so far.
            long downloadsize = 0;
            CommonTask ct = null;
            for (int i = 0; i <= e.Index; i++)
            {
                ct = sender.Items[i] as CommonTask;
                downloadsize += ct.FileItem.Size;
            }
            return downloadsize;
        }

        /// <summary>
        /// 下载文件完成事件(全部完成，未弹出iTunes模态窗体时刷新完成界面)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DownLoadFiles(DownLoadFilesBase sender, DownLoadFilesArgs e)
        {
            // Runs on the downloader thread when the batch ends. With an iTunes modal dialog open
            // it blocks until the dialog closes, then replays queued files and blocks until that
            // replay ends. If the main form is closing and a close handler is set, that handler
            // runs instead of the finish UI.
            if (iTunbackMainForm.IsExistsiTunesModalDialog())
            {
                DebugLog.WriteString("iTunBack UI BackupPate DownLoadFiles:有模态窗体，开启监控模态窗体关闭的Timer");
                // A signal left by an earlier replay or backup must not end the wait below early.
                this.monitoriTunesDialogClose.Reset();
                tMonitoriTunesDialog.Enabled = true;
                tMonitoriTunesDialog.Start();
                this.monitoriTunesDialogClose.WaitOne();
                DebugLog.WriteString("iTunBack UI BackupPate DownLoadFiles:等待模态窗体关闭的信号");
                // The event is reset between the two waits so the second wait blocks until
                // BackupDownLoadedTask sets it, at once when nothing was queued.
                this.monitoriTunesDialogClose.Reset();
                BackupDownLoadedTask();
                this.monitoriTunesDialogClose.WaitOne();
            }
            if (iTunbackMainForm.IsClosing)
            {
                if (closeMainForm != null)
                {
                    closeMainForm();
                    return;
                }

            }
            // Stored for lbdetail_Click, which reopens the completed form later from these same
            // arguments.
            downloadFilesArgs = e;
            downLoadFilesBase = sender;
            AllFileBackupFinishRefreshUI();
        }

        /// <summary>
        /// Empty hook that derived classes can override to react after each list animation run.
        /// </summary>
        protected virtual void OnSingleBackupAFinished()
        {
            
        }

        private DownLoadFilesArgs downloadFilesArgs;
        private DownLoadFilesBase downLoadFilesBase;
        /// <summary>
        /// 全部任务备份完成后处理刷新客户端动作；
        /// </summary>
        private void AllFileBackupFinishRefreshUI()
        {
            // On the UI thread: stops the finishing and percent timers and clears the list. If a
            // registration interrupted the run, only the thank-you polling starts. Otherwise the
            // bar is forced full, the taskbar flashes and BackupCompletedForm is shown modally;
            // then either the finish page and BackupFilesEvent follow, or the eject event when the
            // device is gone.
            if (this.InvokeRequired)
            {
                this.Invoke(new VoidReturnHandler(AllFileBackupFinishRefreshUI));
            }
            else
            {
                DebugLog.WriteString("iTunBack UI BackupPage AllFileBackupFinishRefreshUI: 所有任务备份完成，更新界面");
                FinishingRefreshUitimer.Enabled = false;
                FinishingRefreshUitimer.Stop();
                MonitorFileSize.Enabled = false;
                MonitorFileSize.Stop();
                backingup = false;//置当前是否有任务在备份为假
                ClearListBoxItems();//清空备份项表
                if (registerCancelbackup)
                {
                    this.timer.Enabled = true;
                    this.timer.Start();                    
                    // The count shown in the thank-you dialog is the number copied before
                    // registration cancelled the run.
                    this.backupsucCount = copyedFileCont;
                }
                else
                {
                    //如果最后一个文件备份最快时，Foread的专辑名加载慢，就会导致界面进度条和剩余备份文件数不会100%，所以要强制设置100%
                    proBarBack.Value = proBarBack.Maximum;
                    lbbackupprocess.Text = string.Format(ML.GetText("INFO_Format", "Coping {0} of {1}. Estimated time remaining "), totalFileCount, totalFileCount) + CommonFunUtils.GetDisplayTimeString(0);
                    this.Update();                    
                    (this.TopContainer as iTunbackMainForm).DoFlashTaskBar();
                    //用户拔出设备而不是主动取消备份，要更改isCancel=true，以防BackupCompletedForm底层在更新设备ID判断设备是否还在，取用户ID时异常发生crash
                    if (!appledevice.isCurrOperateDevice && !isCancel)
                    {
                        isCancel = true;
                    }
                    //下载完成，点刷新最后完成界面
                    List<object> failedItems = GetAllFailedFileList(downloadFilesArgs);
                    // The form gets the allowance at the start, the totals and isCancel, which is
                    // already true here if the device was unplugged.
                    BackupCompletedForm form = new BackupCompletedForm(appleDeviceManager, downloadFilesArgs.BackupList, failedItems, UnregCanBackupfileCunt, totalFileCount, copyedFileCont, isCancel);                    
                    try
                    {
                        //当主窗体最小化到托盘，点击弹出提示框的“立即备份",备份完成“成功的文件”提示框显示在屏幕中央，直接点击托盘从备份界面按钮进入到备份完成的界面
                        if ((this.TopContainer as iTunbackMainForm).WindowState == FormWindowState.Minimized)
                        {
                            form.StartPosition = FormStartPosition.CenterScreen;
                        }
                        else
                        {
                            form.StartPosition = FormStartPosition.CenterParent;
                        }

                        form.ShowDialog(this);//备份完成对话框显示
                    }
                    finally
                    {
                        if (form != null) form.Dispose();
                    }

                    // The device is checked again after the dialog because it may have been
                    // unplugged while the form was open.
                    if (appledevice.isCurrOperateDevice)
                    {
                        BackupCompletedRefreshUI(downloadFilesArgs);
                        //修改DeviceItem集合中的状态、显示状态                       
                        if (backupfinishedEvent != null)
                        {
                            backupfinishedEvent(appledevice);
                        }
                        
                    }
                    else
                    {
                        //添加拔除设备的状态    和初始设备无变化                                            
                        if (this.backingupEjectdevicerefreshUIevent != null)
                        {
                            this.backingupEjectdevicerefreshUIevent();
                        }
                    }
                }
                
            } 
        }
         
        /// <summary>
        /// Returns a new list each call, earlier failures from the downloader's arguments first and
        /// then this run's iTunes failures, so callers can count it freely.
        /// </summary>
        private List<object> GetAllFailedFileList(DownLoadFilesArgs e)
        { 
            List<object> failedItems = new List<object>();//创建全部失败的文件项的集合
            //用户点击过刷新，则上次备份的结果集中文件只有不符合文件格式并上次有备份文件，需要将结果集中的记录数加入到全部失败备份的文件项，没有的话也不影响failedItems集合
            failedItems.AddRange(e.BackupFailedList);
            failedItems.AddRange(this.backupfailList);//再将本次不符合条件或404的项添加到全部失败备份的文件项中
            return failedItems;
        }
        /// <summary>
        /// Switches to the finish page and puts Back on top of Cancel at zero opacity, ready for
        /// the cross-fade that StartA plays last. Registered users get share buttons unless
        /// something failed; unregistered users see either a warning naming the items still not in
        /// iTunes, with get-more and register links, or the share buttons when none remain.
        /// </summary>
        private void BackupCompletedRefreshUI(DownLoadFilesArgs e)
        {         
            wizdBackup.ActivePage = wizdBackupFinishPage;           
            btnBack.Visible = true;
            btnCancel.Visible = true;
            btnCancel.Opacity = 1;
            btnBack.Opacity = 0;
            btnBack.Visible = true;
            btnBack.Opacity = 0;
            btnBack.Location = btnCancel.Location;//使btnBack回到btnCancel的位置   
            bool isRegisted = false;//不可用全局变量，点击刷新按钮时就不可以控制控件的显示状态和布局
            int totolsucCount = e.BackupList.Count - GetAllFailedFileList(e).Count;//计算成功备份的总数
            // The finish text uses copyedFileCont, which leaves out playlist items and failed
            // files.
            lbFinished.Text = string.Format(ML.GetText("INFO_backupfinishtext", "Finished!{0} items have been copied to iTunes. "), this.copyedFileCont);
            //已注册用户显示备份结果页                     
            if (registerMgr.Registered)
            {
                lbImportant.Visible = false;
                lbinfo.Visible = false;
                isRegisted = true;
                SetLocation(e, isRegisted);
            }
            else
            {
                //未注册用户显示备份结果页  
                string result = string.Empty;
                lbdetail.Visible = true;
                int ncount = 0;
                UnRegCalNeedBackupFiles(ref result, ref ncount);
                if (ncount > 0)
                {
                    lbImportant.Visible = true;
                    lbinfo.Visible = true;
                    UnregBackFinishedDisplayUI(false);
                    if (result != string.Empty)
                    {
                        // Drops the trailing comma added by CalNeedbackupFiles: "3 Music,2
                        // Movies," becomes "3 Music,2 Movies".
                        result = result.Substring(0, result.Length - 1);
                        lbinfo.Text = string.Format(ML.GetText("INFO_unRegtext", "                     {0} items( {1}) on your iPhone are not copied. iTunes may ERASE those items on your iPhone after next sync. Copy more songs for free or register now."), ncount, result);
                        if (lbinfo.Text != "")
                        {
                            string temp = lbinfo.Text;
                            lbinfo.Links.Clear();
                            // Link data 0 makes lklb_LinkClicked open GetMoreFileForm, link data 1 the
                            // register form. Each link covers the first place where its localized
                            // phrase appears.
                            lbinfo.Links.Add(temp.IndexOf(ML.GetText("INFO_StrGetMorefile", PrjConst.StrGetMorefile)), ML.GetText("INFO_StrGetMorefile", PrjConst.StrGetMorefile).Length, 0);
                            lbinfo.Links.Add(temp.IndexOf(ML.GetText("INFO_Strregister", "register")), ML.GetText("INFO_Strregister", "register").Length, 1);//设置register超链接
                            lbinfo.TabStop = false;
                        }
                    }
                }
                else
                {
                    lbImportant.Visible = false;
                    lbinfo.Visible = false;
                    UnregBackFinishedDisplayUI(true);
                }                             
            }                                       
            StartA();
        }
        /// <summary>
        /// UnRegister备份见完成时，文件全部备份成功或部分成功后显示UI
        /// </summary>
        /// <param name="isVisible"></param>
        private void UnregBackFinishedDisplayUI(bool isVisible)
        {
            // The share image and both share buttons are always shown or hidden together.
            this.ImgGo.Visible = isVisible;
            this.btntwitter.Visible = isVisible;
            this.btnfacebook.Visible = isVisible;
        }
        private void SetLocation(DownLoadFilesArgs e, bool isRegisted)
        {
            // Called only from the registered branch, where isRegisted is true, so lbdetail ends
            // up hidden; the share controls appear only when the failure list is empty.
            this.lbdetail.TabStop = false;
            if (GetAllFailedFileList(e).Count > 0)//全部备份失败
            {
                UnregBackFinishedDisplayUI(false);
                
            }
            else
            {
                UnregBackFinishedDisplayUI(true);
                if (!isRegisted)//全部备份成功后有failed文件存再用户未注册显示lbdetail使之显示失败文件备份结果页
                {
                    this.lbdetail.Visible = true;
                }
                else
                {
                    //隐藏未注册且显示失败文件备份结果页
                    this.lbdetail.Visible = false;
                }
               }      
        }
        /// <summary>
        /// UnReigster情况下所有成功的文件，计算无成功备份的视频、影视、播放列表归类字符串，和已经备份的文件个数
        /// </summary>
        /// <param name="result"></param>
        /// <param name="ncount"></param>
        private void UnRegCalNeedBackupFiles(ref string result, ref int ncount)
        {
            // result is cleared here but ncount is not, so the count adds to whatever the caller
            // passes in (0 in BackupCompletedRefreshUI).
            result = "";
            CalNeedbackupFiles(appledevice.Medias.AlbumItems, ref result, ref ncount);
            CalNeedbackupFiles(appledevice.Books.AlbumItems, ref result, ref ncount);
            CalNeedbackupFiles(appledevice.Ringtones.AlbumItems, ref result, ref ncount);
        }

        private void CalNeedbackupFiles(List<DeviceFileAlbumItem> albums, ref string result, ref int ncount)
        {
            try
            {            
                // For each non-playlist album with items not in iTunes, appends "count title," and
                // adds the count: an album "A" with 3 such items adds "3 A," and 3. On an
                // exception the totals gathered so far are kept.
                foreach(DeviceFileAlbumItem item in albums)
                {
                    if (item.NotIniTunesItems.Count > 0 && item.Type != DeviceFileAlbumItemType.dfaitPlaylist)//按照专辑分类信息统计未备份成功的list
                    { //统计视频、影视的继续计数，不统计播放列表
                        result += item.NotIniTunesItems.Count.ToString() + " " + item.Title + ","; //统计备份成功的相机中的文件'1',2,4
                        ncount += item.NotIniTunesItems.Count;//统计备份成功的没备份成功的文件个数
                    }
                }
            }
            catch (System.Exception ex)
            {
                DebugLog.WriteString("iTunBack UI BackupPage CalNeedbackupFiles:异常了");
                DebugLog.WriteException(ex);
            }
        }
        #region 动态注册相关的、自动更新相关的事件
        /// <summary>
        /// A registration during a backup cancels it and sets registerCancelbackup, so the end of
        /// the run shows the thank-you dialog instead of the completed form. Outside a backup it
        /// switches the finish page to the registered layout. Other registration types are ignored.
        /// </summary>
        private void registerMgr_RegisterChanged(object sender,RegisterEventArgs e)
        {
            switch (e.RegisterType)
            {
                case RegisterType.Registered:
                    if (backingup)
                    {
                        CancelBackupFile();
                        registerCancelbackup = true;
                    }
                    else
                    {
                        lbdetail.Visible = false;
                        ImgGo.Visible = true;
                        btnfacebook.Visible = true;
                        btntwitter.Visible = true;
                        lbImportant.Visible = false;
                        lbinfo.Visible = false;
                        
                    }
                    break;
                case RegisterType.TrialDue:
                    break;
                case RegisterType.None:
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Downloads are suspended and percent polling stopped while the confirmation is open; the
        /// prompt counts files still not copied, e.g. 20 total with 8 copied gives 12. Yes ends the
        /// run, and Resume is called before Cancel because the downloader was suspended above; any
        /// other answer resumes everything.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {           
            MonitorFileSize.Enabled = false;
            MonitorFileSize.Stop();
            btnCancel.Enabled = false;
            commonTaskDownLoadFiles.Suspend();
            DialogResult dr = DialogResult.OK;

            using (BackupCancelTipForm tipsform = new BackupCancelTipForm(string.Format(ML.GetText("INFO_Canceltext", "{0} items are not copied,are you sure give up these items?"), totalFileCount - copyedFileCont), ML.GetText("INFO_cancelFormtitle", "Are you sure to cancel"), appledevice))
            {
                dr = tipsform.ShowDialog(this);
            }
            if (dr == DialogResult.Yes)
            {
                FinishingRefreshUI();
                commonTaskDownLoadFiles.Resume();
                commonTaskDownLoadFiles.Cancel();
                isCancel = true;
            }
            else
            {
                commonTaskDownLoadFiles.Resume();
                btnCancel.Enabled = true;
                MonitorFileSize.Enabled = true;
                MonitorFileSize.Start();
            }


        }

        /// <summary>
        /// Delegate used to post FinishingRefreshUI to the UI thread.
        /// </summary>
        public delegate void FinishingRefreshUIEvent();

        /// <summary>
        /// Clearing NeedrefreshUI stops per-file redraws for files still ending after the cancel;
        /// the full bar and animated "Finishing task" text stay until AllFileBackupFinishRefreshUI
        /// stops the timer.
        /// </summary>
        private void FinishingRefreshUI()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new FinishingRefreshUIEvent(FinishingRefreshUI), null);
            }
            else
            {
                NeedrefreshUI = false;
                proBarBack.Value = proBarBack.Maximum;
                lbbackupprocess.Text = ML.GetText("INFO_finishingtext", "Finishing task ...");
                FinishingRefreshUitimer.Enabled = true;
                FinishingRefreshUitimer.Start();
                this.Update();
            }
        }
        
        // 添加点击失败的备份LABEL的点击事件
        private void lbdetail_Click(object sender, EventArgs e)
        {
            // Rebuilds the completed form from the arguments stored by DownLoadFiles, so it only
            // works after a batch has ended; the main form is masked while it is open.
            List<object> failedItems = GetAllFailedFileList(downloadFilesArgs);
            using (BackupCompletedForm form = new BackupCompletedForm(appleDeviceManager, downloadFilesArgs.BackupList, failedItems, UnregCanBackupfileCunt, totalFileCount, copyedFileCont, isCancel))
            {
                DebugLog.WriteString("iTunBack UI BackupPage lbdetail_Click: 弹出完成界面");
                (this.TopContainer as iTunbackMainForm).ShowMask();
                form.ShowDialog(this);
                (this.TopContainer as iTunbackMainForm).HideMask();
            }
        }
        /// <summary>
        /// Returns the wizard to the backing-up page without animation before asking the main form
        /// to rescan the device.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            wizdBackup.NeedAnimation = false;
            wizdBackup.ActivePage = wizdBackingupPage;
            if (btnBackClickEvent != null)
            {
                iTunbackMainForm.IsReScan = true;
                ConnectionEventArgs eventargs = new ConnectionEventArgs(appledevice, ConnectionState.Changed);
                btnBackClickEvent.Invoke(this, eventargs);
            }
        }
        

        /// <summary>
        /// 根据Control的Visible属性显示控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackupPage_VisibleChanged(object sender, EventArgs e)
        {
            //backupPage第一次打开时开始初始化备份数据，以让后续事件更新UI
            if (this.Visible)
            {
                // Every showing starts a fresh run: InitUI resets the state, and the timer starts
                // the loader 300 ms later on its own thread.
                this.InitUI();
                this.InitTaskTimer.Enabled = true;
                this.InitTaskTimer.Start();
            }
            else
            {
                wizdBackup.PageIndex = 0;
            }
        }

        private void lbGetMorefile_Click(object sender, EventArgs e)
        {
            // Opens the get-more-files form modally and disposes it when closed.
            using (GetMoreFileForm frm = new GetMoreFileForm(this.transfer))
            {
                frm.ShowDialog(this);
            }          
        }

        private void lbreg_Click(object sender, EventArgs e)
        {
            // Opens the register form modally and disposes it when closed.
            using (RegisterForm frm = new RegisterForm())
            {
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Link data 0 opens the get-more-files form and, if it returns Yes, the register form;
        /// link data 1 opens the register form directly; other values do nothing. The main form is
        /// masked while each dialog is open.
        /// </summary>
        private void lklb_LinkClicked(object sender, GLinkLabelLinkClickedEventArgs e)
        {             
                switch (Convert.ToInt32(e.Link.LinkData))
                {
                    case 0:
                        DialogResult res;
                        using (GetMoreFileForm frm = new GetMoreFileForm(this.transfer))
                        {
                            (this.TopContainer as iTunbackMainForm).ShowMask();
                            res = frm.ShowDialog(this);
                            (this.TopContainer as iTunbackMainForm).HideMask();
                        }
                        if (res == DialogResult.Yes)
                        {
                            using (RegisterForm regfrm = new RegisterForm())
                            {
                                (this.TopContainer as iTunbackMainForm).ShowMask();
                                regfrm.ShowDialog(this);
                                (this.TopContainer as iTunbackMainForm).HideMask();
                            }
                        }
                        break;
                    case 1:
                        using (RegisterForm regfrm = new RegisterForm())
                        {
                            (this.TopContainer as iTunbackMainForm).ShowMask();
                            regfrm.ShowDialog(this);
                            (this.TopContainer as iTunbackMainForm).HideMask();
                        }
                        break;
                }        
        }

        //遍历AppleDevice执行动画功能
        private void AddConvertList(AppleDevice deviceobj)
        {
            // Posts to the UI thread, adds a row for every checked item plus the invisible
            // trailing row, then lifts the current row with BackNext.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new VoidReturnHandler(delegate()
                {
                    AddConvertList(deviceobj);
                }));
            }
            else
            {
                int i = 0;
                BackUpListItem item;
                foreach (DeviceFileItem mitem in deviceobj.CheckItems)
                {                    
                        i++;
                        item = new BackUpListItem(mitem.Info.Title);
                        lstBox.Items.Add(item);
                }             
                //在最后加一个不可见的项，保证最后一个可见项能够滚动到和第一个可见项的位置一致
                BackUpListItem itemdummy = new BackUpListItem();
                itemdummy.Visible = false;
                itemdummy.Height = lstBox.Height;
                itemdummy.Text = string.Empty;
                lstBox.Items.Add(itemdummy);
                BackNext();    //执行动画
            }
        }
        //清空所有项
        private void ClearListBoxItems()
        {
            // Removes every row, the invisible trailing row included.
            lstBox.Items.Clear();
        }

        /// <summary>
        /// Animates the row at currentBackIndex and moves the index on; past the end it does
        /// nothing. InitUI resets the index to 0, so the first call lifts the first row.
        /// </summary>
        private void BackNext()
        {
            if (currentBackIndex < lstBox.Items.Count)
            {
                PerformStepA(lstBox.Items[currentBackIndex]);
                currentBackIndex++;
            }
        }

        /// <summary>
        /// The device to back up; it must be set before the page is shown, since InitBackupFile and
        /// the callbacks read it.
        /// </summary>
        public AppleDevice CurrAppleDevice
        {
            set
            {
                this.appledevice = value;
            }
            get
            {
                return this.appledevice;
            }
        }

        /// <summary>
        /// Exposes the private delegate fields as events; the page raises them through those
        /// fields.
        /// </summary>
        public event BackupFilesEvent OnBackupFinishedEvent
        {
            add
            {
                backupfinishedEvent += value;
            }
            remove
            {
                backupfinishedEvent -= value;
            }
        }

        /// <summary>
        /// Subscribers receive the device with ConnectionState.Changed and IsReScan already set.
        /// </summary>
        public event ConnectionHandler OnBtnBack_Click
        {
            add
            {
                btnBackClickEvent += value;
            }

            remove
            {
                btnBackClickEvent -= value;
            }
        }

        /// <summary>
        /// 设备在备份过程中备份完成或中途拔除设备时导致备份完成界面的刷新
        /// </summary>
        public event ChangeDeviceRefreshUIEvent BackingupEjectDevicerefreshUIEvent
        {
            add
            {
                this.backingupEjectdevicerefreshUIevent += value;
            }
            remove
            {
                this.backingupEjectdevicerefreshUIevent -= value;
            }
        }
        /// <summary>
        /// If a handler is attached and the main form is closing, DownLoadFiles calls it and skips
        /// the finish UI.
        /// </summary>
        public event iTunBack.Common.UtilityTools.Action OnCloseMainForm
        {
            add
            {
                this.closeMainForm += value;
            }
            remove
            {
                this.closeMainForm -= value;
            }
        }

        /// <summary>
        /// 点击公开FaceBook人物界面的分享按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnfacebook_Click(object sender, EventArgs e)
        {
            // Shows the share form modally behind the main form's mask; the completion handler may
            // grant grace days.
            using (FacebookShareForm facebookshareform = new FacebookShareForm())
            {
                facebookshareform.ShareCompleteRefreshUIEvent += new ShareCompleteEvent(facebookshareform_ShareCompleteRefreshUIEvent);
                (this.TopContainer as iTunbackMainForm).ShowMask();
                facebookshareform.ShowDialog(this);
                (this.TopContainer as iTunbackMainForm).HideMask(); 
            }
        }

        /// <summary>
        /// Only a successful share that has not been recorded before grants SaveGrace(500), and the
        /// registry marker then blocks further grants.
        /// </summary>
        private void facebookshareform_ShareCompleteRefreshUIEvent(ShareResult Result,string MsgOrUrl)
        {
            if (Result == ShareResult.srSuccess)
            {
                //未填写过
                if (!RegeditUtils.IsRegeditExist(haveShareFaceBook))
                {
                    registerMgr.SaveGrace(500);
                    RegeditUtils.WTRegedit(haveShareFaceBook, "1");
                }
            }
        }

        /// <summary>
        /// 点击公共twitter人物界面的分享按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btntwitter_Click(object sender, EventArgs e)
        {
            // Same flow as btnfacebook_Click, using the other share form.
            using (TwitterShareForm twittershareform = new TwitterShareForm())
            {
                twittershareform.ShareCompleteRefreshUIEvent += new ShareCompleteEvent(twittershareform_ShareCompleteRefreshUIEvent);
                (this.TopContainer as iTunbackMainForm).ShowMask();
                twittershareform.ShowDialog(this);
                (this.TopContainer as iTunbackMainForm).HideMask(); 
            }
        }

        /// <summary>
        /// Only the first recorded successful share here grants SaveGrace(300), half the work of
        /// the handler above with a smaller amount.
        /// </summary>
        private void twittershareform_ShareCompleteRefreshUIEvent(ShareResult Result,string MsgOrUrl)
        {
            if (Result == ShareResult.srSuccess)
            {
                //未填写过
                if (!RegeditUtils.IsRegeditExist(haveShareTwitter))
                {
                    registerMgr.SaveGrace(300);
                    RegeditUtils.WTRegedit(haveShareTwitter, "1");
                }
            }
        }

        /// <summary>
        /// Reads the growing file at FilePath and shows the truncated percentage of its full size,
        /// capped at 95 so that 100% appears only when the end callback arrives. 3,000,000 of
        /// 4,000,000 bytes shows 75%; 3,900,000 gives 97.5, truncated to 97 and capped to 95.
        /// </summary>
        private void MonitorFileSize_Tick(object sender, EventArgs e)
        {
            if (currDownloadedItem != null)
            {
                if (System.IO.File.Exists(currDownloadedItem.FilePath))
                {
                    FileInfo fileinfo = new FileInfo(currDownloadedItem.FilePath);
                    currTaskDownloadedPercent = System.Math.Truncate(fileinfo.Length * 1.0 * 100 / currDownloadedItem.Info.size);//以每个item下载过程中下载的size和item总长度的比来定义下载百分比
                    if (currTaskDownloadedPercent > 95)
                        currTaskDownloadedPercent = 95;
                    this.lbpercent.Text = currTaskDownloadedPercent.ToString() + "%";                    
                    this.Update();
                }
            }
        }

        /// <summary>
        /// 监控iTunes弹出模态窗体关闭的相关Timer对象
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MonitoriTunesDialog_Tick(object sender, ElapsedEventArgs e)
        {
            // Polls on a pool thread every 300 ms; once no iTunes modal dialog remains it stops
            // itself and releases the first wait in DownLoadFiles.
            if (!iTunbackMainForm.IsExistsiTunesModalDialog())
            {
                DebugLog.WriteString("iTunBack UI BackupPate MonitoriTunesDialog_Tick:模态窗体已经关闭");
                tMonitoriTunesDialog.Enabled = false;
                tMonitoriTunesDialog.Stop();
                this.monitoriTunesDialogClose.Set();
            }
        }
    }
}
