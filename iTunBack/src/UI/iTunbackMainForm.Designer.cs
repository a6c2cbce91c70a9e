namespace iTunBack.UI
{
    using System;
    using WUL.Ctrls;
    using WUL.Forms;
    using WUL.Animation;
    
    partial class iTunbackMainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DoubleAnimation devicePnlOpacityAnimation = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromMilliseconds(500)));
        private Storyboard devicePnlStoryboard = new Storyboard();
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            try
            {
                base.Dispose(disposing);
            }
            catch (Exception err)
            {
                iTunBack.Common.UtilityTools.DebugLog.WriteException(err);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iTunbackMainForm));
            this.pnlBk = new WUL.Ctrls.GPanel();
            this.PagesMgr = new iTunBack.Common.Forms.AnimatedPageControl();
            this.pnlDevice = new iTunBack.UI.DeviceListBox();
            this.pnlMask = new WUL.Ctrls.GPanel();
            this.btnHelp = new WUL.Ctrls.GButton();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmonlinehelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmPurchase = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRegister = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmSuportcenter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmProductpage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmCheckupdate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCheckupdateSplite = new System.Windows.Forms.ToolStripSeparator();
            this.tsmShare = new System.Windows.Forms.ToolStripMenuItem();
            this.ctShareMenulist = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmFacebook = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTwitter = new System.Windows.Forms.ToolStripMenuItem();
            this.surveyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.ImgStep = new WUL.Ctrls.GImage();
            this.gButton2 = new WUL.Ctrls.GButton();
            this.gLabel1 = new WUL.Ctrls.GLabel();
            this.gButton1 = new WUL.Ctrls.GButton();
            this.pnlBk.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PagesMgr)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.ctShareMenulist.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImgStep)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBk
            // 
            this.pnlBk.GControls.Add(this.PagesMgr);
            this.pnlBk.GControls.Add(this.pnlDevice);
            this.pnlBk.Location = new System.Drawing.Point(6, 92);
            this.pnlBk.Name = "pnlBk";
            this.pnlBk.Size = new System.Drawing.Size(705, 395);
            this.pnlBk.TabStop = false;
            // 
            // PagesMgr
            // 
            this.PagesMgr.ActivePage = null;
            this.PagesMgr.BackColor = System.Drawing.Color.Transparent;
            this.PagesMgr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PagesMgr.Name = "PagesMgr";
            this.PagesMgr.Size = new System.Drawing.Size(705, 395);
            this.PagesMgr.TabStop = false;
            // 
            // pnlDevice
            // 
            this.pnlDevice.BackColor = System.Drawing.Color.LightPink;
            this.pnlDevice.BackgroundSkin = "pnlChangeDevice";
            this.pnlDevice.Location = new System.Drawing.Point(154, 225);
            this.pnlDevice.Maxnum = 5;
            this.pnlDevice.Minnum = 0;
            this.pnlDevice.Name = "pnlDevice";
            this.pnlDevice.Padding = new System.Windows.Forms.Padding(30, 17, 5, 5);
            this.pnlDevice.Size = new System.Drawing.Size(503, 160);
            this.pnlDevice.TabIndex = 1;
            this.pnlDevice.TabStop = true;
            // 
            // pnlMask
            // 
            this.pnlMask.BackColor = System.Drawing.Color.Transparent;
            this.pnlMask.BackgroundSkin = "pnlMainFormMask";
            this.pnlMask.Location = new System.Drawing.Point(19, 15);
            this.pnlMask.Name = "pnlMask";
            this.pnlMask.Size = new System.Drawing.Size(185, 66);
            this.pnlMask.TabStop = false;
            this.pnlMask.Visible = false;
            // 
            // btnHelp
            // 
            this.btnHelp.BackColor = System.Drawing.Color.Transparent;
            this.btnHelp.BackgroundSkin = "Btnhelp";
            this.btnHelp.ContextMenuStrip = this.contextMenuStrip1;
            this.btnHelp.Location = new System.Drawing.Point(610, 4);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(32, 19);
            this.btnHelp.TabIndex = 0;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmonlinehelp,
            this.toolStripMenuItem1,
            this.tsmPurchase,
            this.tsmRegister,
            this.toolStripMenuItem3,
            this.tsmSuportcenter,
            this.tsmProductpage,
            this.toolStripMenuItem2,
            this.tsmCheckupdate,
            this.tsmCheckupdateSplite,
            this.tsmShare,
            this.surveyToolStripMenuItem,
            this.toolStripMenuItem5,
            this.tsmAbout});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(142, 232);
            // 
            // tsmonlinehelp
            // 
            this.tsmonlinehelp.Name = "tsmonlinehelp";
            this.tsmonlinehelp.ShortcutKeyDisplayString = "F1";
            this.tsmonlinehelp.Size = new System.Drawing.Size(141, 22);
            this.tsmonlinehelp.Text = "Online help";
            this.tsmonlinehelp.Click += new System.EventHandler(this.tsmonlinehelp_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(138, 6);
            // 
            // tsmPurchase
            // 
            this.tsmPurchase.Name = "tsmPurchase";
            this.tsmPurchase.Size = new System.Drawing.Size(141, 22);
            this.tsmPurchase.Text = "Purchase";
            this.tsmPurchase.Click += new System.EventHandler(this.tsmPurchase_Click);
            // 
            // tsmRegister
            // 
            this.tsmRegister.Name = "tsmRegister";
            this.tsmRegister.Size = new System.Drawing.Size(141, 22);
            this.tsmRegister.Text = "Register";
            this.tsmRegister.Click += new System.EventHandler(this.tsmRegister_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(138, 6);
            // 
            // tsmSuportcenter
            // 
            this.tsmSuportcenter.Name = "tsmSuportcenter";
            this.tsmSuportcenter.Size = new System.Drawing.Size(141, 22);
            this.tsmSuportcenter.Text = "Support center";
            this.tsmSuportcenter.Click += new System.EventHandler(this.tsmSuportcenter_Click);
            // 
            // tsmProductpage
            // 
            this.tsmProductpage.Name = "tsmProductpage";
            this.tsmProductpage.Size = new System.Drawing.Size(141, 22);
            this.tsmProductpage.Text = "Product page";
            this.tsmProductpage.Click += new System.EventHandler(this.tsmProductpage_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(138, 6);
            // 
            // tsmCheckupdate
            // 
            this.tsmCheckupdate.Name = "tsmCheckupdate";
            this.tsmCheckupdate.Size = new System.Drawing.Size(141, 22);
            this.tsmCheckupdate.Text = "Check for update";
            this.tsmCheckupdate.Click += new System.EventHandler(this.tsmCheckupdate_Click);
            // 
            // tsmCheckupdateSplite
            // 
            this.tsmCheckupdateSplite.Name = "tsmCheckupdateSplite";
            this.tsmCheckupdateSplite.Size = new System.Drawing.Size(138, 6);
            // 
            // tsmShare
            // 
            this.tsmShare.DropDown = this.ctShareMenulist;
            this.tsmShare.Name = "tsmShare";
            this.tsmShare.Size = new System.Drawing.Size(141, 22);
            this.tsmShare.Text = "Share this program";
            // 
            // ctShareMenulist
            // 
            this.ctShareMenulist.Font = new System.Drawing.Font("Arial", 8.25F);
            this.ctShareMenulist.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmFacebook,
            this.tsmTwitter});
            this.ctShareMenulist.Name = "ctShareMenulist";
            this.ctShareMenulist.OwnerItem = this.tsmShare;
            this.ctShareMenulist.ShowImageMargin = false;
            this.ctShareMenulist.Size = new System.Drawing.Size(112, 48);
            // 
            // tsmFacebook
            // 
            this.tsmFacebook.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tsmFacebook.Name = "tsmFacebook";
            this.tsmFacebook.Size = new System.Drawing.Size(111, 22);
            this.tsmFacebook.Text = "on Facebook";
            this.tsmFacebook.Click += new System.EventHandler(this.tsmFacebook_Click);
            // 
            // tsmTwitter
            // 
            this.tsmTwitter.Name = "tsmTwitter";
            this.tsmTwitter.Size = new System.Drawing.Size(111, 22);
            this.tsmTwitter.Text = "on Twitter";
            this.tsmTwitter.Click += new System.EventHandler(this.tsmTwitter_Click);
            // 
            // surveyToolStripMenuItem
            // 
            this.surveyToolStripMenuItem.Name = "surveyToolStripMenuItem";
            this.surveyToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.surveyToolStripMenuItem.Text = "Customer Survey";
            this.surveyToolStripMenuItem.Click += new System.EventHandler(this.surveyToolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(138, 6);
            // 
            // tsmAbout
            // 
            this.tsmAbout.Name = "tsmAbout";
            this.tsmAbout.Size = new System.Drawing.Size(141, 22);
            this.tsmAbout.Text = "About iTunBack";
            this.tsmAbout.Click += new System.EventHandler(this.tsmAbout_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(14+(-4), 14+(-4));
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(0, 0);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 0;
            // 
            // ImgStep
            // 
            this.ImgStep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ImgStep.Location = new System.Drawing.Point(276, 39);
            this.ImgStep.Name = "ImgStep";
            this.ImgStep.Size = new System.Drawing.Size(422, 37);
            this.ImgStep.SkinName = "ImgStep";
            this.ImgStep.TabStop = false;
            // 
            // gButton2
            // 
            this.gButton2.Location = new System.Drawing.Point(381, 8);
            this.gButton2.Name = "gButton2";
            this.gButton2.Size = new System.Drawing.Size(75, 23);
            this.gButton2.TabIndex = 0;
            this.gButton2.Text = "gButton2";
            this.gButton2.Visible = false;
            this.gButton2.Click += new System.EventHandler(this.gButton2_Click_1);
            // 
            // gLabel1
            // 
            this.gLabel1.AutoSize = true;
            this.gLabel1.Location = new System.Drawing.Point(290, 18);
            this.gLabel1.Name = "gLabel1";
            this.gLabel1.Size = new System.Drawing.Size(44, 13);
            this.gLabel1.TabStop = false;
            this.gLabel1.Text = "gLabel1";
            this.gLabel1.Visible = false;
            // 
            // gButton1
            // 
            this.gButton1.BackgroundSkin = "";
            this.gButton1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.gButton1.ForeColor = System.Drawing.Color.Silver;
            this.gButton1.Location = new System.Drawing.Point(398, 15);
            this.gButton1.Name = "gButton1";
            this.gButton1.Size = new System.Drawing.Size(75, 23);
            this.gButton1.TabIndex = 0;
            this.gButton1.Text = "Run iTunes";
            this.gButton1.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.gButton1.UseCompatibleTextRendering = true;
            this.gButton1.UseSysBackground = false;
            this.gButton1.Visible = false;
            // 
            // iTunbackMainForm
            // 
            this.AllowTransparency = true;
            this.AppearTransition.AnimateType = WUL.Forms.WindowAnimateType.AlphaBlend;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(724, 501);
            this.ExitTransition.AnimateType = WUL.Forms.WindowAnimateType.AlphaBlend;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.FullSkin = true;
            this.GControls.Add(this.pnlMask);
            this.GControls.Add(this.pnlBk);
            this.GControls.Add(this.btnHelp);
            this.GControls.Add(this.ImgStep);
            this.GControls.Add(this.gButton2);
            this.GControls.Add(this.gLabel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(37, 37);
            this.Name = "iTunbackMainForm";
            this.SkinName = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Syromex iTunBack";
            this.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.iTunbackMainForm_FormClosed);
            this.Load += new System.EventHandler(this.iTunbackMainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.iTunbackMainForm_FormClosing);
            this.Shown += new System.EventHandler(this.iTunbackMainForm_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.iTunbackMainForm_MouseDown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.iTunbackMainForm_KeyDown);
            this.pnlBk.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PagesMgr)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ctShareMenulist.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ImgStep)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
