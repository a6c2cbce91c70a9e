using System.ComponentModel;

namespace iTunBack.UI 
{
    partial class DeviceListItem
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
                skinPart.Dispose();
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
            this.image = new WUL.Ctrls.GImage();
            this.lblName = new WUL.Ctrls.GLabel();
            this.imgChecked = new WUL.Ctrls.GImage();
            ((System.ComponentModel.ISupportInitialize)(this.image)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgChecked)).BeginInit();
            this.SuspendLayout();
            // 
            // image
            // 
            this.image.Name = "image";
            this.image.Size = new System.Drawing.Size(87, 102);
            this.image.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.image.TabIndex = 0;
            this.image.TabStop = false;
            // 
            // lblName
            // 
            this.lblName.AutoEllipsis = true;
            this.lblName.AutoSize = false;
            this.lblName.Font = new System.Drawing.Font("Tahoma", 8F);
            this.lblName.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.lblName.Location = new System.Drawing.Point(0, 103);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(87, 20);
            this.lblName.TabIndex = 0;
            this.lblName.TabStop = false;
            this.lblName.Text = "Name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblName.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lblName.UseCompatibleTextRendering = true;
            // 
            // imgChecked
            // 
            this.imgChecked.Location = new System.Drawing.Point(56, 77);
            this.imgChecked.Name = "imgChecked";
            this.imgChecked.Size = new System.Drawing.Size(21, 18);
            this.imgChecked.SkinName = "imgDeviceChecked";
            this.imgChecked.TabIndex = 0;
            this.imgChecked.TabStop = false;
            // 
            // DeviceListItem
            // 
            this.BackgroundSkin = "DeviceItem";
            this.GControls.Add(this.image);
            this.GControls.Add(this.lblName);
            this.GControls.Add(this.imgChecked);
            this.Name = "DeviceListItem";
            this.Size = new System.Drawing.Size(87, 123);
            this.ToolTip = "Hello World";
            ((System.ComponentModel.ISupportInitialize)(this.image)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgChecked)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private WUL.Ctrls.GImage image;
        private WUL.Ctrls.GLabel lblName;
        private WUL.Ctrls.GImage imgChecked;
    }
}
