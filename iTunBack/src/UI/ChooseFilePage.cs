/*
 * Shows the current device, with one checkable row for each non-empty category, and starts a
 * backup. OnChangeDeviceRefresh stores the device and starts a background loader. The loader waits
 * on the main form's iTunesCheckEvent, collects the media, book and ringtone albums, and sends
 * them to ShowAlbums on the UI thread with BeginInvoke. Meanwhile tScanning animates the scanning
 * text. Row checkbox changes call RefreshTotal. Backup, change-device and mouse clicks reach the
 * host through events.
 */
namespace iTunBack.UI
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Threading;
	using System.Windows.Forms;
	using WUL.Ctrls;
	using WUL.Localization;
	using iTunBack.iTransferMgr;
	using iTunBack.Common.Config;
	using iTunBack.Common.UtilityTools;

	/// <summary>
	/// The point is the change-device button's location converted to screen coordinates.
	/// </summary>
	public delegate void ChangeDeviceEvent(Point pt);

	/// <summary>
	/// 选择文件界面：显示当前设备的图片和名字，每个有文件的分类一行（勾选后备份），已选的总数和大小，
	/// 切换设备按钮和备份按钮
	/// </summary>
	public class ChooseFilePage : GUserControl
	{
		private GImage ImgDevice;
		private GLabel lbDeviceName;
		private GButton btnChangeDevice;
		private GLabel lbDeviceTip;
		private GImage ImgTopLine;
		private GImage ImgBottonLine;
		private GPanel pnlAlbums;
		private GLabel lbScanning;
		private GLabel lbTotal;
		private GButton btnBackup;
		private System.Windows.Forms.Timer tScanning;
		private System.ComponentModel.IContainer components = null;

		private Transfer transfer;
		private AppleDevice device;
		private RegisterMgr registerMgr;
		/// <summary>
		/// Tick counter for the scanning text. It is reset to 0 on each refresh and taken modulo 3.
		/// </summary>
		private int pointCount = 0;

		public event ConnectionHandler OnChangeDeviceEvent;
		public event BackupFilesEvent OnBackupFilesEvent;
		public event ChangeDeviceEvent OnChangeDeviceEventdelegate;
		public event MouseEventHandler MouseClickEvent;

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
			this.ImgDevice = new GImage();
			this.lbDeviceName = new GLabel();
			this.btnChangeDevice = new GButton();
			this.lbDeviceTip = new GLabel();
			this.ImgTopLine = new GImage();
			this.ImgBottonLine = new GImage();
			this.pnlAlbums = new GPanel();
			this.lbScanning = new GLabel();
			this.lbTotal = new GLabel();
			this.btnBackup = new GButton();
			this.tScanning = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ImgDevice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ImgTopLine)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ImgBottonLine)).BeginInit();
			this.SuspendLayout();
			// 
			// ImgDevice
			// 
			this.ImgDevice.Location = new System.Drawing.Point(5, 44);
			this.ImgDevice.Name = "ImgDevice";
			this.ImgDevice.Size = new System.Drawing.Size(199, 236);
			this.ImgDevice.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.ImgDevice.TabStop = false;
			// 
			// lbDeviceName
			// 
			this.lbDeviceName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbDeviceName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
			this.lbDeviceName.Location = new System.Drawing.Point(5, 291);
			this.lbDeviceName.Name = "lbDeviceName";
			this.lbDeviceName.Size = new System.Drawing.Size(199, 30);
			this.lbDeviceName.TabStop = false;
			this.lbDeviceName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnChangeDevice
			// 
			this.btnChangeDevice.BackgroundSkin = "Button3";
			this.btnChangeDevice.Location = new System.Drawing.Point(45, 326);
			this.btnChangeDevice.Name = "btnChangeDevice";
			this.btnChangeDevice.Size = new System.Drawing.Size(120, 26);
			this.btnChangeDevice.TabIndex = 1;
			this.btnChangeDevice.Text = "Change device";
			this.btnChangeDevice.Visible = false;
			this.btnChangeDevice.Click += new System.EventHandler(this.btnChangeDevice_Click);
			// 
			// lbDeviceTip
			// 
			this.lbDeviceTip.AutoEllipsis = true;
			this.lbDeviceTip.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbDeviceTip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(165)))), ((int)(((byte)(230)))));
			this.lbDeviceTip.Location = new System.Drawing.Point(216, 38);
			this.lbDeviceTip.Name = "lbDeviceTip";
			this.lbDeviceTip.Size = new System.Drawing.Size(430, 26);
			this.lbDeviceTip.TabStop = false;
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
			// pnlAlbums
			// 
			this.pnlAlbums.AutoScroll = true;
			this.pnlAlbums.BackColor = System.Drawing.Color.Transparent;
			this.pnlAlbums.Location = new System.Drawing.Point(216, 84);
			this.pnlAlbums.Name = "pnlAlbums";
			this.pnlAlbums.Size = new System.Drawing.Size(430, 213);
			this.pnlAlbums.TabStop = false;
			this.pnlAlbums.MouseClick += new MouseEventHandler(this.ChooseFilePage_MouseClick);
			// 
			// lbScanning
			// 
			this.lbScanning.AutoSize = true;
			this.lbScanning.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbScanning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
			this.lbScanning.Location = new System.Drawing.Point(240, 180);
			this.lbScanning.Name = "lbScanning";
			this.lbScanning.TabStop = false;
			this.lbScanning.Text = "Scanning and comparing items with iTunes ...";
			// 
			// lbTotal
			// 
			this.lbTotal.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbTotal.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
			this.lbTotal.Location = new System.Drawing.Point(216, 322);
			this.lbTotal.Name = "lbTotal";
			this.lbTotal.Size = new System.Drawing.Size(330, 20);
			this.lbTotal.TabStop = false;
			this.lbTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnBackup
			// 
			this.btnBackup.BackgroundSkin = "Button2";
			this.btnBackup.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnBackup.Location = new System.Drawing.Point(556, 318);
			this.btnBackup.Name = "btnBackup";
			this.btnBackup.Size = new System.Drawing.Size(90, 28);
			this.btnBackup.TabIndex = 0;
			this.btnBackup.Text = "Backup";
			this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
			// 
			// tScanning
			// 
			this.tScanning.Interval = 300;
			this.tScanning.Tick += new System.EventHandler(this.tScanning_Tick);
			// 
			// ChooseFilePage
			// 
			this.GControls.Add(this.ImgDevice);
			this.GControls.Add(this.lbDeviceName);
			this.GControls.Add(this.btnChangeDevice);
			this.GControls.Add(this.lbDeviceTip);
			this.GControls.Add(this.ImgTopLine);
			this.GControls.Add(this.ImgBottonLine);
			this.GControls.Add(this.pnlAlbums);
			this.GControls.Add(this.lbScanning);
			this.GControls.Add(this.lbTotal);
			this.GControls.Add(this.btnBackup);
			this.Name = "ChooseFilePage";
			this.Size = new System.Drawing.Size(705, 395);
			((System.ComponentModel.ISupportInitialize)(this.ImgDevice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ImgTopLine)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ImgBottonLine)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Only the button texts are set here; a device and its albums appear once
		/// OnChangeDeviceRefresh is called.
		/// </summary>
		public ChooseFilePage(Transfer transfer)
		{
			InitializeComponent();
			this.transfer = transfer;
			this.registerMgr = RegisterMgr.GetRegisterMgr();
			this.btnChangeDevice.Text = ML.GetText("INFO_StrChangeDevice", "Change device");
			this.btnBackup.Text = ML.GetText("INFO_StrBackup", "Backup");
		}

		/// <summary>
		/// 多于一种设备时显示切换设备按钮
		/// </summary>
		public void DisplayChangeDeviceBtn(bool visible, ConnectionEventArgs e)
		{
			// Only the visibility flag is used; e is ignored.
			this.btnChangeDevice.Visible = visible;
		}

		/// <summary>
		/// 显示 e 中的设备并重新加载它的分类。备份完成后（IsReScan）先重新读取设备，使刚备份的文件显示为已在 iTunes 中。
		/// The lists load on a worker thread while the scanning text runs.
		/// </summary>
		public void OnChangeDeviceRefresh(ConnectionEventArgs e)
		{
			AppleDevice appleDevice = e.AppleDevice;
			this.device = appleDevice;
			this.ImgDevice.SkinName = PrjConst.GetDeviceLargeSkinName(appleDevice.Info.TypeName);
			this.lbDeviceName.Text = appleDevice.Title.optimizeStr("...", 25, 8);
			this.lbDeviceTip.Text = string.Format(ML.GetText("INFO_devicetip", PrjConst.devicetip), appleDevice.Title);
			ClearAlbums();
			// Backup stays disabled until ShowAlbums has built the rows for this device.
			this.btnBackup.Enabled = false;
			this.pointCount = 0;
			this.lbScanning.Visible = true;
			this.tScanning.Start();
			// The loader uses the captured appleDevice, not this.device, so a later refresh for
			// another device does not change what this thread reads.
			Thread loader = new Thread(delegate()
			{
				List<DeviceFileAlbumItem> albums = new List<DeviceFileAlbumItem>();
				try
				{
					// One scan at a time: the main window's event starts signalled.
					iTunbackMainForm.iTunesCheckEvent.WaitOne();
					// IsReScan is cleared only after ReInitAlbum returns, so if it throws, the
					// flag stays set and the next refresh re-reads again.
					if (iTunbackMainForm.IsReScan)
					{
						appleDevice.ReInitAlbum();
						iTunbackMainForm.IsReScan = false;
					}
					albums.AddRange(appleDevice.Medias.AlbumItems);
					albums.AddRange(appleDevice.Books.AlbumItems);
					albums.AddRange(appleDevice.Ringtones.AlbumItems);
				}
				catch (Exception ex)
				{
					DebugLog.WriteString("iTunBack UI ChooseFilePage OnChangeDeviceRefresh: Exception");
					DebugLog.WriteException(ex);
				}
				finally
				{
					// Set runs in finally, so a failed load still releases the next waiting scan;
					// without it every later refresh would block.
					iTunbackMainForm.iTunesCheckEvent.Set();
				}
				// After an exception, albums may be partial or empty, and ShowAlbums still shows
				// whatever was collected.
				if (!this.IsDisposed)
				{
					this.BeginInvoke(new VoidReturnHandler(delegate() { ShowAlbums(appleDevice, albums); }));
				}
			});
			loader.IsBackground = true;
			loader.Start();
		}

		/// <summary>
		/// 当前设备已断开：清除设备图片、名字和分类
		/// </summary>
		public void ChangeDeviceRefreshUI()
		{
			// With device null, a pending ShowAlbums for the old device returns early and
			// RefreshTotal does nothing.
			this.device = null;
			this.ImgDevice.SkinName = string.Empty;
			this.lbDeviceName.Text = string.Empty;
			this.lbDeviceTip.Text = string.Empty;
			this.tScanning.Stop();
			this.lbScanning.Visible = false;
			ClearAlbums();
		}

		private void ClearAlbums()
		{
			// Disposing a child removes it from Controls, so index 0 is always the next remaining
			// child.
			while (this.pnlAlbums.Controls.Count > 0)
			{
				this.pnlAlbums.Controls[0].Dispose();
			}
			this.lbTotal.Text = string.Empty;
		}

		/// <summary>
		/// 每个有文件的分类一行；第一行显示未注册时还可复制的数量
		/// </summary>
		private void ShowAlbums(AppleDevice appleDevice, List<DeviceFileAlbumItem> albums)
		{
			// Drops results from a loader whose device is no longer current, for example after a
			// switch or a disconnect during loading.
			if (appleDevice != this.device) return;
			this.tScanning.Stop();
			this.lbScanning.Visible = false;
			ClearAlbums();
			// top is the y of the next row; it stays 0 until the first row is placed, and that is
			// how the first shown row is found.
			int top = 0;
			foreach (DeviceFileAlbumItem album in albums)
			{
				if (album.Items.Count == 0) continue;
				DeviceAlbumItem row = new DeviceAlbumItem();
				row.Tag = album;
				row.Location = new Point(0, top);
				row.Width = this.pnlAlbums.Width - 20;
				row.AlbumName = album.Title;
				row.FileCount = album.Items.Count.ToString();
				row.ToolTips = string.Format(ML.GetText("INFO_StrAlbumTips", PrjConst.StrAlbumTips), album.Title);
				if (album.Type == DeviceFileAlbumItemType.dfaitPlaylist)
				{
					row.ImageHelpSkinName = PrjConst.ImageHelpSkinName;
					row.ImageHelpTip = ML.GetText("INFO_StrImageHelptips", PrjConst.StrImageHelptips);
					row.OnPlaylistCheckBoxValueChangedEvent += new PlaylistCheckBoxValueChangedEvent(delegate(bool isChecked)
					{
						appleDevice.NeedBackupPlaylist = isChecked;
					});
				}
				// Only the first shown row of an unregistered copy carries the trial count. For
				// example, with TimesLeft 3 the first row gets "3" and the others "-1".
				row.CanCopyCount = (top == 0 && !registerMgr.Registered) ? registerMgr.TimesLeft.ToString() : "-1";
				row.OnCheckBoxValueChangedEvent += new CheckBoxValueChangedEvent(RefreshTotal);
				row.MouseClick += new MouseEventHandler(this.ChooseFilePage_MouseClick);
				this.pnlAlbums.GControls.Add(row);
				top += row.Height;
			}
			// The button is enabled even when no row was added; btnBackup_Click still refuses when
			// nothing is checked.
			this.btnBackup.Enabled = true;
			RefreshTotal();
		}

		/// <summary>
		/// 已选文件的数量和大小
		/// </summary>
		private void RefreshTotal()
		{
			if (this.device == null) return;
			int count = this.device.CheckItems.Count;
			long size = this.device.Medias.CheckedItemsSize + this.device.Books.CheckedItemsSize + this.device.Ringtones.CheckedItemsSize;
			// A count of exactly 1 uses the singular text; 0 or 2 uses the plural one.
			string format = count == 1 ? ML.GetText("INFO_StrTotalSize1", PrjConst.StrTotalSize1) : ML.GetText("INFO_StrTotalSize", PrjConst.StrTotalSize);
			this.lbTotal.Text = string.Format(format, count, UIHelper.GetOutPutSizeString(size));
		}

		private void tScanning_Tick(object sender, EventArgs e)
		{
			this.pointCount++;
			// The counter rises before the switch, so the first tick shows scanningtext1, then
			// scanningtext2, then scanningtext. One full cycle takes 900 ms at the 300 ms
			// interval.
			switch (this.pointCount % 3)
			{
				case 0:
					this.lbScanning.Text = ML.GetText("INFO_scanningtext", PrjConst.scanningtext);
					break;
				case 1:
					this.lbScanning.Text = ML.GetText("INFO_scanningtext1", PrjConst.scanningtext1);
					break;
				case 2:
					this.lbScanning.Text = ML.GetText("INFO_scanningtext2", PrjConst.scanningtext2);
					break;
			}
		}

		private void btnChangeDevice_Click(object sender, EventArgs e)
		{
			if (this.OnChangeDeviceEventdelegate != null)
			{
				// Converts the button's location from this page's coordinates to screen
				// coordinates.
				this.OnChangeDeviceEventdelegate(this.PointToScreen(this.btnChangeDevice.Location));
			}
		}

		/// <summary>
		/// 有选中的文件，并且已注册或还有试用次数时，开始备份
		/// </summary>
		private void btnBackup_Click(object sender, EventArgs e)
		{
			// These quick checks run before the register check, so nothing is shown when no device
			// is set or nothing is checked.
			if (this.device == null || this.device.CheckItems.Count == 0) return;
			if (!RegisterForm.DoRegisterFormCheck(this.TopContainer)) return;
			if (this.OnBackupFilesEvent != null)
			{
				this.OnBackupFilesEvent(this.device);
			}
		}

		/// <summary>
		/// The album panel and every row send clicks here, so the host gets all of them through
		/// MouseClickEvent, with sender being the clicked control.
		/// </summary>
		private void ChooseFilePage_MouseClick(object sender, MouseEventArgs e)
		{
			if (this.MouseClickEvent != null)
			{
				this.MouseClickEvent(sender, e);
			}
		}
	}
}
