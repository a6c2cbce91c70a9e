namespace iTunBack.UI
{
    partial class RegisterForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfo = new WUL.Ctrls.GLabel();
            this.lblEmail = new WUL.Ctrls.GLabel();
            this.lblCode = new WUL.Ctrls.GLabel();
            this.lblNotes = new WUL.Ctrls.GLabel();
            this.edtEmail = new WUL.Ctrls.GEdit();
            this.edtCode = new WUL.Ctrls.GEdit();
            this.btnRegister = new WUL.Ctrls.GButton();
            this.btnOrder = new WUL.Ctrls.GButton();
            this.btnClose = new WUL.Ctrls.GButton();
            this.gLLblSupportPage = new WUL.Ctrls.GLinkLabel();
            this.gPanel1 = new WUL.Ctrls.GPanel();
            this.gImage2 = new WUL.Ctrls.GImage();
            this.gLabel1 = new WUL.Ctrls.GLabel();
            this.gPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gImage2)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lblInfo.Location = new System.Drawing.Point(27, 113);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(393, 32);
            this.lblInfo.TabStop = false;
            this.lblInfo.Text = "Register iTunBack to copy unlimited music, videos, books, ringtones and more.";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEmail
            // 
            this.lblEmail.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(230)))));
            this.lblEmail.Location = new System.Drawing.Point(27, 162);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(101, 16);
            this.lblEmail.TabStop = false;
            this.lblEmail.Text = "E-mail address:";
            this.lblEmail.UseCompatibleTextRendering = true;
            // 
            // lblCode
            // 
            this.lblCode.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(230)))));
            this.lblCode.Location = new System.Drawing.Point(26, 196);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(118, 16);
            this.lblCode.TabStop = false;
            this.lblCode.Text = "Registration code:";
            this.lblCode.UseCompatibleTextRendering = true;
            // 
            // lblNotes
            // 
            this.lblNotes.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNotes.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lblNotes.Location = new System.Drawing.Point(26, 273);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Size = new System.Drawing.Size(34, 16);
            this.lblNotes.TabStop = false;
            this.lblNotes.Text = "Note:";
            this.lblNotes.UseCompatibleTextRendering = true;
            // 
            // edtEmail
            // 
            this.edtEmail.BackColor = System.Drawing.Color.Transparent;
            this.edtEmail.Location = new System.Drawing.Point(161, 159);
            this.edtEmail.Name = "edtEmail";
            this.edtEmail.ReadOnlyBackColor = System.Drawing.Color.Transparent;
            this.edtEmail.Size = new System.Drawing.Size(243, 20);
            this.edtEmail.TabIndex = 0;
            this.edtEmail.TabStop = true;
            // 
            // edtCode
            // 
            this.edtCode.BackColor = System.Drawing.Color.Transparent;
            this.edtCode.Location = new System.Drawing.Point(162, 193);
            this.edtCode.Name = "edtCode";
            this.edtCode.ReadOnlyBackColor = System.Drawing.Color.Transparent;
            this.edtCode.Size = new System.Drawing.Size(242, 20);
            this.edtCode.TabIndex = 1;
            this.edtCode.TabStop = true;
            // 
            // btnRegister
            // 
            this.btnRegister.BackgroundSkin = "Button3";
            this.btnRegister.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRegister.ForeColor = System.Drawing.Color.White;
            this.btnRegister.Location = new System.Drawing.Point(329, 238);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(75, 28);
            this.btnRegister.TabIndex = 2;
            this.btnRegister.Text = "Register";
            this.btnRegister.UseCompatibleTextRendering = true;
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // btnOrder
            // 
            this.btnOrder.BackgroundSkin = "Button3";
            this.btnOrder.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOrder.ForeColor = System.Drawing.Color.White;
            this.btnOrder.Location = new System.Drawing.Point(29, 238);
            this.btnOrder.Name = "btnOrder";
            this.btnOrder.Size = new System.Drawing.Size(92, 28);
            this.btnOrder.TabIndex = 3;
            this.btnOrder.Text = "Get Keycode";
            this.btnOrder.UseCompatibleTextRendering = true;
            this.btnOrder.Click += new System.EventHandler(this.btnOrder_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackgroundSkin = "Button3";
            this.btnClose.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Location = new System.Drawing.Point(329, 238);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 28);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseCompatibleTextRendering = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // gLLblSupportPage
            // 
            this.gLLblSupportPage.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gLLblSupportPage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.gLLblSupportPage.LinkArea = new System.Windows.Forms.LinkArea(93, 121);
            this.gLLblSupportPage.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(230)))));
            this.gLLblSupportPage.Location = new System.Drawing.Point(27, 291);
            this.gLLblSupportPage.Name = "gLLblSupportPage";
            this.gLLblSupportPage.Size = new System.Drawing.Size(402, 35);
            this.gLLblSupportPage.TabStop = false;
            this.gLLblSupportPage.Text = "If you have any questions or problems with registration code and the software, pl" +
                "ease visit: ";
            this.gLLblSupportPage.UseCompatibleTextRendering = true;
            this.gLLblSupportPage.LinkClicked += new WUL.Ctrls.GLinkLabelLinkClickedEventHandler(this.gLLblSupportPage_LinkClicked);
            // 
            // gPanel1
            // 
            this.gPanel1.BackgroundSkin = "pnlbottom";
            this.gPanel1.GControls.Add(this.gImage2);
            this.gPanel1.Location = new System.Drawing.Point(11, 14);
            this.gPanel1.Name = "gPanel1";
            this.gPanel1.Size = new System.Drawing.Size(409, 93);
            this.gPanel1.TabStop = false;
            // 
            // gImage2
            // 
            this.gImage2.Location = new System.Drawing.Point(85, 7);
            this.gImage2.Name = "gImage2";
            this.gImage2.Size = new System.Drawing.Size(239, 76);
            this.gImage2.SkinName = "ImgLogo";
            this.gImage2.TabStop = false;
            // 
            // gLabel1
            // 
            this.gLabel1.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.gLabel1.Location = new System.Drawing.Point(160, 215);
            this.gLabel1.Name = "gLabel1";
            this.gLabel1.Size = new System.Drawing.Size(252, 13);
            this.gLabel1.TabStop = false;
            this.gLabel1.Text = "Enter your registration code exactly as it was send to you.";
            this.gLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.gLabel1.UseCompatibleTextRendering = true;
            // 
            // RegisterForm
            // 
            this.AcceptButton = this.btnRegister;
            this.AllowTransparency = true;
            this.AppearTransition.AnimateType = WUL.Forms.WindowAnimateType.Expand;
            this.AppearTransition.Duration = 100;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(432, 342);
            this.ExitTransition.AnimateType = WUL.Forms.WindowAnimateType.Expand;
            this.ExitTransition.Duration = 100;
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.FullSkin = true;
            this.GControls.Add(this.lblNotes);
            this.GControls.Add(this.lblInfo);
            this.GControls.Add(this.lblCode);
            this.GControls.Add(this.lblEmail);
            this.GControls.Add(this.edtCode);
            this.GControls.Add(this.edtEmail);
            this.GControls.Add(this.btnOrder);
            this.GControls.Add(this.btnRegister);
            this.GControls.Add(this.btnClose);
            this.GControls.Add(this.gLLblSupportPage);
            this.GControls.Add(this.gPanel1);
            this.GControls.Add(this.gLabel1);
            this.Location = new System.Drawing.Point(27, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegisterForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Syromex iTunBack";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RegisterForm_FormClosing);
            this.gPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gImage2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private WUL.Ctrls.GLabel lblInfo;
        private WUL.Ctrls.GLabel lblEmail;
        private WUL.Ctrls.GLabel lblCode;
        private WUL.Ctrls.GLabel lblNotes;
        private WUL.Ctrls.GEdit edtEmail;
        private WUL.Ctrls.GEdit edtCode;
        private WUL.Ctrls.GButton btnRegister;
        private WUL.Ctrls.GButton btnOrder;
        private WUL.Ctrls.GButton btnClose;
        private WUL.Ctrls.GLinkLabel gLLblSupportPage;
        private WUL.Ctrls.GPanel gPanel1;
        private WUL.Ctrls.GImage gImage2;
        private WUL.Ctrls.GLabel gLabel1;

    }
}
