/*
 * Shows the license-registration dialog and keeps it in step with the shared registration manager.
 * The constructor reads the manager's state to pick either a read-only licensed view or an entry
 * view with Register and order buttons, and it subscribes to the manager's change event. The
 * closing handler removes that subscription. OnLoad saves the original caption before adding the
 * unregistered suffix, and the change handler later rebuilds the caption from that saved text.
 * Registering first checks the email's shape, then asks the manager; on success it opens a
 * follow-up link and ends the dialog.
 */
using System;
using System.Windows.Forms;
using WUL.Ctrls;
using iTunBack.Common.Config;
using iTunBack.Common.UtilityTools;
using iTunBack.Common.Forms;
using System.Text.RegularExpressions;
using WUL.Reg;
using WUL.Localization;

namespace iTunBack.UI
{
    public partial class RegisterForm : GHostForm
    {
        //读注册管理器
        private RegisterMgr registerMgr;
        
        //保存当前窗体的标题原文
        private string srcText;

        //线路单元
        private LinkMgr linkMgr; 
        
        //窗体初始化
        public RegisterForm()
        {
            InitializeComponent();

            //初始化单元
            linkMgr = new LinkMgr();

            //得到注册管理器实例并绑定事件
            registerMgr = RegisterMgr.GetRegisterMgr();
            // The manager is a shared instance, so this handler must stay paired with the removal
            // in RegisterForm_FormClosing or the manager keeps calling into a closed form.
            registerMgr.RegisterChanged += new RegisterEventHandle(registerMgr_RegisterChanged);

            //设置人机界面
            if (registerMgr.Registered)
            {
                this.edtEmail.Text = registerMgr.Email;
                this.edtCode.Text = registerMgr.RegCode;
                this.lblInfo.Text = ML.GetText("INFO_StrRegText", "Thank you for buying iTunBack. This copy of iTunBack is licensed to:") ;
                
                // Both ReadOnly and Enabled are cleared so a licensed copy's details can be seen
                // but not edited or tabbed into.
                this.edtEmail.ReadOnly = true;
                this.edtEmail.Enabled = false;
                this.edtCode.ReadOnly = true;
                this.edtCode.Enabled = false ;

                // Register and Close sit at the same location in the designer layout, so each
                // state shows exactly one of them.
                this.btnRegister.Visible = false;
                this.btnOrder.Visible = false;
                this.btnClose.Visible = true;
                
                this.btnClose.Focus();
            }
            else
            {
                this.lblInfo.Text = ML.GetText("INFO_StrUnregText", "Register iTunBack to copy unlimited music,videos,books,ringtones and more.");
                this.btnClose.Visible = false;
                this.edtEmail.Focus();

            }
        }

        public static bool DoRegisterFormCheck(IWin32Window AOwner)
        {
            // The dialog appears only when the product is unregistered and no trial uses remain;
            // in every other case the method returns true without showing anything.
            if (!WSProductReg.Registered && WSProductReg .TimesLeft <= 0 )
            {
                RegisterForm frm = new RegisterForm();
                // With no owner there is no parent to center on, so this overrides the designer's
                // CenterParent start position.
                if (AOwner == null)  frm.StartPosition = FormStartPosition.CenterScreen;
                frm.ShowDialog(AOwner);
                frm.Close();
                // The state is read again after the dialog closes, so true means registration
                // succeeded or trial uses became available while it was open.
                return WSProductReg.Registered || WSProductReg.TimesLeft > 0;  
            }
            return true; 
        }

        public Boolean CheckEmail(string AEmail)
        {
            return Regex.IsMatch(AEmail, @"(?i)(<[^>]+>|[\w_])*@[\w.-]+\.\w+");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //如果没有注册则修改窗口标题
            srcText = this.Text;
            if (!registerMgr.Registered)
            {
                this.Text = srcText + ML.GetText("INFO_StrUnregister", "(UnRegistered)");
            }

            string AUrl = linkMgr.SupportPage;
            // The link starts where the static sentence ends: a 10-character sentence followed by
            // a 20-character URL gives LinkArea(10, 20), which replaces the range set by the
            // designer.
            int AOffset = gLLblSupportPage.Text.Length;
            gLLblSupportPage.Text += AUrl;

            gLLblSupportPage.LinkArea = new LinkArea(AOffset, AUrl.Length);
        }

        void registerMgr_RegisterChanged(object sender, RegisterEventArgs e)
        {
            // TrialDue and None produce the same UI, and any other value leaves the form
            // unchanged.
            switch (e.RegisterType)
            {
                //激活
                case RegisterType.Registered:
                    // Unlike the constructor's registered path, this branch does not refill or
                    // disable the email and code fields.
                    this.Text = srcText;
                    this.btnRegister.Visible = false;
                    this.btnOrder.Visible = false;
                    this.btnClose.Visible = true;
                    this.lblInfo.Text = ML.GetText("INFO_StrRegText", "Thank you for buying iTunBack. This copy of iTunBack is licensed to:");
                    break;
                //到期
                case RegisterType.TrialDue:
                    this.Text = srcText + ML.GetText("INFO_StrUnregister", "(UnRegistered)");
                    this.btnRegister.Visible = true;
                    this.btnOrder.Visible = true;
                    this.btnClose.Visible = false;
                    break;
                //无
                case RegisterType.None:
                    this.Text = srcText + ML.GetText("INFO_StrUnregister", "(UnRegistered)");
                    this.btnRegister.Visible = true;
                    this.btnOrder.Visible = true;
                    this.btnClose.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// 注册
        /// </summary>
        private void btnRegister_Click(object sender, EventArgs e)
        {
            if (registerMgr.Registered) return;
            string AEmail = this.edtEmail.Text.Trim();
            string ACode = this.edtCode.Text.Trim();
            // Only the email's shape is checked here; whether the code is valid is decided by
            // DoRegistration.
            if (!CheckEmail(this.edtEmail.Text.Trim()))
            {
                using (tipsForm AMsgBox = new tipsForm(
                                ML.GetText("INFO_STR_REGFAILED", "Sorry, the email address or the registration code is not Valid.Please make sure you enter the requested information exactly as it was sent to you and then try again."),
                                ML.GetText("INFO_StrTipsTitle", "Syromex iTunBack"),
                                "ImgWarning"))
                {
                    AMsgBox.TextLines = 4;
                    AMsgBox.MsgBoxButtons = MessageBoxButtons.OK;
                    AMsgBox.ReSetFormHeight();
                    AMsgBox.ShowDialog(this);
                }
                this.edtEmail.Focus();  
            }
            else
            {
                // The middle argument is always empty when called from this form.
                if (registerMgr.DoRegistration(AEmail, string.Empty, ACode))
                {
                    LinkMgr ALinkMgr = new LinkMgr();
                    ALinkMgr.RegJumpURL();

                    // On a modal form, setting DialogResult closes it and makes ShowDialog return
                    // OK; a modeless form has to be closed explicitly.
                    if (this.Modal) this.DialogResult = DialogResult.OK;
                    else this.Close();
                }
                else
                {
                    using (tipsForm AMsgBox = new tipsForm(
                                    ML.GetText("INFO_STR_REGFAILED", "Sorry, the email address or the registration code is not Valid.Please make sure you enter the requested information exactly as it was sent to you and then try again."),
                                    ML.GetText("INFO_StrTipsTitle", "Syromex iTunBack"),
                                    "ImgWarning"))
                    {
                        AMsgBox.TextLines = 4;
                        AMsgBox.MsgBoxButtons = MessageBoxButtons.OK;
                        AMsgBox.ReSetFormHeight();
                        AMsgBox.ShowDialog(this);
                    }
                }
            }
        }

        private void btnOrder_Click(object sender, EventArgs e)
        {
            string AUrl = linkMgr.OrderPage;
            CommonTools.OpenUrl(AUrl, false);
        }

        private void RegisterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Removing a newly built delegate works because delegates compare equal by their
            // target and method.
            registerMgr.RegisterChanged -= new RegisterEventHandle(registerMgr_RegisterChanged);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void gLLblSupportPage_LinkClicked(object sender, GLinkLabelLinkClickedEventArgs e)
        {
            string AUrl = linkMgr.SupportPage;
            CommonTools.OpenUrl(AUrl, false);
        }
    }
}
