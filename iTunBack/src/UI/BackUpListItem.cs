/*
 * One row of the backup progress list, 16 pixels high. The whole row is a single docked label.
 * Text, Font and ForeColor set on the row are passed on to that label, so the row's own properties
 * decide what the label shows.
 */
using System.Drawing;
using System.Windows.Forms;
using WUL.Ctrls;

namespace iTunBack.UI
{
    /// <summary>
    /// 备份进度列表的一行：显示文件标题
    /// </summary>
    public class BackUpListItem : GCustomListItem
    {
        private GLabel lblText;

        public BackUpListItem()
        {
            this.lblText = new GLabel();
            this.lblText.Dock = DockStyle.Fill;
            this.lblText.TextAlign = ContentAlignment.MiddleLeft;
            // A long title is cut with an ellipsis instead of wrapping inside the short row.
            this.lblText.AutoEllipsis = true;
            this.lblText.TabStop = false;
            this.Height = 16;
            this.GControls.Add(this.lblText);
        }

        /// <summary>
        /// Chaining to the parameterless constructor first makes lblText exist before the Text
        /// setter writes to it.
        /// </summary>
        public BackUpListItem(string text) : this()
        {
            this.Text = text;
        }

        /// <summary>
        /// 行的文字
        /// </summary>
        public override string Text
        {
            get { return this.lblText.Text; }
            set { this.lblText.Text = value; }
        }

        protected override void OnFontChanged(System.EventArgs e)
        {
            base.OnFontChanged(e);
            this.lblText.Font = this.Font;
        }

        protected override void OnForeColorChanged(System.EventArgs e)
        {
            base.OnForeColorChanged(e);
            this.lblText.ForeColor = this.ForeColor;
        }
    }
}
