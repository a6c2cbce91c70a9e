namespace iTunBack.UI 
{
    partial class CustomListviewItem
    {
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lviMediaName = new WUL.Ctrls.GCustomListViewSubItem();
            this.lviMediaInfo = new WUL.Ctrls.GCustomListViewSubItem();
            this.lbMediaName = new WUL.Ctrls.GLabel();
            this.lbMediaInfo = new WUL.Ctrls.GLabel();
            this.lviMediaName.SuspendLayout();
            this.lviMediaInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lviMediaName
            // 
            this.lviMediaName.GControls.Add(this.lbMediaName);
            this.lviMediaName.Name = "lviMediaName";
            this.lviMediaName.Text = "gCustomListViewSubItem1";
            this.lviMediaName.Width = 313;
            // 
            // lviMediaInfo
            // 
            this.lviMediaInfo.GControls.Add(this.lbMediaInfo);
            this.lviMediaInfo.Name = "lviMediaInfo";
            this.lviMediaInfo.Text = "gCustomListViewSubItem2";
            this.lviMediaInfo.Width = 260;
            // 
            // lbMediaName
            // 
            this.lbMediaName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbMediaName.Name = "lbMediaName";
            this.lbMediaName.Size = new System.Drawing.Size(313, 20);
            this.lbMediaName.TabIndex = 0;
            this.lbMediaName.TabStop = false;
            this.lbMediaName.Text = "gLabel1";
            this.lbMediaName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMediaInfo
            // 
            this.lbMediaInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbMediaInfo.Name = "lbMediaInfo";
            this.lbMediaInfo.Size = new System.Drawing.Size(260, 20);
            this.lbMediaInfo.TabIndex = 0;
            this.lbMediaInfo.TabStop = false;
            this.lbMediaInfo.Text = "gLabel1";
            this.lbMediaInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CustomListviewItem
            // 
            this.Name = "CustomListviewItem";
            this.Size = new System.Drawing.Size(593, 20);
            // 
            // ctrl 添加
            // 
            this.SubItems.Add(this.lviMediaName);
            this.SubItems.Add(this.lviMediaInfo);
            this.lviMediaName.ResumeLayout(false);
            this.lviMediaName.PerformLayout();
            this.lviMediaInfo.ResumeLayout(false);
            this.lviMediaInfo.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private WUL.Ctrls.GCustomListViewSubItem lviMediaName;
        private WUL.Ctrls.GCustomListViewSubItem lviMediaInfo;
        private WUL.Ctrls.GLabel lbMediaName;
        private WUL.Ctrls.GLabel lbMediaInfo;
        private System.ComponentModel.IContainer components = null;   //必需的设计器变量。
    }
}
