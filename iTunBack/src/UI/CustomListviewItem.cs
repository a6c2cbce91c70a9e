/*
 * A two-column list row that splits its width between a name cell and an info cell; write-only
 * properties set the text and a shared tooltip on the labels filling those cells.
 */
using WUL.Ctrls;

namespace iTunBack.UI 
{
    public partial class CustomListviewItem : GCustomListViewItem
    {
        #region 构造方法
        /// <summary>
        /// 构造方法
        /// </summary>
        public CustomListviewItem()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent, which sets Width to 593; integer math gives 593 * 1
            // / 4 = 148 for the name cell and leaves 445 for the info cell.
            lviMediaName.Width = this.Width * 1 / 4;//歌曲名列占窗口宽度的比例
            lviMediaInfo.Width = this.Width - lviMediaName.Width;//媒体信息列占窗口宽度的比例
        } 
        #endregion

        #region 属性
        public string MediaName
        {
            set { this.lbMediaName.Text = value; }
        }
        public string MediaInfo
        {
            set { this.lbMediaInfo.Text = value; }
        }
        public string ToolTip
        {
            set 
            {
                this.lbMediaName.ToolTip = value;
                this.lbMediaInfo.ToolTip = value;
            }
        }
        #endregion
    }
}
