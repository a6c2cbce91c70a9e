/*
 * Popup panel holding one list box that fills it; device items are added through the ListBox
 * property. Maxnum and Minnum only store values here, and nothing in this class reads them.
 */
using System.Windows.Forms;
using WUL.Ctrls;

namespace iTunBack.UI
{
    /// <summary>
    /// 切换设备的弹出面板：列出所有已连接的设备（DeviceListItem），点击一项即切换到该设备
    /// </summary>
    public class DeviceListBox : GPanel
    {
        private GCustomListBox listBox;
        private int maxnum;
        private int minnum;

        public DeviceListBox()
        {
            this.listBox = new GCustomListBox();
            this.listBox.Dock = DockStyle.Fill;
            // A transparent list lets the panel's own background show behind the items.
            this.listBox.BackColor = System.Drawing.Color.Transparent;
            this.listBox.Name = "listBox";
            this.listBox.Alignment = GListBoxAlignment.Left;
            this.GControls.Add(this.listBox);
        }

        /// <summary>
        /// 设备列表
        /// </summary>
        public GCustomListBox ListBox
        {
            // Returns the inner list itself, so changes made through it change the popup's
            // contents.
            get { return listBox; }
        }

        /// <summary>
        /// 最多显示的设备数
        /// </summary>
        public int Maxnum
        {
            get { return maxnum; }
            set { maxnum = value; }
        }

        /// <summary>
        /// 最少显示的设备数
        /// </summary>
        public int Minnum
        {
            get { return minnum; }
            set { minnum = value; }
        }
    }
}
