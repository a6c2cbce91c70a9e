/*
 * Shows the result of copying device files into the iTunes library: a summary line, an optional
 * list of per-file outcomes, and a link label for help. The constructor stores the task lists and
 * counts, then branches on registration. Unregistered users get a list capped by the allowed
 * count, built by initUnRegFileList and laid out by UnRegControlVisibleSet. Registered users see
 * only failed items through initRegFileList, which also chooses between an expanded and a compact
 * layout. The link label carries two links whose LinkData values, 1 and 2, lbContext1_LinkClicked
 * dispatches, and closing disposes the list items.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using iTunBack.Common;
using iTunBack.Common.Config;
using iTunBack.Common.Language;
using iTunBack.Common.UtilityTools;
using iTunBack.iTransferMgr;
using WUL.Ctrls;
using WUL.Forms;
using WUL.Localization;

namespace iTunBack.UI
{
	public class BackupCompletedForm : GHostForm
	{
		private System.ComponentModel.IContainer components = null;

		private GLabel lbSuccess;

		private GButton btnOK;

		private GImage img;

		private iTunBack.Common.Forms.GCustomListViewEx clvFilelist;

		private GHeader.GHeaderItem HDMediaName;

		private GHeader.GHeaderItem HDMediaInfo;

		private GLinkLabel lbContext1;

		private AppleDeviceManager appleDeviceManager;

		private List<object> filelists;

		private List<object> backupfailedList;

		private AppleDevice appledevice;

		private int backupSucCount = 0;

		private RegisterMgr registerMgr;

		/// <summary>
		/// Cap on how many succeeded entries the unregistered list shows; the constructor replaces
		/// the default 20 with unregcount.
		/// </summary>
		private int UnregCanBackupfileCunt = 20;

		/// <summary>
		/// Scales heights designed at 96 DPI, e.g. at 120 DPI the height 337 becomes 337 * 120 / 96
		/// = 421.
		/// </summary>
		private int pixelsPerInch = SkinUtils.PixelsPerInch;

		private bool IsCancel;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lbSuccess = new GLabel();
			this.btnOK = new GButton();
			this.img = new GImage();
			this.lbContext1 = new GLinkLabel();
			this.clvFilelist = new iTunBack.Common.Forms.GCustomListViewEx();
			this.HDMediaName = new GHeader.GHeaderItem();
			this.HDMediaInfo = new GHeader.GHeaderItem();
			((System.ComponentModel.ISupportInitialize)this.img).BeginInit();
			base.SuspendLayout();
			this.lbSuccess.Font = new Font("Arial", 9f);
			this.lbSuccess.ForeColor = Color.FromArgb(111, 111, 111);
			this.lbSuccess.Location = new Point(75, 24);
			this.lbSuccess.Margin = new Padding(4, 4, 4, 4);
			this.lbSuccess.Name = "lbSuccess";
			this.lbSuccess.Size = new Size(399, 46);
			this.lbSuccess.TabIndex = 0;
			this.lbSuccess.TabStop = false;
			this.lbSuccess.Text = "gLabel1";
			this.lbSuccess.TextAlign = ContentAlignment.MiddleLeft;
			this.btnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.btnOK.BackgroundSkin = "Button3";
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Font = new Font("Tahoma", 9f, FontStyle.Bold);
			this.btnOK.ForeColor = Color.White;
			this.btnOK.Location = new Point(404, 326);
			this.btnOK.Margin = new Padding(4, 4, 4, 4);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(88, 33);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.img.Location = new Point(38, 28);
			this.img.Margin = new Padding(4, 4, 4, 4);
			this.img.Name = "img";
			this.img.Size = new Size(37, 37);
			this.img.SkinName = "ImgCorrect";
			this.img.TabIndex = 0;
			this.img.TabStop = false;
			this.lbContext1.ActiveLinkColor = Color.DeepSkyBlue;
			this.lbContext1.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.lbContext1.ForeColor = Color.FromArgb(111, 111, 111);
			this.lbContext1.LinkArea = new LinkArea(0, 0);
			this.lbContext1.LinkColor = Color.DeepSkyBlue;
			this.lbContext1.Location = new Point(20, 268);
			this.lbContext1.Margin = new Padding(4, 4, 4, 4);
			this.lbContext1.Name = "lbContext1";
			this.lbContext1.Size = new Size(470, 40);
			this.lbContext1.TabIndex = 0;
			this.lbContext1.TabStop = false;
			this.lbContext1.Text = "Make sure the file is authorized on this computer. If the problem still exists, please contact us  with the log files attached.";
			this.lbContext1.LinkClicked += new GLinkLabelLinkClickedEventHandler(this.lbContext1_LinkClicked);
			this.clvFilelist.AutoScrollMinSize = new Size(120, 0);
			this.clvFilelist.Columns.AddRange(new GHeader.GHeaderItem[]
			{
				this.HDMediaName,
				this.HDMediaInfo
			});
			this.clvFilelist.EvenLineColor = Color.WhiteSmoke;
			this.clvFilelist.FillRow = true;
			this.clvFilelist.Font = new Font("Arial", 9f);
			this.clvFilelist.ForeColor = Color.FromArgb(111, 111, 111);
			this.clvFilelist.GridLines = ListViewGridLines.Horizontal;
			this.clvFilelist.Location = new Point(24, 75);
			this.clvFilelist.Margin = new Padding(4);
			this.clvFilelist.Name = "ClvFilelist";
			this.clvFilelist.OddLineColor = Color.FromArgb(224, 224, 224);
			this.clvFilelist.Size = new Size(472, 177);
			this.clvFilelist.TabIndex = 0;
			this.clvFilelist.TabStop = true;
			this.clvFilelist.ZebraLines = true;
			this.clvFilelist.SizeChanged += new EventHandler(this.ClvFilelist_SizeChanged);
			this.HDMediaName.Name = "HDMediaName";
			this.HDMediaName.Text = "MediaName";
			this.HDMediaInfo.Name = "HDMediaInfo";
			this.HDMediaInfo.Text = "MediaInfo";
			this.HDMediaInfo.TextAlign = HorizontalAlignment.Center;
			base.AcceptButton = this.btnOK;
			base.AllowTransparency = true;
			base.AppearTransition.AnimateType = WindowAnimateType.Fade;
			base.AutoScaleDimensions = new SizeF(120f, 120f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.ClientSize = new Size(512, 379);
			base.ExitTransition.AnimateType = WindowAnimateType.Fade;
			this.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			base.FullSkin = true;
			base.GControls.Add(this.lbSuccess);
			base.GControls.Add(this.btnOK);
			base.GControls.Add(this.img);
			base.GControls.Add(this.lbContext1);
			base.GControls.Add(this.clvFilelist);
			base.Margin = new Padding(4, 4, 4, 4);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "BackupCompletedForm";
			base.ShowInTaskbar = false;
			base.SizeGripStyle = SizeGripStyle.Hide;
			base.SkinName = "SkinForm2";
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Task Finished";
			base.FormClosing += new FormClosingEventHandler(this.BackupCompletedForm_FormClosing);
			base.Shown += new EventHandler(this.BackupCompletedForm_Shown);
			((System.ComponentModel.ISupportInitialize)this.img).EndInit();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// InitializeComponent must run first because every later step reads or changes the
		/// controls it creates. The registration state then picks how the summary text and list are
		/// built.
		/// </summary>
		public BackupCompletedForm(iTunBack.iTransferMgr.AppleDeviceManager appledevicemanageobj, List<object> filelist, List<object> failedlist, int unregcount, int TotalFiles, int CopyedCount, bool isCancel)
		{
			this.InitializeComponent();
			// The name column takes about three quarters of the list width, minus 20, and the
			// status column takes the rest minus 20. Division happens before multiplication, so a
			// width of 472 gives 118 * 3 - 20 = 334 and 472 - 20 - 334 = 118.
			this.HDMediaName.Width = this.clvFilelist.Width / 4 * 3 - 20;
			this.HDMediaInfo.Width = this.clvFilelist.Width - 20 - this.HDMediaName.Width;
			this.registerMgr = RegisterMgr.GetRegisterMgr();
			this.UnregCanBackupfileCunt = unregcount;
			this.backupSucCount = CopyedCount;
			this.appleDeviceManager = appledevicemanageobj;
			this.appledevice = appledevicemanageobj.DefaultDevice;
			this.filelists = filelist;
			this.backupfailedList = failedlist;
			this.IsCancel = isCancel;
			DebugLog.WriteString(string.Concat(new string[]
			{
				"iTunBack UI BackupCompleteForm BackupCompletedForm:CopyedCount=",
				CopyedCount.ToString(),
				" unregcount=",
				unregcount.ToString(),
				" TotalFiles=",
				TotalFiles.ToString(),
				" failedlist.Count =",
				failedlist.Count.ToString()
			}));
			// Unregistered users get only the copied count here; failure and cancel text are never
			// added on this branch.
			if (!this.registerMgr.Registered)
			{
				this.lbSuccess.Text = string.Format(ML.GetText("INFO_backupSucceedtext", "{0} songs have been copied to iTunes Library."), CopyedCount);
				this.initUnRegFileList();
				this.UnRegControlVisibleSet();
			}
			else
			{
				if (failedlist.Count > 0)
				{
					if (isCancel)
					{
						// The not-copied count is whatever is neither copied nor failed, e.g. 50
						// total, 30 copied and 5 failed gives 15. The three localized sentences
						// are joined directly.
						this.lbSuccess.Text = string.Format(ML.GetText("INFO_backupSucceedtext", "{0} songs have been copied to iTunes Library."), CopyedCount) + string.Format(ML.GetText("INFO_backupFailedtext", "{0} item failed to copy."), failedlist.Count) + string.Format(ML.GetText("INFO_backupCancelText", "{0} files not copy"), TotalFiles - CopyedCount - failedlist.Count);
					}
					else
					{
						this.lbSuccess.Text = string.Format(ML.GetText("INFO_backupSucceedtext", "{0} songs have been copied to iTunes Library."), CopyedCount) + string.Format(ML.GetText("INFO_backupFailedtext", "{0} item failed to copy."), failedlist.Count);
					}
				}
				else if (isCancel)
				{
					this.lbSuccess.Text = string.Format(ML.GetText("INFO_backupSucceedtext", "{0} songs have been copied to iTunes Library."), CopyedCount) + string.Format(ML.GetText("INFO_backupCancelText", "{0} files not copy"), TotalFiles - CopyedCount);
				}
				else
				{
					this.lbSuccess.Text = string.Format(ML.GetText("INFO_backupSucceedtext", "{0} songs have been copied to iTunes Library."), CopyedCount);
				}
				this.initRegFileList();
			}
			// The link ranges are found by searching the label's current text for the localized
			// phrases. The last argument becomes the LinkData that the click handler switches on.
			string linkText = this.lbContext1.Text;
			this.lbContext1.Links.Add(linkText.IndexOf(ML.GetText("INFO_Strcontactus", "contact us")), ML.GetText("INFO_Strcontactus", "contact us").Length, 1);
			this.lbContext1.Links.Add(linkText.IndexOf(ML.GetText("INFO_StrLogfile", "log files")), ML.GetText("INFO_StrLogfile", "log files").Length, 2);
		}

		/// <summary>
		/// Stacks controls top to bottom with 10-pixel gaps: icon and label, then the list, then
		/// the help text if anything failed, then OK. When the help text is hidden it keeps its
		/// designer Top of 268, so OK is still placed from that value. The sizable border and
		/// anchors let the list grow with the window.
		/// </summary>
		private void UnRegControlVisibleSet()
		{
			base.MinimumSize = new Size(418, 337);
			base.Height = 337 * this.pixelsPerInch / 96;
			this.img.SkinName = "ImgCorrect";
			this.img.Location = new Point(30, 26);
			this.lbSuccess.Top = 19;
			this.lbSuccess.Left = this.img.Left + this.img.Width;
			this.clvFilelist.Top = this.lbSuccess.Top + this.lbSuccess.Height + 10;
			this.clvFilelist.Left = 19;
			if (this.backupfailedList.Count > 0)
			{
				this.lbContext1.Visible = true;
				this.lbContext1.Top = this.clvFilelist.Top + this.clvFilelist.Height + 10;
				this.lbContext1.Left = 16;
			}
			else
			{
				this.lbContext1.Visible = false;
			}
			this.btnOK.Top = this.lbContext1.Top + this.lbContext1.Height + 10;
			this.btnOK.Left = base.Width - 100;
			base.FormBorderStyle = FormBorderStyle.Sizable;
			this.btnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.lbContext1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.clvFilelist.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
		}

		/// <summary>
		/// Three cases, with a cap of 20. If 12 succeeded, 12 successes are added, then failures up
		/// to the failed count. If 30 succeeded, only the first 20 successes are listed, the label
		/// is rewritten with 30, and no failures are added. If exactly 20 succeeded, iCount is 0,
		/// so AddFailedFile adds nothing.
		/// </summary>
		private void initUnRegFileList()
		{
			this.HDMediaInfo.Text = ML.GetText("INFO_bStatus", "Status");
			if (this.UnregCanBackupfileCunt > this.backupSucCount)
			{
				this.AddSucceedFile(this.backupSucCount);
				if (this.backupfailedList.Count > 0)
				{
					this.AddFailedFile(this.backupfailedList.Count);
				}
			}
			else
			{
				if (this.UnregCanBackupfileCunt < this.backupSucCount)
				{
					this.AddSucceedFile(this.UnregCanBackupfileCunt);
					this.lbSuccess.Text = string.Format(ML.GetText("INFO_backupSucceedtext", "{0} songs have been copied to iTunes Library."), this.backupSucCount);
					return;
				}
				this.AddSucceedFile(this.backupSucCount);
				int iCount = this.UnregCanBackupfileCunt - this.backupSucCount;
				this.AddFailedFile(iCount);
			}
		}

		/// <summary>
		/// Scans filelists in order and adds the first iCount tasks whose BackupSuceed is false.
		/// Later tasks are skipped once the cap is reached, and an iCount of zero or less adds
		/// nothing.
		/// </summary>
		private void AddFailedFile(int iCount)
		{
			int addedCount = 0;
			for (int i = 0; i < this.filelists.Count; i++)
			{
				if (addedCount < iCount)
				{
					iTunBack.iTransferMgr.CommonTask commonTask = this.filelists[i] as CommonTask;
					if (!commonTask.BackupSuceed)
					{
						CustomListviewItem customListviewItem = new CustomListviewItem();
						customListviewItem.MediaName = commonTask.FileItem.Title;
						customListviewItem.MediaInfo = ML.GetText("INFO_lbFailed", "Failed");
						customListviewItem.ToolTip = this.GetFileName(commonTask.FileItem);
						this.clvFilelist.Items.Add(customListviewItem);
						addedCount++;
					}
				}
			}
		}

		/// <summary>
		/// Builds the tooltip name from the item's Info.Title plus the lowercased extension, dot
		/// included, taken after the last dot of Info.Location. For example, title "Song" and
		/// location ending "Song.MP3" give "Song.mp3". A null item yields an empty string.
		/// </summary>
		public string GetFileName(DeviceFileItem item)
		{
			string fileName = string.Empty;
			if (item != null)
			{
				string extension = item.Info.Location;
				extension = extension.ToLower();
				extension = extension.Substring(extension.LastIndexOf('.'));
				fileName = item.Info.Title + extension;
			}
			return fileName;
		}

		/// <summary>
		/// Same scan as AddFailedFile, but it keeps tasks whose BackupSuceed is true and labels
		/// them Success.
		/// </summary>
		private void AddSucceedFile(int iCount)
		{
			int addedCount = 0;
			for (int i = 0; i < this.filelists.Count; i++)
			{
				if (addedCount < iCount)
				{
					iTunBack.iTransferMgr.CommonTask commonTask = this.filelists[i] as CommonTask;
					if (commonTask.BackupSuceed)
					{
						CustomListviewItem customListviewItem = new CustomListviewItem();
						customListviewItem.MediaName = commonTask.FileItem.Title;
						customListviewItem.MediaInfo = ML.GetText("INFO_lbSuccessed", "Success");
						customListviewItem.ToolTip = this.GetFileName(commonTask.FileItem);
						this.clvFilelist.Items.Add(customListviewItem);
						addedCount++;
					}
				}
			}
		}

		/// <summary>
		/// With failures, every entry of backupfailedList is listed with no cap and the expanded
		/// layout is used. Without failures, the list and help text are hidden and the short layout
		/// is applied.
		/// </summary>
		private void initRegFileList()
		{
			if (this.backupfailedList.Count > 0)
			{
				this.ControlVisibleSet(true);
				this.RegControlLocationSet(true);
				this.HDMediaInfo.Text = ML.GetText("INFO_bStatus", "Status");
				for (int i = 0; i < this.backupfailedList.Count; i++)
				{
					iTunBack.iTransferMgr.CommonTask commonTask = this.backupfailedList[i] as CommonTask;
					CustomListviewItem customListviewItem = new CustomListviewItem();
					customListviewItem.MediaName = commonTask.FileItem.Title;
					customListviewItem.MediaInfo = ML.GetText("INFO_lbFailed", "Failed");
					customListviewItem.ToolTip = this.GetFileName(commonTask.FileItem);
					this.clvFilelist.Items.Add(customListviewItem);
				}
				return;
			}
			this.ControlVisibleSet(false);
			this.RegControlLocationSet(false);
		}

		/// <summary>
		/// Maps the numeric media type to a localized category name, with several codes sharing one
		/// label. A code not listed returns an empty string.
		/// </summary>
		public string GetDeviceFileItemTypeText(DeviceFileItem item)
		{
			string result = string.Empty;
			switch (item.Info.MediaType)
			{
			case 1u:
			case 32u:
			case 1048577u:
				result = ML.GetText("INFO_Music", "Music");
				break;
			case 2u:
				result = ML.GetText("INFO_Video", "video");
				break;
			case 4u:
			case 6u:
			case 8198u:
				result = ML.GetText("INFO_Podcast", "Podcast");
				break;
			case 8u:
				result = ML.GetText("INFO_AudioBook", "AudioBook");
				break;
			case 64u:
			case 96u:
				result = ML.GetText("INFO_TVShow", "TVShow");
				break;
			case 16384u:
				result = ML.GetText("INFO_Ringtones", "Ringtones");
				break;
			case 2097153u:
			case 2097154u:
			case 2105346u:
				result = ML.GetText("INFO_iTunesU", "iTunes U");
				break;
			case 4194304u:
			case 8388608u:
				result = ML.GetText("INFO_eBook", "eBook");
				break;
			}
			return result;
		}

		/// <summary>
		/// The list and the help text always appear or hide together on the registered path.
		/// </summary>
		private void ControlVisibleSet(bool isVisible)
		{
			this.clvFilelist.Visible = isVisible;
			this.lbContext1.Visible = isVisible;
		}

		/// <summary>
		/// The failure layout matches the unregistered one but uses a warning icon and a 10-pixel
		/// gap after the icon. The success layout is a short fixed-border dialog with OK directly
		/// under the summary, e.g. 154 scales to 231 at 144 DPI.
		/// </summary>
		private void RegControlLocationSet(bool hasFailedFile)
		{
			if (hasFailedFile)
			{
				base.MinimumSize = new Size(420, 336);
				base.Height = 337 * this.pixelsPerInch / 96;
				this.img.SkinName = "ImgWarning";
				this.img.Location = new Point(30, 26);
				this.lbSuccess.Left = this.img.Left + this.img.Width + 10;
				this.lbSuccess.Top = 19;
				this.clvFilelist.Top = this.lbSuccess.Top + this.lbSuccess.Height + 10;
				this.clvFilelist.Left = 19;
				this.lbContext1.Top = this.clvFilelist.Top + this.clvFilelist.Height + 10;
				this.lbContext1.Left = 16;
				this.btnOK.Top = this.lbContext1.Top + this.lbContext1.Height + 10;
				this.btnOK.Left = base.Width - 100;
				base.FormBorderStyle = FormBorderStyle.Sizable;
				this.btnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
				this.lbContext1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
				this.clvFilelist.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
				return;
			}
			base.MinimumSize = new Size(422, 154);
			base.Height = 154 * this.pixelsPerInch / 96;
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.img.SkinName = "ImgCorrect";
			this.img.Location = new Point(30, 31);
			this.lbSuccess.Left = this.img.Left + this.img.Width + 10;
			this.lbSuccess.Top = 22;
			this.btnOK.Top = this.lbSuccess.Top + this.lbSuccess.Height + 10;
			this.btnOK.Left = base.Width - 100;
		}

		private void ClvFilelist_SizeChanged(object sender, EventArgs e)
		{
			// Recomputed on every resize with a different formula from the constructor. A width of
			// 472 gives (452 / 4) * 3 - 10 = 329 for the name and 452 - 329 - 1 = 122 for the
			// status.
			this.HDMediaName.Width = (this.clvFilelist.Width - 20) / 4 * 3 - 10;
			this.HDMediaInfo.Width = this.clvFilelist.Width - 20 - this.HDMediaName.Width - 1;
		}

		/// <summary>
		/// Each item is disposed before the collection is cleared, so the list is not left holding
		/// disposed items.
		/// </summary>
		private void BackupCompletedForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			foreach (GCustomListViewItem listItem in this.clvFilelist.Items)
			{
				listItem.Dispose();
			}
			this.clvFilelist.Items.Clear();
		}

		private void lbContext1_LinkClicked(object sender, GLinkLabelLinkClickedEventArgs e)
		{
			// LinkData 1 opens the contact page URL from LinkMgr. LinkData 2 opens the "log"
			// folder under the application's startup directory through the shell. Any other value
			// does nothing.
			switch (Convert.ToInt32(e.Link.LinkData))
			{
			case 1:
			{
				CommonTools.OpenUrl(new LinkMgr().ContactPage, false);
				return;
			}
			case 2:
				Process.Start(Path.Combine(Application.StartupPath, "log"));
				return;
			default:
				return;
			}
		}

		private void BackupCompletedForm_Shown(object sender, EventArgs e)
		{
			// Gives the OK button keyboard focus instead of the list, which is a tab stop.
			this.btnOK.Focus();
		}
	}
}
