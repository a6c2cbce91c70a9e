/*
 * Hosts the Twitter sharing dialog as a set of wizard pages switched through ShowPage. OnLoad
 * creates a TwitterShare bound to the embedded browser and wires up its events. Without a stored
 * login the loading page shows while authorization runs in the browser, and success leads to the
 * compose page. Share and Retry post the typed text plus the product link, and the completion
 * callback picks the success or failure page before notifying this form's subscribers. Share
 * events may arrive off the UI thread and are marshaled back before they touch any control.
 */
namespace iTunBack.Common.ShareModule
{
    using iTunBack.Common.UtilityTools;
    using TORDEREX.BLL;
    using TORDEREX.BLL.ShareModule;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WUL.Ctrls;
    using WUL.Forms;
    using WUL.Localization;

    /// <summary>
    /// The Twitter twin of FacebookShareForm: sign in through the browser page (PIN flow) unless a
    /// token is stored, compose on the FacebookShareProduce page, post, then show the result.
    /// </summary>
    public class TwitterShareForm : GHostForm
    {
        /// <summary>
        /// DoShareProduce appends this link to every posted message.
        /// </summary>
        private const string sProductLink = "http://www.vendor.example/mobile/ipod-to-itunes/";
        private ShareCompleteEvent shareCompleteRefreshUIEvent;
        private GPanel pnlTop;
        private GWizardControl pc;
        private GWizardPage WebPage;
        private GWizardPage LoadingPage;
        private GWizardPage ShareProucePage;
        private GWizardPage ShareSucessPage;
        private GWizardPage ShareFailPage;
        private GWizardPage NetErrorPage;
        private GLabel lblAccount;
        private GImage imgTwitterLogo;
        private GLinkLabel lblSignOut;
        private GControlDocker Docker;
        private MyWebBrowser Browser;
        private LoadingCtrl loadingCtrl;
        private FacebookShareProduce ShareProduce;
        private GImage imgShareSucess;
        private GLabel lbResult;
        private GLinkLabel llbLink;
        private GButton btnCloseOnShareSucess;
        private GImage imgWarning;
        private GLabel lblShareFail;
        private GLinkLabel lblBack;
        private GButton btnRetry;
        private GButton btnCancelShareOnFail;
        private GImage ImgWaringNetError;
        private GLabel lblNetError;
        private GButton btnCancelOnNetError;
        /// <summary>
        /// Created in OnLoad, so the handlers that use it assume the form has already loaded.
        /// </summary>
        private TwitterShare Share = null;
        /// <summary>
        /// Nonzero after any browser navigation error; from then on, Navigated no longer switches
        /// to the browser page.
        /// </summary>
        private int errorCode = 0;
        private IContainer components = null;

        public TwitterShareForm()
        {
            this.InitializeComponent();
            // The compose control's share button posts through the same path as Retry.
            this.ShareProduce.OnClickShare += new EventHandler(this.OnShareClick);
        }

        /// <summary>
        /// Subscribers get the result and the message or URL that the Share object reported, after
        /// the page has changed.
        /// </summary>
        public event ShareCompleteEvent ShareCompleteRefreshUIEvent
        {
            add { this.shareCompleteRefreshUIEvent += value; }
            remove { this.shareCompleteRefreshUIEvent -= value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Share = new TwitterShare(this.Browser);
            this.Share.AuthorizationSuccess += new EventHandler(this.Share_AuthorizationSuccess);
            this.Share.AuthorizationFail += new EventHandler(this.Share_AuthorizationFail);
            this.Share.ShareComplete += new ShareCompleteEvent(this.Share_ShareComplete);
            this.Share.GotAccount += new EventHandler(this.Share_GotAccount);
            // A cancel and a network error both end on the network-error page. OnNetError is
            // assigned, which replaces any earlier handler, while the other events are added to.
            this.Share.Canceled += new EventHandler(this.Share_NetError);
            this.Share.OnNetError = new EventHandler(this.Share_NetError);
            // With a stored login the browser is skipped, and the compose page shows at once with
            // the account name.
            if (!this.Share.HasLogined)
            {
                DebugLog.WriteString("TwitterShareForm Onload: not logged in");
                this.ShowPage(this.LoadingPage, ML.GetText("Twitter_LoadingTips", "Connect to twitter..."));
                this.Share.ShowAuthorization();
            }
            else
            {
                this.lblAccount.Text = this.Share.Account;
                this.ShowPage(this.ShareProucePage, null);
            }
        }

        /// <summary>
        /// The status carries the typed text and the product link; TwitterShare reads only the first
        /// element.
        /// </summary>
        private void DoShareProduce()
        {
            this.ShowPage(this.LoadingPage, ML.GetText("INF_Sharing", "Sharing"));
            // Typed text "Hi" gives "Hi" followed by a space and the link; empty text leaves just
            // the link after Trim.
            this.Share.Share(new string[] { (this.ShareProduce.GetShareContent() + " " + sProductLink).Trim() });
        }

        private void OnShareClick(object sender, EventArgs e)
        {
            this.DoShareProduce();
        }

        private void btnRetry_Click(object sender, EventArgs e)
        {
            this.DoShareProduce();
        }

        private void lblBack_Click(object sender, EventArgs e)
        {
            this.ShowPage(this.ShareProucePage, null);
        }

        private void lblSignOut_Click(object sender, EventArgs e)
        {
            this.Share.SignOut();
            base.Close();
        }

        private void llbLink_Click(object sender, EventArgs e)
        {
            // LinkData is set only after a successful share, so a click without it does nothing
            // and the form stays open.
            if ((this.llbLink.Links.Count != 0) && !string.IsNullOrEmpty((string) this.llbLink.Links[0].LinkData))
            {
                CommonTools.OpenUrl((string) this.llbLink.Links[0].LinkData, true);
                base.Close();
            }
        }

        private void Browser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Brings the browser page forward after each completed navigation until an error has
            // been recorded; after that the error page stays.
            if (this.errorCode == 0)
            {
                this.ShowPage(this.WebPage, null);
            }
        }

        private void Browser_NavigateError(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            this.errorCode = e.StatusCode;
            this.ShowPage(this.NetErrorPage, null);
        }

        private void Share_AuthorizationSuccess(object sender, EventArgs e)
        {
            this.ShowPage(this.ShareProucePage, null);
        }

        private void Share_AuthorizationFail(object sender, EventArgs e)
        {
            this.ShowPage(this.WebPage, null);
        }

        /// <summary>
        /// The link fetch fails on a worker thread, so this comes back to the form's thread.
        /// </summary>
        private void Share_NetError(object sender, EventArgs e)
        {
            // BeginInvoke queues the call without blocking the worker thread.
            if (base.InvokeRequired && !base.IsDisposed)
            {
                base.BeginInvoke(new EventHandler(this.Share_NetError), new object[] { sender, e });
            }
            else
            {
                this.ShowPage(this.NetErrorPage, null);
            }
        }

        private void Share_GotAccount(object sender, EventArgs e)
        {
            if (base.InvokeRequired && !base.IsDisposed)
            {
                // Invoke waits until the label has been set on the form's thread.
                base.Invoke(new EventHandler(this.Share_GotAccount), new object[] { sender, e });
            }
            else
            {
                this.lblAccount.Text = this.Share.Account;
            }
        }

        /// <summary>
        /// Runs on the form's thread: switches to the result page, then tells the subscribers.
        /// </summary>
        private void Share_ShareComplete(ShareResult Result, string msgOrUrl)
        {
            if (base.InvokeRequired && !base.IsDisposed)
            {
                base.Invoke(new ShareCompleteEvent(this.Share_ShareComplete), new object[] { Result, msgOrUrl });
                return;
            }
            // Retry is disabled only when the account could not be fetched; every other result
            // leaves it enabled.
            this.btnRetry.Enabled = Result != ShareResult.srGetAccountErr;
            if (Result == ShareResult.srSuccess)
            {
                this.llbLink.Links.Clear();
                // The whole link text becomes one link that carries the tweet URL, which
                // llbLink_Click reads back.
                this.llbLink.Links.Add(0, this.llbLink.Text.Length, msgOrUrl);
                this.ShowPage(this.ShareSucessPage, null);
            }
            else if (Result != ShareResult.srCancelByUser)
            {
                DebugLog.WriteString(string.IsNullOrEmpty(msgOrUrl) ? ML.GetText("TwitterShareFail", "Share Fail") : msgOrUrl);
                this.ShowPage(this.ShareFailPage, null);
            }
            if (this.shareCompleteRefreshUIEvent != null)
            {
                this.shareCompleteRefreshUIEvent(Result, msgOrUrl);
            }
        }

        /// <summary>
        /// The account name and sign-out link show on every page but the browser, loading and
        /// network-error pages.
        /// </summary>
        private void ShowPage(GWizardPage page, string loadingTips)
        {
            // null keeps the caption from the previous call.
            if (loadingTips != null)
            {
                this.loadingCtrl.Tips = loadingTips;
            }
            this.pc.ActivePage = page;
            this.lblAccount.Visible = this.lblSignOut.Visible = (page != this.WebPage) && (page != this.LoadingPage) && (page != this.NetErrorPage);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every page gets the wizard control's 549x307 size, a transparent background and its
        /// child controls.
        /// </summary>
        private static void InitPage(GWizardPage page, string name, params GControl[] controls)
        {
            page.Name = name;
            page.Size = new Size(549, 307);
            page.BackColor = Color.Transparent;
            page.GControls.AddRange(controls);
        }

        /// <summary>
        /// Builds the top bar, the six pages and their controls, and LoadingPage starts as the
        /// active page. The browser goes into the form's Controls and is also Docker's
        /// DockedControl on the browser page.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new GPanel();
            this.lblAccount = new GLabel();
            this.imgTwitterLogo = new GImage();
            this.lblSignOut = new GLinkLabel();
            this.pc = new GWizardControl();
            this.WebPage = new GWizardPage();
            this.Docker = new GControlDocker();
            this.Browser = new MyWebBrowser();
            this.LoadingPage = new GWizardPage();
            this.loadingCtrl = new LoadingCtrl();
            this.ShareProucePage = new GWizardPage();
            this.ShareProduce = new FacebookShareProduce();
            this.ShareSucessPage = new GWizardPage();
            this.imgShareSucess = new GImage();
            this.lbResult = new GLabel();
            this.llbLink = new GLinkLabel();
            this.btnCloseOnShareSucess = new GButton();
            this.ShareFailPage = new GWizardPage();
            this.imgWarning = new GImage();
            this.lblShareFail = new GLabel();
            this.lblBack = new GLinkLabel();
            this.btnRetry = new GButton();
            this.btnCancelShareOnFail = new GButton();
            this.NetErrorPage = new GWizardPage();
            this.ImgWaringNetError = new GImage();
            this.lblNetError = new GLabel();
            this.btnCancelOnNetError = new GButton();
            ((ISupportInitialize) this.pc).BeginInit();
            base.SuspendLayout();
            this.pnlTop.BackgroundSkin = "FacebookShareTop";
            this.pnlTop.GControls.AddRange(new GControl[] { this.lblAccount, this.imgTwitterLogo, this.lblSignOut });
            this.pnlTop.Location = new Point(0, 5);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(548, 30);
            this.lblAccount.AutoSize = true;
            this.lblAccount.Location = new Point(390, 11);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Visible = false;
            this.imgTwitterLogo.Location = new Point(12, 9);
            this.imgTwitterLogo.Name = "imgTwitterLogo";
            this.imgTwitterLogo.Size = new Size(160, 15);
            this.imgTwitterLogo.SkinName = "TwitterIcon";
            this.lblSignOut.AutoSize = true;
            this.lblSignOut.Location = new Point(465, 9);
            this.lblSignOut.Name = "lblSignOut";
            this.lblSignOut.Text = "Sign out";
            this.lblSignOut.Visible = false;
            this.lblSignOut.Click += new EventHandler(this.lblSignOut_Click);
            this.pc.BackColor = Color.Transparent;
            this.pc.Dock = DockStyle.Fill;
            this.pc.Name = "pc";
            this.pc.Pages.Add(this.WebPage);
            this.pc.Pages.Add(this.LoadingPage);
            this.pc.Pages.Add(this.ShareProucePage);
            this.pc.Pages.Add(this.ShareSucessPage);
            this.pc.Pages.Add(this.ShareFailPage);
            this.pc.Pages.Add(this.NetErrorPage);
            this.pc.Size = new Size(549, 307);
            this.pc.ActivePage = this.LoadingPage;
            InitPage(this.WebPage, "WebPage", this.Docker);
            this.Docker.Dock = DockStyle.Fill;
            this.Docker.DockedControl = this.Browser;
            this.Docker.Name = "Docker";
            this.Browser.Name = "Browser";
            this.Browser.ScriptErrorsSuppressed = true;
            this.Browser.Size = new Size(536, 320);
            this.Browser.NavigateError += new WebBrowserNavigateErrorEventHandler(this.Browser_NavigateError);
            this.Browser.Navigated += new WebBrowserNavigatedEventHandler(this.Browser_Navigated);
            InitPage(this.LoadingPage, "LoadingPage", this.loadingCtrl);
            this.loadingCtrl.Dock = DockStyle.Fill;
            this.loadingCtrl.Name = "loadingCtrl";
            this.loadingCtrl.Tips = "Connect to twitter";
            InitPage(this.ShareProucePage, "ShareProucePage", this.ShareProduce);
            this.ShareProduce.Name = "ShareProduce";
            this.ShareProduce.Size = new Size(546, 308);
            InitPage(this.ShareSucessPage, "ShareSucessPage", this.imgShareSucess, this.lbResult, this.llbLink, this.btnCloseOnShareSucess);
            this.imgShareSucess.Location = new Point(163, 132);
            this.imgShareSucess.Size = new Size(49, 50);
            this.imgShareSucess.SkinName = "ImgSuccess";
            this.lbResult.AutoSize = true;
            this.lbResult.Location = new Point(218, 132);
            this.lbResult.Text = "You message was posted sucessfully!";
            this.llbLink.AutoSize = true;
            this.llbLink.Location = new Point(218, 166);
            this.llbLink.Text = "Click here to view your tweet.";
            this.llbLink.Click += new EventHandler(this.llbLink_Click);
            this.btnCloseOnShareSucess.DialogResult = DialogResult.OK;
            this.btnCloseOnShareSucess.Location = new Point(453, 270);
            this.btnCloseOnShareSucess.Size = new Size(71, 26);
            this.btnCloseOnShareSucess.Text = "Close";
            InitPage(this.ShareFailPage, "ShareFailPage", this.imgWarning, this.lblShareFail, this.lblBack, this.btnRetry, this.btnCancelShareOnFail);
            this.imgWarning.Location = new Point(138, 129);
            this.imgWarning.Size = new Size(49, 50);
            this.imgWarning.SkinName = "InfoImage";
            this.lblShareFail.Location = new Point(213, 129);
            this.lblShareFail.Size = new Size(325, 38);
            this.lblShareFail.Text = "Failed to connect with twitter. Please check your Internet connection and try again.";
            this.lblBack.AutoSize = true;
            this.lblBack.Location = new Point(213, 166);
            this.lblBack.Text = "Back to share page";
            this.lblBack.Click += new EventHandler(this.lblBack_Click);
            this.btnRetry.Location = new Point(378, 270);
            this.btnRetry.Size = new Size(71, 26);
            this.btnRetry.Text = "Retry";
            this.btnRetry.Click += new EventHandler(this.btnRetry_Click);
            this.btnCancelShareOnFail.DialogResult = DialogResult.Cancel;
            this.btnCancelShareOnFail.Location = new Point(455, 270);
            this.btnCancelShareOnFail.Size = new Size(71, 26);
            this.btnCancelShareOnFail.Text = "Cancel";
            InitPage(this.NetErrorPage, "NetErrorPage", this.ImgWaringNetError, this.lblNetError, this.btnCancelOnNetError);
            this.ImgWaringNetError.Location = new Point(249, 121);
            this.ImgWaringNetError.Size = new Size(49, 50);
            this.ImgWaringNetError.SkinName = "InfoImage";
            this.lblNetError.AutoSize = true;
            this.lblNetError.Location = new Point(31, 187);
            this.lblNetError.Text = "Failed to connect with twitter. Please check your Internet connection and try again.";
            this.btnCancelOnNetError.DialogResult = DialogResult.Cancel;
            this.btnCancelOnNetError.Location = new Point(453, 269);
            this.btnCancelOnNetError.Size = new Size(71, 26);
            this.btnCancelOnNetError.Text = "Cancel";
            base.AppearTransition.AnimateType = WindowAnimateType.Fade;
            base.ExitTransition.AnimateType = WindowAnimateType.Fade;
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.ClientSize = new Size(549, 311);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.FullSkin = true;
            base.GControls.Add(this.pc);
            base.GControls.Add(this.pnlTop);
            base.Controls.Add(this.Browser);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "TwitterShareForm";
            base.Padding = new Padding(0, 4, 0, 0);
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.SkinName = "LiveupSkinForm";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Share on Twitter";
            ((ISupportInitialize) this.pc).EndInit();
            base.ResumeLayout(false);
        }
    }
}
