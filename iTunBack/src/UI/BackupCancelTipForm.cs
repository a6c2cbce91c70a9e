/*
 * Shows a modal yes/no prompt with a warning icon; the constructor supplies its text and title. A
 * System.Timers.Timer started in the constructor checks the device's isCurrOperateDevice flag
 * every 300 ms. Once the flag is false, the timer handler stops the timer and has CloseForm close
 * the window on the UI thread. The Yes and No buttons carry DialogResult values, so a click ends
 * the dialog with that result, and Dispose releases the timer.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using WUL.Ctrls;
using WUL.Forms;
using iTunBack.iTransferMgr;

namespace iTunBack.UI
{
    /// <summary>
    /// Modal yes/no prompt that closes itself once the device it was opened for stops being the
    /// current one; the caller then sees the result of a plain Close.
    /// </summary>
    public class BackupCancelTipForm : WUL.Ctrls.GHostForm
    {
        /// <summary>
        /// Only its isCurrOperateDevice flag is read, by the timer handler.
        /// </summary>
        AppleDevice appledevice;
        System.Timers.Timer monitorDeviceStatustimer;
        private GLabel lbinfo;
        private GButton btnYes;
        private GButton btnNo;
        private GImage imgWarning;
        private System.ComponentModel.IContainer components = null;

        public BackupCancelTipForm(string content, string title, AppleDevice currdevice)
        {
            InitializeComponent();
            lbinfo.Text = content;
            Text = title;
            appledevice = currdevice;
            // Polling begins here in the constructor, before the form is shown.
            monitorDeviceStatustimer = new System.Timers.Timer();
            monitorDeviceStatustimer.Interval = 300;
            monitorDeviceStatustimer.Elapsed += new System.Timers.ElapsedEventHandler(monitorDeviceStatustimer_Elapsed);
            monitorDeviceStatustimer.Enabled = true;
            monitorDeviceStatustimer.Start();
        }

        /// <summary>
        /// Runs on a thread-pool thread every 300 ms, so closing must be marshalled to the UI
        /// thread through CloseForm.
        /// </summary>
        void monitorDeviceStatustimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!appledevice.isCurrOperateDevice)
            {
                // Stop polling before closing so later ticks do not try to close an already closed
                // form.
                monitorDeviceStatustimer.Enabled = false;
                monitorDeviceStatustimer.Stop();
                CloseForm();
            }
        }

        private void CloseForm()
        {
            // Called from the timer thread, so it re-invokes itself on the UI thread; only the
            // UI-thread pass calls Close.
            if (this.InvokeRequired)
            {
                // Invoke blocks the timer thread until the UI thread has run CloseForm again, and
                // that second call takes the Close branch.
                this.Invoke(new ChangeDeviceRefreshUIEvent(CloseForm));
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Focus goes to No so that pressing Enter keeps the backup running rather than cancelling
        /// it.
        /// </summary>
        private void BackupCancelTipForm_Shown(object sender, EventArgs e)
        {
            btnNo.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // A prompt answered with Yes or No stops polling here.
            if (disposing) monitorDeviceStatustimer.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// No has TabIndex 0 and Yes has 1, in line with the focus choice in the Shown handler. The
        /// form has a fixed size, no minimize or maximize box, and no taskbar entry.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbinfo = new WUL.Ctrls.GLabel();
            this.btnYes = new WUL.Ctrls.GButton();
            this.btnNo = new WUL.Ctrls.GButton();
            this.imgWarning = new WUL.Ctrls.GImage();
            ((System.ComponentModel.ISupportInitialize)(this.imgWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // lbinfo
            // 
            this.lbinfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbinfo.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbinfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lbinfo.Location = new System.Drawing.Point(62, 25);
            this.lbinfo.Name = "lbinfo";
            this.lbinfo.Size = new System.Drawing.Size(276, 46);
            this.lbinfo.TabStop = false;
            this.lbinfo.Text = "gLabel1";
            // 
            // btnYes
            // 
            this.btnYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnYes.BackgroundSkin = "Button3";
            this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnYes.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnYes.ForeColor = System.Drawing.Color.White;
            this.btnYes.Location = new System.Drawing.Point(109, 84);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(71, 26);
            this.btnYes.TabIndex = 1;
            this.btnYes.Text = "Yes";
            // 
            // btnNo
            // 
            this.btnNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNo.BackgroundSkin = "Button3";
            this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnNo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNo.ForeColor = System.Drawing.Color.White;
            this.btnNo.Location = new System.Drawing.Point(186, 84);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(71, 26);
            this.btnNo.TabIndex = 0;
            this.btnNo.Text = "No";
            // 
            // imgWarning
            // 
            this.imgWarning.Location = new System.Drawing.Point(26, 25);
            this.imgWarning.Name = "d";
            this.imgWarning.Size = new System.Drawing.Size(30, 30);
            this.imgWarning.SkinName = "ImgWarning";
            this.imgWarning.TabStop = false;
            // 
            // BackupCancelTipForm
            // 
            this.AllowTransparency = true;
            this.AppearTransition.AnimateType = WindowAnimateType.Fade;
            this.AppearTransition.Duration = 100;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(367, 124);
            this.ExitTransition.AnimateType = WindowAnimateType.Fade;
            this.ExitTransition.Duration = 100;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.FullSkin = true;
            this.GControls.Add(this.lbinfo);
            this.GControls.Add(this.btnYes);
            this.GControls.Add(this.btnNo);
            this.GControls.Add(this.imgWarning);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BackupCancelTipForm";
            this.ShowInTaskbar = false;
            this.SkinName = "SkinForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BackupCancelTipForm";
            this.Shown += new System.EventHandler(this.BackupCancelTipForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.imgWarning)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
