/*
 * Shows a welcome screen telling the user it is now safe to connect a device, with an animated
 * "Detecting device" label below. Each time the page becomes visible, a 300 ms timer restarts. The
 * timer adds dots to the label, and after about 30 seconds it swaps the label for a "Cannot detect
 * your device?" link. Clicking that link opens a modal dialog over a masked main form and hands it
 * the Transfer value assigned from outside.
 */
namespace iTunBack.UI
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using WUL.Ctrls;
	using iTunBack.iTransferMgr;
	using WUL.Animation;
	using WUL.Localization;

	public class WelComePage : GUserControl
	{
		private GImage ImgConnect;
		private GLinkLabel lklbcannotdetectdevice;
		private GLabel lbinfo2;
		private GImage gImage2;
		private GImage gImage3;
		private GImage ImgTopLine;
		private GImage ImgBottonLine;
		private GButton BtnHelp;
		private GLabel lbDetectDevice;
		/// <summary>
		/// Drives both the dot animation and the timeout; it runs only while the page is visible.
		/// </summary>
		private System.Windows.Forms.Timer tDetectDevice;
		private GLinkLabel lkInfo;
		/// <summary>
		/// Assigned through the Transfer property and used only when building the cannot-detect
		/// dialog.
		/// </summary>
		private Transfer transfer;
		/// <summary>
		/// 每次显示都应该是从0开始检测的
		/// </summary>
		int pointCount = 0;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{

			this.components = new System.ComponentModel.Container();
			ImgConnect = new GImage();
			lklbcannotdetectdevice = new GLinkLabel();
			lbinfo2 = new GLabel();
			gImage2 = new GImage();
			gImage3 = new GImage();
			ImgTopLine = new GImage();
			ImgBottonLine = new GImage();
			BtnHelp = new GButton();
			lbDetectDevice = new GLabel();
			tDetectDevice = new System.Windows.Forms.Timer(this.components);
			lkInfo = new GLinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.ImgConnect)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gImage2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gImage3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ImgTopLine)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ImgBottonLine)).BeginInit();
			this.SuspendLayout();
			// 
			// ImgConnect
			// 
			this.ImgConnect.ClipToBounds = false;
			this.ImgConnect.Location = new System.Drawing.Point(79, 126);
			this.ImgConnect.Name = "ImgConnect";
			this.ImgConnect.Size = new System.Drawing.Size(88, 158);
			this.ImgConnect.SkinName = "ImgConnect";
			this.ImgConnect.TabStop = false;
			// 
			// lklbcannotdetectdevice
			// 
			this.lklbcannotdetectdevice.AutoSize = true;
			this.lklbcannotdetectdevice.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lklbcannotdetectdevice.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
			this.lklbcannotdetectdevice.Location = new System.Drawing.Point(240, 224);
			this.lklbcannotdetectdevice.Name = "lklbcannotdetectdevice";
			this.lklbcannotdetectdevice.Size = new System.Drawing.Size(154, 15);
			this.lklbcannotdetectdevice.TabIndex = 0;
			this.lklbcannotdetectdevice.TabStop = true;
			this.lklbcannotdetectdevice.Text = "Cannot detect your device?";
			this.lklbcannotdetectdevice.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			this.lklbcannotdetectdevice.Click += new System.EventHandler(this.lklbcannotdetectdevice_Click);
			// 
			// lbinfo2
			// 
			this.lbinfo2.AutoSize = true;
			this.lbinfo2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbinfo2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
			this.lbinfo2.Location = new System.Drawing.Point(266, 126);
			this.lbinfo2.Name = "lbinfo2";
			this.lbinfo2.Size = new System.Drawing.Size(187, 15);
			this.lbinfo2.TabStop = false;
			this.lbinfo2.Text = "iTunes status: auto sync disabled";
			this.lbinfo2.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			this.lbinfo2.UseCompatibleTextRendering = true;
			// 
			// gImage2
			// 
			this.gImage2.Location = new System.Drawing.Point(242, 125);
			this.gImage2.Name = "gImage2";
			this.gImage2.Size = new System.Drawing.Size(16, 16);
			this.gImage2.SkinName = "ImgFace";
			this.gImage2.TabStop = false;
			// 
			// gImage3
			// 
			this.gImage3.Location = new System.Drawing.Point(242, 159);
			this.gImage3.Name = "gImage3";
			this.gImage3.Size = new System.Drawing.Size(40, 38);
			this.gImage3.SkinName = "ImgCheck";
			this.gImage3.TabStop = false;
			// 
			// ImgTopLine
			// 
			this.ImgTopLine.Location = new System.Drawing.Point(216, 67);
			this.ImgTopLine.Name = "ImgTopLine";
			this.ImgTopLine.Size = new System.Drawing.Size(430, 17);
			this.ImgTopLine.SkinName = "ImgTopLine";
			this.ImgTopLine.TabStop = false;
			// 
			// ImgBottonLine
			// 
			this.ImgBottonLine.Location = new System.Drawing.Point(216, 297);
			this.ImgBottonLine.Name = "ImgBottonLine";
			this.ImgBottonLine.Size = new System.Drawing.Size(430, 17);
			this.ImgBottonLine.SkinName = "ImgBottonLine";
			this.ImgBottonLine.TabStop = false;
			// 
			// BtnHelp
			// 
			this.BtnHelp.BackgroundSkin = "BtnHelp2";
			this.BtnHelp.Location = new System.Drawing.Point(463, 125);
			this.BtnHelp.Name = "BtnHelp";
			this.BtnHelp.Size = new System.Drawing.Size(16, 16);
			this.BtnHelp.TabIndex = 0;
			this.BtnHelp.ToolTip = "iTunBack has prevented iTunes from automatic syncing with iPod, iPhone and iPad.";
			// 
			// lbDetectDevice
			// 
			this.lbDetectDevice.AutoSize = true;
			this.lbDetectDevice.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbDetectDevice.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
			this.lbDetectDevice.Location = new System.Drawing.Point(240, 224);
			this.lbDetectDevice.Name = "lbDetectDevice";
			this.lbDetectDevice.Size = new System.Drawing.Size(96, 15);
			this.lbDetectDevice.TabStop = false;
			this.lbDetectDevice.Text = "Detecting device";
			this.lbDetectDevice.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			this.lbDetectDevice.UseCompatibleTextRendering = true;
			// 
			// tDetectDevice
			// 
			this.tDetectDevice.Interval = 300;
			this.tDetectDevice.Tick += new System.EventHandler(this.tDetectDevice_Tick);
			// 
			// lkInfo
			// 
			this.lkInfo.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lkInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
			this.lkInfo.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.lkInfo.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.lkInfo.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(230)))));
			this.lkInfo.Location = new System.Drawing.Point(288, 159);
			this.lkInfo.Name = "lkInfo";
			this.lkInfo.Size = new System.Drawing.Size(358, 51);
			this.lkInfo.TabStop = false;
			this.lkInfo.Text = "It is now safe to connect your iPod, iPhone or iPad.";
			this.lkInfo.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			this.lkInfo.UseCompatibleTextRendering = true;
			//
			// WelComePage
			// 
			this.GControls.Add(this.ImgConnect);
			this.GControls.Add(this.lklbcannotdetectdevice);
			this.GControls.Add(this.lbinfo2);
			this.GControls.Add(this.gImage2);
			this.GControls.Add(this.gImage3);
			this.GControls.Add(this.ImgTopLine);
			this.GControls.Add(this.ImgBottonLine);
			this.GControls.Add(this.BtnHelp);
			this.GControls.Add(this.lbDetectDevice);
			this.GControls.Add(this.lkInfo);
			this.Name = "WelComePage";
			this.Size = new System.Drawing.Size(705, 395);
			this.VisibleChanged += new System.EventHandler(this.WelComePage_VisibleChanged);
			((System.ComponentModel.ISupportInitialize)(this.ImgConnect)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gImage2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gImage3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ImgTopLine)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ImgBottonLine)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.ComponentModel.IContainer components = null;

		public WelComePage()
		{
			InitializeComponent();
			// Places the help button 10 pixels after the status label, so it follows the label's
			// width.
			this.BtnHelp.Left = this.lbinfo2.Left + this.lbinfo2.Width + 10;
		}

		private void lklbcannotdetectdevice_Click(object sender, EventArgs e)
		{
			// The mask covers the main form for as long as the dialog is open. The using block
			// disposes the dialog after it closes.
			using (CannotDetectDeviceForm frm = new CannotDetectDeviceForm(transfer))
			{
				(this.TopContainer as iTunbackMainForm).ShowMask();
				frm.ShowDialog(this);
				(this.TopContainer as iTunbackMainForm).HideMask();
			}
		}

		public Transfer Transfer
		{
			get
			{
				return this.transfer;
			}
			set
			{
				this.transfer = value;
			}
		}

		private void tDetectDevice_Tick(object sender, EventArgs e)
		{
			this.pointCount++;
			// At 300 ms per tick, 100 ticks is about 30 seconds before the "Cannot detect" link
			// replaces the animated label. The text below is still set on this last tick.
			if (this.pointCount >= 100)
			{
				// The link and the label share the point (240, 224), so toggling their visibility
				// swaps them in place.
				this.lklbcannotdetectdevice.Visible = true;
				this.lbDetectDevice.Visible = false;
				tDetectDevice.Enabled = false;
				tDetectDevice.Stop();
			}
			// Cycles zero to three trailing dots; the first tick after a reset shows one dot.
			switch (this.pointCount % 4)
			{
				case 0:
					this.lbDetectDevice.Text = ML.GetText("INFO_StrDetectDevice", "Detecting device");
					break;
				case 1:
					this.lbDetectDevice.Text = ML.GetText("INFO_StrDetectDevice1", "Detecting device.");
					break;
				case 2:
					this.lbDetectDevice.Text = ML.GetText("INFO_StrDetectDevice2", "Detecting device..");
					break;
				case 3:
					this.lbDetectDevice.Text = ML.GetText("INFO_StrDetectDevice3", "Detecting device...");
					break;
			}
			// Repaints now so each dot step shows without waiting for the message loop.
			this.Update();
		}

		private void WelComePage_VisibleChanged(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				// Restarting from zero gives each showing a full 30-second wait before the link
				// appears.
				this.pointCount = 0;
                this.lklbcannotdetectdevice.Visible = false;
				this.lbDetectDevice.Visible = true;
				this.tDetectDevice.Enabled = true;
				this.tDetectDevice.Start();

				if (this.lkInfo.Text != "")
				{
					// Clearing first stops repeated showings from adding duplicate links. In the
					// default text, "safe" starts at index 10 with length 4.
					this.lkInfo.Links.Clear();
					this.lkInfo.Links.Add(
						this.lkInfo.Text.IndexOf(ML.GetText("INFO_StrSafe", "safe")),
						ML.GetText("INFO_StrSafe", "safe").Length);
				}
			}
			else
			{
				// Stopping while hidden keeps the count from advancing off screen.
				this.tDetectDevice.Enabled = false;
				this.tDetectDevice.Stop();
			}
		}
	}
}
