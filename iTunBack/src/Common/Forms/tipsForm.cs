using System;
using System.Drawing;
using System.Windows.Forms;

namespace iTunBack.Common.Forms
{
    /// <summary>
    /// 提示框：消息、标题和图标，按 TextLines 调整窗体高度
    /// </summary>
    public class tipsForm : MsgForm
    {
        private int textLines = 3;

        public tipsForm(string msg, string title, string iconSkinName)
            : base()
        {
            this.lbMsg.Text = msg;
            this.Text = title;
            this.imageIcon.SkinName = iconSkinName;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// 消息的行数
        /// </summary>
        public int TextLines
        {
            set { textLines = value; }
        }

        public MessageBoxButtons MsgBoxButtons
        {
            set
            {
                messageboxbuttons = value;
                InitButton(value);
                InitBtnLocation();
            }
        }

        /// <summary>
        /// Makes the form tall enough for TextLines lines beside the icon, then puts the buttons back at
        /// the bottom, since InitBtnLocation placed them from the old client size.
        /// </summary>
        public void ReSetFormHeight()
        {
            int contentHeight = Math.Max(this.imageIcon.Bottom, this.lbMsg.Top + textLines * this.lbMsg.Font.Height) + 11;
            this.ClientSize = new Size(this.ClientSize.Width, contentHeight + this.Padding.Bottom);
            if (btns == null) return;
            int btnNum = 0;
            foreach (WUL.Ctrls.GButton button in btns)
            {
                btnNum++;
                button.Location = new Point(this.ClientSize.Width - 8 - btnNum * 80, this.ClientSize.Height - 29);
            }
        }
    }
}
