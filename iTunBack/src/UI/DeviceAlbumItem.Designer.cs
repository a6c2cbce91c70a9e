namespace iTunBack.UI
{
    partial class DeviceAlbumItem
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

		#region 组件设计器生成的代码

		/// <summary> 
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.CheckBox = new WUL.Ctrls.GCheckBox();
			this.AlbumImge = new WUL.Ctrls.GImage();
			this.lbAlbumNane = new WUL.Ctrls.GLabel();
			this.lbFileCount = new WUL.Ctrls.GLabel();
			this.labelEx = new WUL.Ctrls.GLabel();
			this.labelEx1 = new WUL.Ctrls.GLabel();
			this.labelEx2 = new WUL.Ctrls.GLabel();
			this.labelLefts = new WUL.Ctrls.GLabel();
			this.labelEx3 = new WUL.Ctrls.GLabel();
			this.labelEx4 = new WUL.Ctrls.GLabel();
			this.Imghelp = new WUL.Ctrls.GButton();
			((System.ComponentModel.ISupportInitialize)(this.AlbumImge)).BeginInit();
			this.SuspendLayout();
			// 
			// CheckBox
			// 
			this.CheckBox.Location = new System.Drawing.Point(8, 6);
			this.CheckBox.Name = "CheckBox";
			this.CheckBox.Size = new System.Drawing.Size(20, 14);
			this.CheckBox.TabIndex = 0;
			this.CheckBox.TabStop = true;
			this.CheckBox.Click += new System.EventHandler(this.CheckBox_Click);
			// 
			// AlbumImge
			// 
			this.AlbumImge.Location = new System.Drawing.Point(32, 5);
			this.AlbumImge.Name = "AlbumImge";
			this.AlbumImge.Size = new System.Drawing.Size(16, 16);
			this.AlbumImge.TabStop = false;
			// 
			// lbAlbumNane
			// 
			this.lbAlbumNane.AutoSize = true;
			this.lbAlbumNane.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lbAlbumNane.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
			this.lbAlbumNane.Location = new System.Drawing.Point(54, 6);
			this.lbAlbumNane.Name = "lbAlbumNane";
			this.lbAlbumNane.Size = new System.Drawing.Size(81, 15);
			this.lbAlbumNane.TabStop = false;
			this.lbAlbumNane.Text = "voice memos";
			this.lbAlbumNane.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbFileCount
			// 
			this.lbFileCount.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lbFileCount.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
			this.lbFileCount.Location = new System.Drawing.Point(135, 6);
			this.lbFileCount.Name = "lbFileCount";
			this.lbFileCount.Size = new System.Drawing.Size(52, 14);
			this.lbFileCount.TabStop = false;
			this.lbFileCount.Text = "10000";
			this.lbFileCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelEx
			// 
			this.labelEx.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.labelEx.Location = new System.Drawing.Point(186, 6);
			this.labelEx.Name = "labelEx";
			this.labelEx.Size = new System.Drawing.Size(12, 14);
			this.labelEx.TabStop = false;
			this.labelEx.Text = "(";
			this.labelEx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelEx.Visible = false;
			// 
			// labelEx1
			// 
			this.labelEx1.AutoSize = true;
			this.labelEx1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.labelEx1.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
			this.labelEx1.Location = new System.Drawing.Point(193, 6);
			this.labelEx1.Name = "labelEx1";
			this.labelEx1.Size = new System.Drawing.Size(79, 15);
			this.labelEx1.TabStop = false;
			this.labelEx1.Text = "Trial Version:";
			this.labelEx1.Visible = false;
			// 
			// labelEx2
			// 
			this.labelEx2.AutoSize = true;
			this.labelEx2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.labelEx2.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
			this.labelEx2.Location = new System.Drawing.Point(268, 6);
			this.labelEx2.Name = "labelEx2";
			this.labelEx2.Size = new System.Drawing.Size(102, 15);
			this.labelEx2.TabStop = false;
			this.labelEx2.Text = "you can only copy";
			this.labelEx2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelEx2.Visible = false;
			// 
			// labelLefts
			// 
			this.labelLefts.AutoSize = true;
			this.labelLefts.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.labelLefts.ForeColor = System.Drawing.Color.Red;
			this.labelLefts.Location = new System.Drawing.Point(371, 6);
			this.labelLefts.Name = "labelLefts";
			this.labelLefts.Size = new System.Drawing.Size(35, 15);
			this.labelLefts.TabStop = false;
			this.labelLefts.Text = "1000";
			this.labelLefts.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelLefts.Visible = false;
			// 
			// labelEx3
			// 
			this.labelEx3.AutoSize = true;
			this.labelEx3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.labelEx3.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
			this.labelEx3.Location = new System.Drawing.Point(407, 6);
			this.labelEx3.Name = "labelEx3";
			this.labelEx3.Size = new System.Drawing.Size(42, 15);
			this.labelEx3.TabStop = false;
			this.labelEx3.Text = "songs";
			this.labelEx3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelEx3.Visible = false;
			// 
			// labelEx4
			// 
			this.labelEx4.AutoSize = true;
			this.labelEx4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.labelEx4.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
			this.labelEx4.Location = new System.Drawing.Point(444, 6);
			this.labelEx4.Name = "labelEx4";
			this.labelEx4.Size = new System.Drawing.Size(11, 15);
			this.labelEx4.TabStop = false;
			this.labelEx4.Text = ")";
			this.labelEx4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelEx4.Visible = false;
			// 
			// Imghelp
			// 
			this.Imghelp.BackgroundSkin = "BtnHelp";
			this.Imghelp.Location = new System.Drawing.Point(113, 5);
			this.Imghelp.Name = "Imghelp";
			this.Imghelp.Size = new System.Drawing.Size(16, 16);
			this.Imghelp.TabStop = false;
			this.Imghelp.Visible = false;
			// 
			// DeviceAlbumItem
			// 
			this.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
			this.GControls.Add(this.CheckBox);
			this.GControls.Add(this.AlbumImge);
			this.GControls.Add(this.lbAlbumNane);
			this.GControls.Add(this.lbFileCount);
			this.GControls.Add(this.labelEx);
			this.GControls.Add(this.labelEx1);
			this.GControls.Add(this.labelEx2);
			this.GControls.Add(this.labelLefts);
			this.GControls.Add(this.labelEx3);
			this.GControls.Add(this.labelEx4);
			this.GControls.Add(this.Imghelp);
			this.Name = "DeviceAlbumItem";
			this.Size = new System.Drawing.Size(191, 26);
			((System.ComponentModel.ISupportInitialize)(this.AlbumImge)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		#endregion

		private WUL.Ctrls.GCheckBox CheckBox;
		private WUL.Ctrls.GImage AlbumImge;
		private WUL.Ctrls.GLabel lbAlbumNane;
		private WUL.Ctrls.GLabel lbFileCount;
		private WUL.Ctrls.GLabel labelEx;
		private WUL.Ctrls.GLabel labelEx1;
		private WUL.Ctrls.GLabel labelEx2;
		private WUL.Ctrls.GLabel labelLefts;
        private WUL.Ctrls.GLabel labelEx3;
        private WUL.Ctrls.GLabel labelEx4;
        private WUL.Ctrls.GButton Imghelp;
    }
}
