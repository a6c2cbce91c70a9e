/*
 * Shows a skinned modal message box that takes the same MessageBoxButtons and MessageBoxIcon
 * values as the standard MessageBox. A ShowMsg call records the button style and has InitButton
 * build a new btns array. It then sets the title and message text, lets InitBtnLocation place and
 * wire those buttons, picks the icon skin through InitImageIcon and shows the form modally. Each
 * button's click runs Button_Click, which turns the button's Name into the DialogResult that
 * ShowMsg returns. The "Don't show this message again" box is visible only through the bool
 * constructor, is cleared on load and is read afterwards through CheckBoxChecked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WUL.Localization;
using WUL.Skins;
using WUL.Ctrls;

namespace iTunBack.Common.Forms
{
    /// <summary>
    /// The client area is 402 by 170 with 30 pixels of bottom padding, so the docked pnlContent
    /// holding the icon and message is 140 high. That leaves a strip at the bottom for the buttons
    /// and the check box.
    /// </summary>
    public class MsgForm : WUL.Ctrls.GHostForm
    {
        #region variant

        public GImage imageIcon;
        public WUL.Ctrls.GPanel pnlContent;
        public WUL.Ctrls.GCheckBox chbxShow;
        public WUL.Ctrls.GLabel lbMsg;

        /// <summary>
        /// the buttons in this Message form
        /// </summary>
        protected WUL.Ctrls.GButton[] btns;

        /// <summary>
        /// the message box form style, include OK,Cancel,OKCancel,etc.
        /// </summary>
        protected System.Windows.Forms.MessageBoxButtons messageboxbuttons;

        #endregion

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so the null check keeps disposal from
            // failing and leaves the rest to the base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsgForm));
            this.imageIcon = new WUL.Ctrls.GImage();
            this.pnlContent = new WUL.Ctrls.GPanel();
            this.lbMsg = new WUL.Ctrls.GLabel();
            this.chbxShow = new WUL.Ctrls.GCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.imageIcon)).BeginInit();
            ((WUL.Ctrls.GScrollableControl)(this.pnlContent)).SuspendLayout();
            this.SuspendLayout();
            // 
            // imageIcon
            // 
            this.imageIcon.BackColor = System.Drawing.Color.Transparent;
            this.imageIcon.ErrorImage = ((System.Drawing.Image)(resources.GetObject("imageIcon.ErrorImage")));
            this.imageIcon.InitialImage = ((System.Drawing.Image)(resources.GetObject("imageIcon.InitialImage")));
            this.imageIcon.Location = new System.Drawing.Point(29, 11);
            this.imageIcon.Name = "imageIcon";
            this.imageIcon.Size = new System.Drawing.Size(70, 70);
            this.imageIcon.SkinName = "InfoImage";
            this.imageIcon.TabIndex = 0;
            this.imageIcon.TabStop = false;
            // 
            // pnlContent
            // 
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.GControls.Add(this.imageIcon);
            this.pnlContent.GControls.Add(this.lbMsg);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(402, 140);
            this.pnlContent.TabIndex = 0;
            this.pnlContent.TabStop = false;
            // 
            // lbMsg
            // 
            this.lbMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbMsg.AutoSize = false;
            this.lbMsg.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbMsg.Location = new System.Drawing.Point(105, 11);
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.Size = new System.Drawing.Size(287, 115);
            this.lbMsg.TabIndex = 1;
            this.lbMsg.TabStop = false;
            this.lbMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chbxShow
            // 
            this.chbxShow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chbxShow.Location = new System.Drawing.Point(21, 146);
            this.chbxShow.Name = "chbxShow";
            this.chbxShow.Size = new System.Drawing.Size(174, 17);
            this.chbxShow.TabIndex = 0;
            this.chbxShow.TabStop = true;
            this.chbxShow.Text = "Don\'t show this message again";
            this.chbxShow.Visible = false;
            // 
            // MsgForm
            // 
            this.AllowTransparency = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(402, 170);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.FullSkin = true;
            this.GControls.Add(this.pnlContent);
            this.GControls.Add(this.chbxShow);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MsgForm";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 30);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.StateTransition.AnimateType = ((WUL.Forms.WindowStateChangeAnimateType)(1));
            this.Text = "Message";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.MsgForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.imageIcon)).EndInit();
            ((WUL.Ctrls.GScrollableControl)(this.pnlContent)).ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        public MsgForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so chbxShow exists before its Visible
        /// flag is set; passing false keeps the hidden state the designer set.
        /// </summary>
        public MsgForm(bool checkBoxVisible)
            : this()
        {
            chbxShow.Visible = checkBoxVisible;
        }


        #region Properties

        /// <summary>
        /// "Don't show this message again" check box  is checked or not 
        /// </summary>
        public bool CheckBoxChecked
        {
            // Reads the live check state, so it means something only after ShowMsg returns;
            // MsgForm_Load sets it back to false when the form loads.
            get { return this.chbxShow.Checked; }
        }
        #endregion


        #region Interface

        /// <summary>
        /// show the message box with special parameter
        /// </summary>
        /// <param name="msg">message</param>
        /// <param name="title">message form title</param>
        /// <param name="btn">the button</param>
        /// <param name="icon">the icon</param>
        /// <returns>DialogResult</returns>
        public DialogResult ShowMsg(string msg, string title, System.Windows.Forms.MessageBoxButtons btn, System.Windows.Forms.MessageBoxIcon icon)
        {
            // Any exception during setup or during the modal loop is caught here and reported as
            // DialogResult.None instead of reaching the caller.
            try
            {
                messageboxbuttons = btn;
                // InitButton must run before InitBtnLocation, because InitBtnLocation iterates the
                // btns array that InitButton fills.
                this.InitButton(btn);
                this.Text = title;
                this.lbMsg.Text = msg;
                InitBtnLocation();
                InitImageIcon(icon);
                this.ShowDialog();
                // Holds the value Button_Click assigned; closing the window through its title bar
                // instead leaves the standard WinForms result for a closed modal form, Cancel.
                return this.DialogResult;
            }
            catch (Exception)
            {
                return DialogResult.None;
            }
        }

        /// <summary>
        /// reshow the message form
        /// </summary>
        ///<param name="msg">message</param>
        /// <param name="title">message form title</param>
        /// <param name="btn">the button</param>
        /// <param name="icon">the icon</param>
        /// <param name="owner">which form show the messageform this time</param>
        /// <returns>DialogResult</returns>
        public DialogResult ShowMsg(string msg, string title, System.Windows.Forms.MessageBoxButtons btn, System.Windows.Forms.MessageBoxIcon icon, System.Windows.Forms.IWin32Window owner)
        {
            try
            {
                messageboxbuttons = btn;
                this.InitButton(btn);
                this.Text = title;
                this.lbMsg.Text = msg;
                InitBtnLocation();
                InitImageIcon(icon);
                // Same steps as the overload above; the only difference is the owner window passed
                // to ShowDialog.
                this.ShowDialog(owner);
                return this.DialogResult;
            }
            catch (Exception)
            {
                return DialogResult.None;
            }
        }

        /// <summary>
        /// Init the buttons in the messageForm
        /// </summary>
        public virtual void InitBtnLocation()
        {
            // btnNum counts from 1, so entry 0 takes the rightmost slot. With the 402 by 170
            // client size each step moves 80 pixels left: x is 314, 234 and 154 for entries 0 to
            // 2, all at y 141, inside the padded bottom strip.
            int btnNum = 0;

            foreach (WUL.Ctrls.GButton button in btns)
            {
                btnNum++;
                button.Location = new Point(this.ClientSize.Width - 8 - btnNum * 80, this.ClientSize.Height - 29);
                // Every button routes through Button_Click, which maps the button's Name to the dialog
                // result.
                button.Click += new EventHandler(this.Button_Click);
                // The buttons go on the form itself rather than on pnlContent, because the bottom
                // padding keeps the docked panel out of that strip.
                this.GControls.Add(button);
            }
        }


        /// <summary>
        /// Changed the ImageIcon picture in every message emergence
        /// </summary>
        /// <param name="icon">the icon</param>
        public virtual void InitImageIcon(System.Windows.Forms.MessageBoxIcon icon)
        {
            string skinName = "InfoImage";
            // Hand also covers the Error and Stop aliases, Asterisk covers Information, and
            // Exclamation covers Warning. None and any other value keep the InfoImage default set
            // above, so only the error and question cases change the picture.
            switch (icon)
            {
                case System.Windows.Forms.MessageBoxIcon.Hand:
                    skinName = "ErrorImage";
                    break;
                case System.Windows.Forms.MessageBoxIcon.Asterisk:
                    skinName = "InfoImage";
                    break;
                case System.Windows.Forms.MessageBoxIcon.Question:
                    skinName = "QuestionImage";
                    break;
                case System.Windows.Forms.MessageBoxIcon.Exclamation:
                    skinName = "InfoImage";
                    break;
            }
            imageIcon.SkinName = skinName;
        }

        //根据不同的按钮设置返回值
        public void Button_Click(object sender, EventArgs e)
        {
            // Assigning DialogResult while the form is shown modally ends ShowDialog, so a
            // matching click also closes the dialog.
            GButton btn = (GButton)sender;
            if (btn != null)
            {
                switch (btn.Name)
                {
                    case "BtnOk":
                        this.DialogResult = DialogResult.OK;
                        break;
                    case "BtnCancel":
                        this.DialogResult = DialogResult.Cancel;
                        break;
                    case "BtnAbort":
                        this.DialogResult = DialogResult.Abort;
                        break;
                    case "BtnRetry":
                        this.DialogResult = DialogResult.Retry;
                        break;
                    case "BtnIgnore":
                        this.DialogResult = DialogResult.Ignore;
                        break;
                    case "BtnYes":
                        this.DialogResult = DialogResult.Yes;
                        break;
                    case "BtnNo":
                        this.DialogResult = DialogResult.No;
                        break;
                }
            }
        }

        /// <summary>
        /// init button in the windows form
        /// </summary>
        /// <param name="btn">message box show type</param>
        public virtual void InitButton(System.Windows.Forms.MessageBoxButtons btn)
        {
            // Arrays are filled in reverse reading order because InitBtnLocation puts btns[0] on
            // the right. OKCancel therefore reads "OK  Cancel" from left to right. The buttons of
            // an earlier showing of this form are removed first.
            if (btns != null)
                foreach (GButton oldButton in btns)
                    oldButton.Dispose();
            // Each branch allocates new GButton instances with only Name and Text set; location,
            // click wiring and parenting come later from InitBtnLocation.
            if(btn == MessageBoxButtons.OK)
            {
                btns = new GButton[1];
                btns[0] = new WUL.Ctrls.GButton();
                btns[0].Name = "BtnOk";
                btns[0].Text = "OK";
            }
            else
            {
                // Two-button styles. The Name values set below must match the cases in Button_Click, or
                // the click leaves DialogResult unchanged.
                if ((btn == System.Windows.Forms.MessageBoxButtons.OKCancel || btn == System.Windows.Forms.MessageBoxButtons.RetryCancel) || btn == System.Windows.Forms.MessageBoxButtons.YesNo)
                {
                    btns = new GButton[2];
                    btns[0] = new WUL.Ctrls.GButton();
                    btns[1] = new WUL.Ctrls.GButton();
                    // ToString on the enum value gives the member name, so these string checks
                    // pick the same case as the enum comparisons above.
                    if (btn.ToString() == "OKCancel")
                    {
                        btns[0].Text = "Cancel";
                        btns[0].Name = "BtnCancel";
                        btns[1].Text = "OK";
                        btns[1].Name = "BtnOk";
                    }
                    else if (btn.ToString() == "RetryCancel")
                    {
                        btns[0].Text = "Cancel";
                        btns[0].Name = "BtnCancel";
                        btns[1].Text = "Retry";
                        btns[1].Name = "BtnRetry";
                    }
                    else if (btn.ToString() == "YesNo")
                    {
                        btns[0].Text = "No";
                        btns[1].Text = "Yes";
                        btns[0].Name = "BtnNo";
                        btns[1].Name = "BtnYes";
                    }
                }
                else if (btn == System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore || btn == System.Windows.Forms.MessageBoxButtons.YesNoCancel)
                {
                       // Three-button styles also put index 0 on the right. YesNoCancel therefore
                       // reads Yes, No, Cancel at x 154, 234 and 314.
                       btns = new GButton[3];
                        btns[0] = new WUL.Ctrls.GButton();
                        btns[1] = new WUL.Ctrls.GButton();
                        btns[2] = new WUL.Ctrls.GButton();
                       if (btn.ToString() == "AbortRetryIgnore")
                       {
                           btns[0].Text = "Ignore";
                           btns[1].Text = "Retry";
                           btns[2].Text = "Abort";
                           btns[0].Name = "BtnIgnore";
                           btns[1].Name = "BtnRetry";
                           btns[2].Name = "BtnAbort";
                       }
                       else if (btn.ToString() == "YesNoCancel")
                       {
                           btns[0].Text = "Cancel";
                           btns[1].Text = "No";
                           btns[2].Text = "Yes";
                           btns[0].Name = "BtnCancel";
                           btns[1].Name = "BtnNo";
                           btns[2].Name = "BtnYes";
                       }
                }
            }
        }

        #endregion

        private void MsgForm_Load(object sender, EventArgs e)
        {
            // Clears any check left from an earlier use, so CheckBoxChecked reflects only the
            // current showing.
            chbxShow.Checked = false;
        }
    }
}
