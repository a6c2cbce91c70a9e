/*
 * Shows a skinned "Get started" dialog that explains the program's steps, emphasizes one localized
 * phrase in its info box when it loads, and starts iTunes when it closes. Load styles the text
 * after InitializeComponent has filled it from resources. Both buttons close the dialog with OK,
 * and any close runs RuniTunes through the FormClosing handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WUL.Animation.Components;
using WUL.Ctrls;
using WUL.Forms;
using WUL.Windows;
using WUL.Localization;

namespace iTunBack.UI
{
	/// <summary>
	/// Summary description for CheckiTunesTipsForm.
	/// </summary>
	public class CheckiTunesTipsForm : WUL.Ctrls.GHostForm
	{
        private WUL.Ctrls.GLabel lbAttention;
        private WUL.Ctrls.GRichTextBox rtbInfo;
        private WUL.Ctrls.GButton btnRuniTunes;
        private WUL.Ctrls.GImage gImage1;
        private WUL.Ctrls.GImage gImage2;
        private WUL.Ctrls.GPanel gPanel1;
        /// <summary>
        /// The designer sets this button hidden, so btnRuniTunes is the only visible button and
        /// also the accept button for Enter.
        /// </summary>
        private WUL.Ctrls.GButton BtnOk;
        private WUL.Ctrls.GLabel lbStep1;
        private WUL.Ctrls.GLabel lbStep2;
        private WUL.Ctrls.GLabel lbStep3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Only builds the controls; the text styling waits for Load, when the resource text is in
		/// place.
		/// </summary>
		public CheckiTunesTipsForm()
		{
			InitializeComponent();
		}

		private static void RuniTunes()
		{
			// Disposing the Process only frees its handle; the started application keeps running
			// after this dialog is gone.
			using (System.Diagnostics.Process process = new System.Diagnostics.Process())
			{
                // Only a file name is given, so the operating system must find the executable; no
                // path is fixed here.
                process.StartInfo = new System.Diagnostics.ProcessStartInfo("iTunes.exe");
                process.Start();
			}
		}
		#region Event Handlers
		private void CheckiTunesTipsForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// This runs on every close, whatever the button or close reason, including the
			// title-bar close box.
			RuniTunes();
		}
		#endregion

		#region KeyWords
        private void CheckiTunesTipsForm_Load(object sender, EventArgs e)
        {
            // The localized phrase must occur in the box's resource text, because IndexOf gives -1
            // when it is absent and Select needs a start of zero or more.
            this.rtbInfo.Select(this.rtbInfo.Text.IndexOf(ML.GetText("INF_CheckiTunesInfo", "Please do not close")), ML.GetText("INF_CheckiTunesInfo", "Please do not close").Length);
            // The bold font is built from the box's own font, so family and size stay the same and
            // only the selected range changes.
            this.rtbInfo.SelectionFont = new Font(this.rtbInfo.Font, System.Drawing.FontStyle.Bold);
            // This is the same gray as lbAttention (111, 111, 111), so the emphasized phrase
            // matches the headline.
            this.rtbInfo.SelectionColor = Color.FromArgb(0x6f, 0x6f, 0x6f);
            // Clearing the selection keeps the styled phrase from showing as highlighted.
            this.rtbInfo.DeselectAll();
        }
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not during finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckiTunesTipsForm));
            this.lbAttention = new WUL.Ctrls.GLabel();
            this.rtbInfo = new WUL.Ctrls.GRichTextBox();
            this.btnRuniTunes = new WUL.Ctrls.GButton();
            this.gImage1 = new WUL.Ctrls.GImage();
            this.gImage2 = new WUL.Ctrls.GImage();
            this.gPanel1 = new WUL.Ctrls.GPanel();
            this.BtnOk = new WUL.Ctrls.GButton();
            this.lbStep1 = new WUL.Ctrls.GLabel();
            this.lbStep2 = new WUL.Ctrls.GLabel();
            this.lbStep3 = new WUL.Ctrls.GLabel();
            ((System.ComponentModel.ISupportInitialize)(this.gImage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gImage2)).BeginInit();
            this.gPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbAttention
            // 
            this.lbAttention.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbAttention.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
            this.lbAttention.Location = new System.Drawing.Point(107, 68);
            this.lbAttention.Name = "lbAttention";
            this.lbAttention.Size = new System.Drawing.Size(427, 39);
            this.lbAttention.TabStop = false;
            this.lbAttention.Text = "Copy files from iPod to iTunes library WITHOUT deleting the content on your iPod." +
                "";
            // 
            // rtbInfo
            // 
            this.rtbInfo.BackColor = System.Drawing.Color.Transparent;
            this.rtbInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbInfo.EditMode = false;
            this.rtbInfo.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbInfo.ForeColor = System.Drawing.Color.FromArgb(140, 140, 140);
            this.rtbInfo.Location = new System.Drawing.Point(34, 11);
            this.rtbInfo.Name = "rtbInfo";
            this.rtbInfo.Size = new System.Drawing.Size(446, 100);
            this.rtbInfo.SkinName = "Edit1";
            this.rtbInfo.TabStop = false;
            this.rtbInfo.Text = resources.GetString("rtbInfo.Text");
            // 
            // btnRuniTunes
            // 
            this.btnRuniTunes.BackgroundSkin = "Button3";
            this.btnRuniTunes.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnRuniTunes.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRuniTunes.Location = new System.Drawing.Point(352, 373);
            this.btnRuniTunes.Name = "btnRuniTunes";
            this.btnRuniTunes.Size = new System.Drawing.Size(169, 35);
            this.btnRuniTunes.TabIndex = 0;
            this.btnRuniTunes.Text = "OK and Run iTunes";
            // 
            // gImage1
            // 
            this.gImage1.Location = new System.Drawing.Point(59, 68);
            this.gImage1.Name = "gImage1";
            this.gImage1.Size = new System.Drawing.Size(41, 33);
            this.gImage1.SkinName = "ImgDevice";
            this.gImage1.TabStop = false;
            // 
            // gImage2
            // 
            this.gImage2.Location = new System.Drawing.Point(52, 156);
            this.gImage2.Name = "gImage2";
            this.gImage2.Size = new System.Drawing.Size(422, 37);
            this.gImage2.SkinName = "ImgStep";
            this.gImage2.TabStop = false;
            // 
            // gPanel1
            // 
            this.gPanel1.BackgroundSkin = "pnlbottom";
            this.gPanel1.GControls.AddRange(new WUL.Ctrls.GControl[] {
                    this.rtbInfo});
            this.gPanel1.Location = new System.Drawing.Point(22, 240);
            this.gPanel1.Name = "gPanel1";
            this.gPanel1.Size = new System.Drawing.Size(515, 116);
            this.gPanel1.TabStop = false;
            // 
            // BtnOk
            // 
            this.BtnOk.BackgroundSkin = "Button2";
            this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnOk.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnOk.ForeColor = System.Drawing.Color.White;
            this.BtnOk.Location = new System.Drawing.Point(140, 353);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(71, 37);
            this.BtnOk.TabIndex = 0;
            this.BtnOk.Text = "OK";
            this.BtnOk.Visible = false;
            // 
            // lbStep1
            // 
            this.lbStep1.AutoSize = true;
            this.lbStep1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbStep1.ForeColor = System.Drawing.Color.FromArgb(40, 165, 230);
            this.lbStep1.Location = new System.Drawing.Point(52, 33);
            this.lbStep1.Name = "lbStep1";
            this.lbStep1.Size = new System.Drawing.Size(223, 19);
            this.lbStep1.TabStop = false;
            this.lbStep1.Text = "This software allows you to:";
            // 
            // lbStep2
            // 
            this.lbStep2.AutoSize = true;
            this.lbStep2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbStep2.ForeColor = System.Drawing.Color.FromArgb(40, 165, 230);
            this.lbStep2.Location = new System.Drawing.Point(52, 124);
            this.lbStep2.Name = "lbStep2";
            this.lbStep2.Size = new System.Drawing.Size(223, 19);
            this.lbStep2.TabStop = false;
            this.lbStep2.Text = "It goes through these steps:";
            // 
            // lbStep3
            // 
            this.lbStep3.AutoSize = true;
            this.lbStep3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbStep3.ForeColor = System.Drawing.Color.FromArgb(40, 165, 230);
            this.lbStep3.Location = new System.Drawing.Point(52, 220);
            this.lbStep3.Name = "lbStep3";
            this.lbStep3.Size = new System.Drawing.Size(249, 19);
            this.lbStep3.TabStop = false;
            this.lbStep3.Text = "Important-Disable iTunes Sync:";
            // 
            // CheckiTunesTipsForm
            // 
            this.AcceptButton = this.btnRuniTunes;
            this.AllowTransparency = true;
            this.AppearTransition.AnimateType = WUL.Forms.WindowAnimateType.Slide;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(560, 427);
            this.ExitTransition.AnimateType = WUL.Forms.WindowAnimateType.Slide;
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.FullSkin = true;
            this.GControls.AddRange(new WUL.Ctrls.GControl[] {
                    this.gImage2,
                    this.gPanel1,
                    this.lbAttention,
                    this.btnRuniTunes,
                    this.gImage1,
                    this.BtnOk,
                    this.lbStep1,
                    this.lbStep2,
                    this.lbStep3});
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckiTunesTipsForm";
            this.ShowInTaskbar = false;
            this.SkinName = "SkinForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Get started";
            this.Load += new System.EventHandler(this.CheckiTunesTipsForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CheckiTunesTipsForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.gImage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gImage2)).EndInit();
            this.gPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion


	}
}
