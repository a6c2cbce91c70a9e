/*
 * Shows a survey page in a skinned dialog and animates a loading label from a 500 ms UI timer
 * until the browser finishes its first document. The Navigating and DocumentCompleted handlers
 * share openCount and surveyNetOpened: a completion that brings the count back to zero reveals the
 * page and arms the submission check, and any other completion shows a warning instead. After
 * that, leaving the survey URLs blocks navigation, raises the completion event and starts a 3
 * second System.Timers timer, whose Elapsed handler closes the form through Invoke. Load starts
 * the first navigation, while the loading timer is already running from construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using WUL.Forms;
using iTunBack.Common.UtilityTools;
using WUL.Ctrls;
using WUL.Localization;



namespace iTunBack.Common.ShareModule
{
    /// <summary>
    /// In the shown code it is raised only with true, from webBrowser_Navigating.
    /// </summary>
    public delegate void CustomerSurveyCompeleteEvent(bool hasSubmit);

    /// <summary>
    /// Loads the survey page and animates a loading label until the page arrives. Once the survey
    /// has loaded, any navigation away from the two survey URLs counts as a submission: it raises
    /// ShareCompleteRefreshUIEvent(true) and closes the dialog 3 seconds later.
    /// </summary>
    public class CustomerSurvey : GHostForm
    {
        /// <summary>
        /// Both URLs are matched exactly, by ordinal-free CompareTo on the full string.
        /// </summary>
        const string surveyURL = "http://support.vendor.example/cbs/index.php?module=content&submod=survey&method=show_survey&id=262";
        const string jumpURL = "http://support.vendor.example/cbs/index.php?module=content&submod=survey&method=show_survey&id=262&revision=&iframe=1&jump_iframe=1";
        /// <summary>
        /// Stays hidden until a page completes with openCount at zero, and its DialogResult is OK.
        /// </summary>
        private GButton BtnClose;
        private WebBrowser webBrowser;
        private GImage imgLoading;

        /// <summary>
        /// The components container owns tLoading, which InitializeComponent creates with it, so
        /// disposing the container disposes that timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomerSurvey));
            this.BtnClose = new WUL.Ctrls.GButton();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.imgLoading = new WUL.Ctrls.GImage();
            this.lbLoading = new WUL.Ctrls.GLabel();
            this.tLoading = new System.Windows.Forms.Timer(this.components);
            this.ImgWarning = new WUL.Ctrls.GImage();
            ((System.ComponentModel.ISupportInitialize)(this.imgLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnClose.Location = new System.Drawing.Point(467, 327);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(71, 26);
            this.BtnClose.TabIndex = 0;
            this.BtnClose.Text = "Close";
            this.BtnClose.Visible = false;
           
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Top;
            this.webBrowser.Location = new System.Drawing.Point(0, 4);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.Size = new System.Drawing.Size(580, 96);
            this.webBrowser.TabIndex = 0;
            this.webBrowser.Visible = false;
            this.webBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
            this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
            // 
            // imgLoading
            // 
            this.imgLoading.Image = ((System.Drawing.Image)(resources.GetObject("imgLoading.Image")));
            this.imgLoading.Location = new System.Drawing.Point(273, 164);
            this.imgLoading.Name = "imgLoading";
            this.imgLoading.Size = new System.Drawing.Size(34, 30);
            this.imgLoading.TabIndex = 0;
            this.imgLoading.TabStop = false;
           // 
            // lbLoading
            // 
            this.lbLoading.Location = new System.Drawing.Point(65, 206);
            this.lbLoading.Name = "lbLoading";
            this.lbLoading.Size = new System.Drawing.Size(450, 27);
            this.lbLoading.TabIndex = 0;
            this.lbLoading.TabStop = false;
            this.lbLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tLoading
            // 
            this.tLoading.Enabled = true;
            this.tLoading.Interval = 500;
            this.tLoading.Tick += new System.EventHandler(this.tLoading_Tick);
            // 
            // ImgWarning
            // 
            this.ImgWarning.BackColor = System.Drawing.Color.Transparent;
            this.ImgWarning.Location = new System.Drawing.Point(275, 164);
            this.ImgWarning.Name = "ImgWarning";
            this.ImgWarning.Size = new System.Drawing.Size(30, 30);
            this.ImgWarning.SkinName = "ImgWarning";
            this.ImgWarning.TabIndex = 0;
            this.ImgWarning.TabStop = false;
            this.ImgWarning.Visible = false;
            // 
            // CustomerSurvey
            // 
            this.AppearTransition.AnimateType = WUL.Forms.WindowAnimateType.WipeDown;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(580, 382);
            this.Controls.Add(this.webBrowser);
            this.ExitTransition.AnimateType = WUL.Forms.WindowAnimateType.WipeDown;
            this.FullSkin = true;
            this.GControls.Add(this.BtnClose);
            this.GControls.Add(this.imgLoading);
            this.GControls.Add( this.lbLoading);
            this.GControls.Add(this.ImgWarning);
            this.Location = new System.Drawing.Point(-25, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomerSurvey";
            this.Padding = new System.Windows.Forms.Padding(0, 4, 0, 10);
            this.ShowInTaskbar = false;
            this.SkinName = "LiveUpSkinForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Customer survey";
            this.Load += new System.EventHandler(this.CustomerSurvey_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CustomerSurvey_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.imgLoading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgWarning)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private bool hadsubmit = false;
        private int loadingpointCount = 0;
        /// <summary>
        /// False until a document completes with openCount at zero, and it is never reset.
        /// </summary>
        private bool surveyNetOpened = false;

        public CustomerSurvey()
        {
            InitializeComponent();
            // Replaces the designer's Top docking at 96 pixels high, so the browser fills the
            // client area inside the 4 and 10 pixel padding.
            webBrowser.Dock = DockStyle.Fill;

            closeFormTimer = new System.Timers.Timer();
            // 3000 ms, so the dialog closes 3 seconds after a submission.
            closeFormTimer.Interval = 3000;
            // It stays off until webBrowser_Navigating detects a submission.
            closeFormTimer.Enabled = false;
            closeFormTimer.Elapsed += new ElapsedEventHandler(closeFormTimer_Elapsed);
        }

        private void closeFormTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Disabling at once makes the timer fire only once, since otherwise Elapsed would
            // repeat every 3 seconds.
            closeFormTimer.Enabled = false;
            closeFormTimer.Stop();
            
            // Elapsed fires on a thread-pool thread, so Close is marshalled to the UI thread.
            if(this.InvokeRequired)
            {
                UtilityTools.Action _ = () =>
                {
                    this.Close();
                };
                this.Invoke(_);
            }
        }

        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Each Navigating adds one and each DocumentCompleted subtracts one. A completion that
            // leaves a nonzero count is shown as no network.
            openCount++;
            // Navigating fires before the new page loads, so openCount has already risen even for
            // the navigation that counts as a submission.
            if ( e.Url.ToString().CompareTo(CustomerSurvey.surveyURL) != 0 && e.Url.ToString().CompareTo(CustomerSurvey.jumpURL) != 0 && surveyNetOpened)
            {
                // Further navigation is blocked so the page stays put while the close timer runs.
                webBrowser.AllowNavigation = false;
                
                if(shareCompleteRefreshUIEvent != null)
                {
                    shareCompleteRefreshUIEvent(true);
                }
                closeFormTimer.Enabled = true;
                closeFormTimer.Start();
            }
            
        }

        private void CustomerSurvey_Load(object sender, EventArgs e)
        {
            // Only the survey URL is requested here, and every later navigation comes from the
            // page itself.
            webBrowser.Navigate(CustomerSurvey.surveyURL);
        }

        /// <summary>
        /// Explicit add and remove combine subscribers on the private delegate field, which
        /// webBrowser_Navigating invokes.
        /// </summary>
        public event CustomerSurveyCompeleteEvent ShareCompleteRefreshUIEvent
        {
            add { this.shareCompleteRefreshUIEvent += value; }
            remove { this.shareCompleteRefreshUIEvent -= value; }
        }



        private void CustomerSurvey_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private CustomerSurveyCompeleteEvent shareCompleteRefreshUIEvent;

        private int openCount = 0;

        private System.Timers.Timer closeFormTimer;
      
        private GImage ImgWarning;
        private GLabel lbLoading;
        private System.Windows.Forms.Timer tLoading;
     
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            openCount--;
          
            // The animation stops on the first completed document, whether or not the page loaded.
            tLoading.Enabled = false;
            tLoading.Stop();
            imgLoading.Visible = false;
            // For example, one Navigating and one completion give 1 then 0, so the page is shown.
            // Two Navigatings before the first completion leave 1, so the warning is shown even if
            // the page did arrive.
            if (openCount != 0)//没网
            {
                ImgWarning.Visible = true;
                lbLoading.Text = ML.GetText("INF_SurveyNotNet", "Can not Connect net！");
            }
            else//有网
            {
                // This flag gates the submission check in webBrowser_Navigating, so navigations
                // during the first load are not counted.
                surveyNetOpened = true;
               
                // The label is hidden and the browser and Close button appear only on this
                // zero-count path.
                this.lbLoading.Visible = false;
                this.webBrowser.Visible = true;
                this.BtnClose.Visible = true;
                surveyNetOpened = true;
                surveyNetOpened = true;
                ImgWarning.Visible = false;
            }
        }

        /// <summary>
        /// This is a Windows Forms timer, so the tick runs on the UI thread and can set the label
        /// directly.
        /// </summary>
        private void tLoading_Tick(object sender, EventArgs e)
        {
            // The counter is never reset, and once DocumentCompleted stops the timer the label
            // keeps its last text until it is hidden or replaced.
            loadingpointCount++;
            // One dot is added per 500 ms tick and the cycle repeats every four ticks. Ticks 1, 2,
            // 3 and 4 show "Loading.", "Loading..", "Loading..." and "Loading".
            switch (loadingpointCount % 4)
            {
                case 0:
                    lbLoading.Text = ML.GetText("INF_SurveyLoading", "Loading");
                    break;
                case 1:
                    lbLoading.Text = ML.GetText("INF_SurveyLoading1", "Loading.");
                    break;
                case 2:
                    lbLoading.Text = ML.GetText("INF_SurveyLoading2", "Loading..");
                    break;
                case 3:
                    lbLoading.Text = ML.GetText("INF_SurveyLoading3", "Loading...");
                    break;

            }
        }
    }
}
