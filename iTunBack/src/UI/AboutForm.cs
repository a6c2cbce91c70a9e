/*
 * Builds the About dialog. The layout places a logo, three labels and an OK button, and the
 * constructor then fills in localized text. Each ML.GetText call falls back to its PrjConst
 * default. Because btnOK is both the AcceptButton and returns DialogResult.OK, Enter or a click
 * closes the dialog.
 */
using System;
using System.Windows.Forms;
using WUL.Ctrls;
using WUL.Localization;
using iTunBack.Common.Config;

namespace iTunBack.UI
{
    /// <summary>
    /// 关于对话框：产品名、版本和注册状态
    /// </summary>
    public class AboutForm : GHostForm
    {
        private GImage imgLogo;
        private GLabel lbProduct;
        private GLabel lbVersion;
        private GLabel lbRegister;
        private GButton btnOK;
        private System.ComponentModel.IContainer components = null;

        public AboutForm()
        {
            InitializeComponent();
            RegisterMgr registerMgr = RegisterMgr.GetRegisterMgr();
            this.lbProduct.Text = ML.GetText("INFO_StrTipsTitle", PrjConst.StrTipsTitle);
            // The assembly's product version is appended after one space to the localized label.
            this.lbVersion.Text = ML.GetText("INFO_StrVersion", PrjConst.StrVersion) + " " + Application.ProductVersion;
            // A registered copy shows the label, a colon and the registered email; otherwise only
            // the unregistered notice appears.
            this.lbRegister.Text = registerMgr.Registered
                ? ML.GetText("INFO_StrRegistered", PrjConst.StrRegistered) + ": " + registerMgr.Email
                : ML.GetText("INFO_StrUnregister", PrjConst.StrUnregister);
            this.btnOK.Text = ML.GetText("INFO_StrOK", PrjConst.StrOK);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The components container is released first, then the base form.
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.imgLogo = new WUL.Ctrls.GImage();
            this.lbProduct = new WUL.Ctrls.GLabel();
            this.lbVersion = new WUL.Ctrls.GLabel();
            this.lbRegister = new WUL.Ctrls.GLabel();
            this.btnOK = new WUL.Ctrls.GButton();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // imgLogo
            // 
            this.imgLogo.Location = new System.Drawing.Point(20, 20);
            this.imgLogo.Name = "imgLogo";
            this.imgLogo.Size = new System.Drawing.Size(64, 64);
            this.imgLogo.SkinName = "ImgLogo";
            this.imgLogo.TabStop = false;
            // 
            // lbProduct
            // 
            this.lbProduct.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbProduct.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(230)))));
            this.lbProduct.Location = new System.Drawing.Point(100, 20);
            this.lbProduct.Name = "lbProduct";
            this.lbProduct.Size = new System.Drawing.Size(240, 22);
            this.lbProduct.TabStop = false;
            // 
            // lbVersion
            // 
            this.lbVersion.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lbVersion.Location = new System.Drawing.Point(100, 48);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(240, 18);
            this.lbVersion.TabStop = false;
            // 
            // lbRegister
            // 
            this.lbRegister.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbRegister.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lbRegister.Location = new System.Drawing.Point(100, 70);
            this.lbRegister.Name = "lbRegister";
            this.lbRegister.Size = new System.Drawing.Size(240, 18);
            this.lbRegister.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.BackgroundSkin = "Button3";
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.ForeColor = System.Drawing.Color.White;
            this.btnOK.Location = new System.Drawing.Point(269, 104);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(71, 26);
            this.btnOK.TabIndex = 0;
            // 
            // AboutForm
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(360, 142);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.GControls.Add(this.imgLogo);
            this.GControls.Add(this.lbProduct);
            this.GControls.Add(this.lbVersion);
            this.GControls.Add(this.lbRegister);
            this.GControls.Add(this.btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.SkinName = "SkinForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About iTunBack";
            ((System.ComponentModel.ISupportInitialize)(this.imgLogo)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
