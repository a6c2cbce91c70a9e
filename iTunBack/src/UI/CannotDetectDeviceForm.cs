/*
 * Shows a fixed list of troubleshooting steps for when no device is detected, with clickable
 * phrases that open a download page, the My Computer shell folder, a support article or a contact
 * page. The Load handler places each link by finding its phrase in the label text and tags it with
 * a number that the matching click handler switches on. When built with a non-null Transfer, the
 * form listens to the device manager's connection events from construction until FormClosing, and
 * closes itself when a Connect event arrives, moving that close onto the UI thread first.
 */
using System;
using System.Windows.Forms;
namespace iTunBack.UI
{
    /// <summary>
    /// Parameterless void signature, so Close_form can pass itself to Invoke and be re-run on the
    /// UI thread.
    /// </summary>
    public delegate void CloseFormDelegate();

    /// <summary>
    /// 说明：无法检测到设备时的引导窗口
    /// </summary>
    public class CannotDetectDeviceForm : WUL.Ctrls.GHostForm
    {
        #region Fields (1) 

        /// <summary>
        /// May be null; in that case the form never subscribes to connection events and FormClosing
        /// has nothing to remove.
        /// </summary>
        iTunBack.iTransferMgr.Transfer transfer;

        #endregion Fields 

        #region Windows Form Designer generated code

        private WUL.Ctrls.GLabel lbinfo1;
        private WUL.Ctrls.GLinkLabel lklbinfo1;
        private WUL.Ctrls.GLinkLabel lklbinfo2;
        private WUL.Ctrls.GLinkLabel lklbinfo3;
        private WUL.Ctrls.GLinkLabel lklbinfo4;
        private WUL.Ctrls.GButton btnok;
        private WUL.Ctrls.GPanel gPanel1;
        private WUL.Ctrls.GImage imgWarning;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each link label's LinkArea is set empty here, so its clickable ranges come only from the
        /// Links added in the Load handler; lklbinfo3 gets no links and no click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbinfo1 = new WUL.Ctrls.GLabel();
            this.lklbinfo1 = new WUL.Ctrls.GLinkLabel();
            this.lklbinfo2 = new WUL.Ctrls.GLinkLabel();
            this.lklbinfo3 = new WUL.Ctrls.GLinkLabel();
            this.lklbinfo4 = new WUL.Ctrls.GLinkLabel();
            this.btnok = new WUL.Ctrls.GButton();
            this.gPanel1 = new WUL.Ctrls.GPanel();
            this.imgWarning = new WUL.Ctrls.GImage();
            ((System.ComponentModel.ISupportInitialize)(this.imgWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // lbinfo1
            // 
            this.lbinfo1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.lbinfo1.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
            this.lbinfo1.Location = new System.Drawing.Point(69, 25);
            this.lbinfo1.Name = "lbinfo1";
            this.lbinfo1.Size = new System.Drawing.Size(338, 30);
            this.lbinfo1.TabStop = false;
            this.lbinfo1.Text = "If iTunBack fails to detect your iPod,iPhone or iPod, please check the following information:";
            // 
            // lklbinfo1
            // 
            this.lklbinfo1.AutoSize = true;
            this.lklbinfo1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lklbinfo1.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
            this.lklbinfo1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.lklbinfo1.LinkColor = System.Drawing.Color.FromArgb(40, 165, 230);
            this.lklbinfo1.Location = new System.Drawing.Point(32, 74);
            this.lklbinfo1.Name = "lklbinfo1";
            this.lklbinfo1.Size = new System.Drawing.Size(367, 15);
            this.lklbinfo1.TabStop = false;
            this.lklbinfo1.Text = "1. Check if iTunes 10 or later is installed properly in this computer.";
            this.lklbinfo1.LinkClicked += new WUL.Ctrls.GLinkLabelLinkClickedEventHandler(this.lklbinfo1_LinkClicked);
            // 
            // lklbinfo2
            // 
            this.lklbinfo2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lklbinfo2.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
            this.lklbinfo2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.lklbinfo2.LinkColor = System.Drawing.Color.FromArgb(40, 165, 230);
            this.lklbinfo2.Location = new System.Drawing.Point(32, 101);
            this.lklbinfo2.Name = "lklbinfo2";
            this.lklbinfo2.Size = new System.Drawing.Size(391, 50);
            this.lklbinfo2.TabStop = false;
            this.lklbinfo2.Text = "2. For standard iPod(shuffle,classic,nano, etc.), check that your iPod is shown in “My Computer”. If not, you need to “Enabled Disk Mode” in iTunes.";
            this.lklbinfo2.LinkClicked += new WUL.Ctrls.GLinkLabelLinkClickedEventHandler(this.lklbinfo2_LinkClicked);
            // 
            // lklbinfo3
            // 
            this.lklbinfo3.AutoSize = true;
            this.lklbinfo3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lklbinfo3.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
            this.lklbinfo3.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.lklbinfo3.Location = new System.Drawing.Point(32, 158);
            this.lklbinfo3.Name = "lklbinfo3";
            this.lklbinfo3.Size = new System.Drawing.Size(388, 15);
            this.lklbinfo3.TabStop = false;
            this.lklbinfo3.Text = "3.Try unplugging and plugging in your device and restart this program.";
            // 
            // lklbinfo4
            // 
            this.lklbinfo4.AutoSize = true;
            this.lklbinfo4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lklbinfo4.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
            this.lklbinfo4.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.lklbinfo4.LinkColor = System.Drawing.Color.FromArgb(40, 165, 230);
            this.lklbinfo4.Location = new System.Drawing.Point(32, 198);
            this.lklbinfo4.Name = "lklbinfo4";
            this.lklbinfo4.Size = new System.Drawing.Size(274, 15);
            this.lklbinfo4.TabStop = false;
            this.lklbinfo4.Text = "If the issue still exists, please contact us for help.";
            this.lklbinfo4.LinkClicked += new WUL.Ctrls.GLinkLabelLinkClickedEventHandler(this.lklbinfo4_LinkClicked);
            // 
            // btnok
            // 
            this.btnok.BackgroundSkin = "Button3";
            this.btnok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnok.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnok.ForeColor = System.Drawing.Color.White;
            this.btnok.Location = new System.Drawing.Point(370, 249);
            this.btnok.Name = "btnok";
            this.btnok.Size = new System.Drawing.Size(71, 26);
            this.btnok.TabIndex = 0;
            this.btnok.Text = "OK";
            // 
            // gPanel1
            // 
            this.gPanel1.BackgroundSkin = "pnlbottom";
            this.gPanel1.Location = new System.Drawing.Point(14, 87);
            this.gPanel1.Name = "gPanel1";
            this.gPanel1.Size = new System.Drawing.Size(435, 149);
            this.gPanel1.TabStop = false;
            // 
            // imgWarning
            // 
            this.imgWarning.Location = new System.Drawing.Point(32, 23);
            this.imgWarning.Name = "d";
            this.imgWarning.Size = new System.Drawing.Size(30, 30);
            this.imgWarning.SkinName = "ImgWarning";
            this.imgWarning.TabStop = false;
            // 
            // CannotDetectDeviceForm
            // 
            this.AllowTransparency = true;
            this.AppearTransition.AnimateType = (WUL.Forms.WindowAnimateType)6;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(465, 290);
            this.ExitTransition.AnimateType = (WUL.Forms.WindowAnimateType)6;
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.FullSkin = true;
            this.GControls.Add(this.gPanel1);
            this.GControls.Add(this.lbinfo1);
            this.GControls.Add(this.lklbinfo1);
            this.GControls.Add(this.lklbinfo2);
            this.GControls.Add(this.lklbinfo3);
            this.GControls.Add(this.lklbinfo4);
            this.GControls.Add(this.btnok);
            this.GControls.Add(this.imgWarning);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CannotDetectDeviceForm";
            this.ShowInTaskbar = false;
            this.SkinName = "SkinForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Cannot detect your device";
            this.Load += new System.EventHandler(this.CannotDetectDeviceForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CannotDetectDeviceForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.imgWarning)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Constructors (1) 

        /// <summary>
        /// 构造方法
        /// </summary>
        public CannotDetectDeviceForm(iTunBack.iTransferMgr.Transfer transferobj)
        {
            // Controls must exist before subscribing, because a connection event could arrive and
            // call Close on this form right away.
            InitializeComponent();
            transfer = transferobj;
            if (transfer != null)
            {
                // The handler is removed in FormClosing; without that the device manager would
                // keep this form alive and call into a closed window.
                transfer.DeviceManager.Connection += new iTunBack.iTransferMgr.ConnectionHandler(DeviceManager_Connection);
            }
        }

        #endregion Constructors 

        /// <summary>
        /// Connection events can be raised off the UI thread, so the close is marshalled back
        /// through Invoke before touching the form.
        /// </summary>
        void Close_form()
        {
            // Invoke blocks until Close_form runs again on the thread that created the form, where
            // InvokeRequired is false and the else branch calls Close.
            if (this.InvokeRequired)
            {
                this.Invoke(new CloseFormDelegate(Close_form));
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Runs on whatever thread the device manager raises the event on, which is why the close
        /// goes through Close_form instead of calling Close directly.
        /// </summary>
        void DeviceManager_Connection(object sender, iTunBack.iTransferMgr.ConnectionEventArgs e)
        {
            switch (e.ConnectState)
            {
                case iTunBack.iTransferMgr.ConnectionState.None:
                    break;
                // Only a successful connect closes the dialog; eject and change events leave it
                // open.
                case iTunBack.iTransferMgr.ConnectionState.Connect:
                    Close_form();
                    break;
                case iTunBack.iTransferMgr.ConnectionState.Eject:
                    break;
                case iTunBack.iTransferMgr.ConnectionState.Changed:
                    break;
                default:
                    break;
            }
        }

        private void lklbinfo1_LinkClicked(object sender, WUL.Ctrls.GLinkLabelLinkClickedEventArgs e)
        {
            // LinkData is the number passed to Links.Add in the Load handler, so case values here
            // must match those numbers.
            switch (Convert.ToInt32(e.Link.LinkData))
            {
                // Only the one link added to lklbinfo1 in Load carries LinkData 1; any other value
                // does nothing.
                case 1:
                    System.Diagnostics.Process.Start("http://www.apple.com/itunes/download/");
                    break;
                default:
                    break;
            }
        }

        private void lklbinfo2_LinkClicked(object sender, WUL.Ctrls.GLinkLabelLinkClickedEventArgs e)
        {
            switch (Convert.ToInt32(e.Link.LinkData))
            {
                case 1:
                    // This shell namespace path opens the My Computer folder in Explorer.
                    System.Diagnostics.Process.Start("::{20D04FE0-3AEA-1069-A2D8-08002B30309D}");
                    break;
                // LinkData 2 is the "Enabled Disk Mode" phrase; 1 is "My Computer".
                case 2:
                    System.Diagnostics.Process.Start("http://support.apple.com/kb/HT1783");
                    break;
                default:
                    break;
            }
        }

        private void lklbinfo4_LinkClicked(object sender, WUL.Ctrls.GLinkLabelLinkClickedEventArgs e)
        {
            switch (Convert.ToInt32(e.Link.LinkData))
            {
                // The only link on this label is "contact us", added with LinkData 1.
                case 1:
                    // The contact address comes from LinkMgr.ContactPage rather than being written
                    // here.
                    iTunBack.Common.Config.LinkMgr linkmgr=new Common.Config.LinkMgr();
                    Common.UtilityTools.CommonTools.OpenUrl(linkmgr.ContactPage, false);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Runs for every close path, including Close_form after a Connect event and closing
        /// through the dialog's OK button.
        /// </summary>
        private void CannotDetectDeviceForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (transfer != null)
            {
                // Unsubscribes the handler added in the constructor so the device manager no
                // longer references this form.
                transfer.DeviceManager.Connection -= DeviceManager_Connection;
            }
        }

        /// <summary>
        /// Links are added at load time by finding each localized phrase inside the label text; the
        /// link number is what the click handlers switch on.
        /// </summary>
        private void CannotDetectDeviceForm_Load(object sender, EventArgs e)
        {
            // Start and length both come from the same localized phrase; with the default text,
            // "iTunes 10 or later" begins after "1. Check if ", so the link starts at index 12 and
            // spans 18 characters.
            string labelText = lklbinfo1.Text;
            // If the localized phrase is not found in the label text, IndexOf returns -1 and the
            // link start is invalid, so label text and localized strings must stay in step.
            lklbinfo1.Links.Add(labelText.IndexOf(WUL.Localization.ML.GetText("INFO_StriTunesversion", ("iTunes 10 or later"))), WUL.Localization.ML.GetText("INFO_StriTunesversion", ("iTunes 10 or later")).Length, 1);            

            labelText = lklbinfo2.Text;
            lklbinfo2.Links.Add(labelText.IndexOf(WUL.Localization.ML.GetText("INFO_StrMyComputer", ("My Computer"))), WUL.Localization.ML.GetText("INFO_StrMyComputer", ("My Computer")).Length, 1);
            // Both links on this label share one handler and are told apart by LinkData 1 and 2.
            lklbinfo2.Links.Add(labelText.IndexOf(WUL.Localization.ML.GetText("INFO_StrDiskMode",("Enabled Disk Mode"))), WUL.Localization.ML.GetText("INFO_StrDiskMode", ("Enabled Disk Mode")).Length, 2);
            
            // With the text set in InitializeComponent, "contact us" follows "If the issue still
            // exists, please ", giving a link at index 34 of length 10.
            labelText = lklbinfo4.Text;
            // This phrase is not localized, so a translated label text would not contain it.
            lklbinfo4.Links.Add(labelText.IndexOf("contact us"), "contact us".Length, 1);
        }
    }
}
