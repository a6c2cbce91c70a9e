/*
 * Runs a modal dialog that signs the user in to Facebook through an embedded browser and then
 * posts a message together with a fixed product link. A GWizardControl holds six pages: browser,
 * loading, compose, success, fail and network error. Each state change is a switch of its
 * ActivePage by one of the small Show methods. OnLoad wraps the browser in a FacebookShare object
 * and subscribes to its events; those events and the browser's NavigateError and Navigated events
 * drive the page switches. The compose control's share click and the Retry button both post
 * through DoShareProduce, and the result returns through Share_ShareComplete, which picks the
 * result page and then forwards the result to ShareCompleteRefreshUIEvent subscribers.
 */
namespace iTunBack.Common.ShareModule
{
    using iTunBack;
    using iTunBack.Common.UtilityTools;
    using TORDEREX.BLL;
    using TORDEREX.BLL.ShareModule;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WUL.Core;
    using WUL.Ctrls;
    using WUL.Forms;
    using WUL.Localization;

    public class FacebookShareForm : GHostForm
    {
        /// <summary>
        /// Backing delegate for ShareCompleteRefreshUIEvent; it stays null until a subscriber is
        /// added, which is why Share_ShareComplete checks it before calling.
        /// </summary>
        private ShareCompleteEvent shareCompleteRefreshUIEvent;
        private GPanel pnlTop;
        private GWizardControl pc;
        private GWizardPage WebPage;
        private GWizardPage LoadingPage;
        private GWizardPage ShareSucessPage;
        private GWizardPage ShareFailPage;
        private GWizardPage NetErrorPage;
        private GLinkLabel llbLink;
        private GLabel lbResult;
        private GImage imgShareSucess;
        private GImage imgWarning;
        private GLabel lblShareFail;
        private LoadingCtrl loadingCtrl;
        private GLinkLabel lblBack;
        private GImage ImgWaringNetError;
        private GLabel lblNetError;
        private GButton btnCancelOnNetError;
        private GButton btnCancelShareOnFail;
        private GButton btnRetry;
        private GButton btnCloseOnShareSucess;
        private GWizardPage ShareProucePage;
        private GLabel lblAccount;
        private GImage imgFacebookLogo;
        private FacebookShareProduce FacebookShareProduce;
        private GPanel pnlBottom;
        private GLinkLabel lblSignOut;
        private GControlDocker Docker;
        private MyWebBrowser Browser;
        /// <summary>
        /// Stays null until OnLoad runs, so every handler that calls into Share relies on the form
        /// having been loaded first.
        /// </summary>
        private FacebookShare Share = null;
        private string resultMsg = string.Empty;
        /// <summary>
        /// Zero means no navigation error has been seen; any nonzero StatusCode from NavigateError
        /// blocks Browser_Navigated from showing the browser page again.
        /// </summary>
        private int errorCode = 0;
        private IContainer components = null;

        public FacebookShareForm()
        {
            this.InitializeComponent();
            // The designer sets LightGray and Gainsboro backgrounds; these are overridden so the
            // skinned form shows through the pages.
            this.pc.BackColor = Color.Transparent;
            this.NetErrorPage.BackColor = Color.Transparent;
            this.LoadingPage.BackColor = Color.Transparent;
            this.ShareFailPage.BackColor = Color.Transparent;
            // Attached here because the compose control exists once InitializeComponent has run;
            // its share click is the only path from the compose page to a post.
            this.FacebookShareProduce.OnClickShare += new EventHandler(this.OnShareClick);
        }

        /// <summary>
        /// Shows the dialog modally, owned by the currently active form, and reports true only when
        /// it closes with OK, which only the Close button on the success page sets.
        /// </summary>
        public static bool ShareProduceByFacebook()
        {
            using (FacebookShareForm form = new FacebookShareForm())
            {
                // Form.ActiveForm can be null when the application is not in the foreground, and
                // the dialog then has no owner.
                form.Owner = Form.ActiveForm;
                // The Cancel buttons, sign-out, the profile link and the title-bar close all end
                // the dialog with Cancel, so each of them yields false.
                return (form.ShowDialog() == DialogResult.OK);
            }
        }

        private void btnRetry_Click(object sender, EventArgs e)
        {
            this.Retry();
        }

        private void Browser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Once a navigation error has been recorded, later Navigated events never bring the
            // browser page back; errorCode is never reset in this form, so this holds for the
            // dialog's lifetime.
            if (this.errorCode == 0)
            {
                // Each completed navigation while no error is recorded replaces the current page
                // with the browser; this is how the connect loading page gives way to the sign-in
                // page.
                this.ShowWebPage();
            }
        }

        private void Browser_NavigateError(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            // The status code is kept so that the Navigated event that may follow a failed load
            // does not cover the error page.
            this.errorCode = e.StatusCode;
            // The network-error page holds only a Cancel button, so after a navigation error the
            // dialog can only be closed.
            this.ShowNetErrorProducePage();
        }

        private void DoShareProduce()
        {
            // Posts the user's text together with a fixed product link; the third argument is
            // passed as the string "true".
            this.Share.Share(new string[] { this.FacebookShareProduce.GetShareContent(), "http://www.vendor.example/mobile/ipod-to-itunes/", "true" });
        }

        private void faceBookShare_AuthorizationSuccess(object sender, EventArgs e)
        {
            // The account label may still be empty here; Share_GotAccount fills it when the share
            // object reports the account.
            this.ShowSharePage();
        }

        private void faceBookShare_AuthorizationFail(object sender, EventArgs e)
        {
            this.ShowAuthorizationError();
        }

        private void GoBackToShare()
        {
            this.ShowSharePage();
        }

        private void InitShareContent()
        {
        }

        private void lblBack_Click(object sender, EventArgs e)
        {
            this.GoBackToShare();
        }

        /// <summary>
        /// Clears the stored sign-in and closes the dialog without a result of OK.
        /// </summary>
        private void lblSignOut_Click(object sender, EventArgs e)
        {
            this.Share.SignOut();
            base.Close();
        }

        private void llbLink_Click(object sender, EventArgs e)
        {
            // Opens the profile link only when one was attached on success, then closes the
            // dialog.
            if ((this.llbLink.Links.Count != 0) && !string.IsNullOrEmpty((string) this.llbLink.Links[0].LinkData))
            {
                CommonTools.OpenUrl((string) this.llbLink.Links[0].LinkData, true);
                base.Close();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The share object is built here rather than in the constructor, so the browser
            // control exists and the handlers are attached before any authorization starts.
            this.Share = new FacebookShare(this.Browser);
            this.Share.AuthorizationSuccess += new EventHandler(this.faceBookShare_AuthorizationSuccess);
            this.Share.AuthorizationFail += new EventHandler(this.faceBookShare_AuthorizationFail);
            this.Share.ShareComplete += new ShareCompleteEvent(this.Share_ShareComplete);
            this.Share.GotAccount += new EventHandler(this.Share_GotAccount);
            this.Share.GotUserHeadPic += new EventHandler(this.Share_GotUserHeadPic);
            this.Share.Canceled += new EventHandler(this.Share_Canceled);
            // Without a stored sign-in, the loading page is shown first and the authorization flow
            // runs in the embedded browser; AuthorizationSuccess later moves on to the share page.
            if (!this.Share.HasLogined)
            {
                DebugLog.WriteString("FacebookShareForm Onload Method");
                DebugLog.WriteString("Unloded");
                DebugLog.WriteString("-------------------------------------");
                this.ShowConnectLoadingPage();
                this.Share.ShowAuthorization();
            }
            else
            {
                DebugLog.WriteString("FacebookShareForm Onload Method");
                DebugLog.WriteString("Loded --- Account:" + this.Share.Account);
                DebugLog.WriteString("--------------------------------");
                // A stored sign-in already knows the account, so the label is filled before the
                // compose page becomes visible.
                this.lblAccount.Text = this.Share.Account;
                this.ShowSharePage();
            }
            this.InitShareContent();
        }

        private void OnShareClick(object sender, EventArgs e)
        {
            // The loading page stays up until Share_ShareComplete switches away; a srCancelByUser
            // result changes no page, so in that case "Sharing" remains on screen.
            this.ShowShareLoadingPage();
            this.DoShareProduce();
        }

        private void pc_PageChanged(object sender, EventArgs e)
        {
            // Only writes a trace line when the fail page becomes active; it does not alter
            // navigation.
            if (this.pc.ActivePage == this.ShareFailPage)
            {
                DebugLog.WriteString("PageChanged-------");
                DebugLog.WriteString("ShareFailPage");
            }
            // The account name and sign-out link are hidden while the browser, loading or
            // network-error page is shown, and visible on every other page.
            this.lblAccount.Visible = this.lblSignOut.Visible = (((this.pc.ActivePage != this.WebPage) && (this.pc.ActivePage != this.LoadingPage)) && !(this.pc.ActivePage == this.NetErrorPage));
        }

        /// <summary>
        /// Retry re-sends the same post without signing in again.
        /// </summary>
        private void Retry()
        {
            // Retry cannot run for srGetAccountErr, because Share_ShareComplete disables the Retry
            // button for that result.
            this.ShowShareLoadingPage();
            this.DoShareProduce();
        }

        /// <summary>
        /// A cancel raised by the share object is treated as a network failure, not as a user
        /// cancel.
        /// </summary>
        private void Share_Canceled(object sender, EventArgs e)
        {
            this.ShowNetErrorProducePage();
        }

        /// <summary>
        /// Same thread marshalling as Share_ShareComplete.
        /// </summary>
        private void Share_GotAccount(object sender, EventArgs e)
        {
            // Invoke blocks the raising thread until the UI thread has run the re-posted call.
            if (base.InvokeRequired && !base.IsDisposed)
            {
                base.Invoke(new EventHandler(this.Share_GotAccount), new object[] { sender, e });
            }
            else
            {
                // The account is read back from the share object, not from the event arguments.
                this.lblAccount.Text = this.Share.Account;
            }
        }

        private void Share_GotUserHeadPic(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on the UI thread; when raised from another thread it re-posts itself through Invoke
        /// with the same result and text, and returns. After disposal it falls through and touches
        /// the controls directly.
        /// </summary>
        private void Share_ShareComplete(ShareResult Result, string msgOrUrl)
        {
            if (base.InvokeRequired && !base.IsDisposed)
            {
                // Invoke is synchronous, so the thread that raised ShareComplete waits until the
                // page switch and the subscriber calls below have finished.
                base.Invoke(new ShareCompleteEvent(this.Share_ShareComplete), new object[] { Result, msgOrUrl });
            }
            else
            {
                // Retry stays enabled for every result except srGetAccountErr, because retrying
                // re-sends the post and cannot recover a missing account.
                this.btnRetry.Enabled = Result != ShareResult.srGetAccountErr;
                // Example: srGetAccountErr with an empty msgOrUrl disables Retry, logs the
                // localized "Net Error" fallback and shows the fail page, where only Back and
                // Cancel remain useful.
                switch (Result)
                {
                    case ShareResult.srFail:
                    {
                        DebugLog.WriteString(string.IsNullOrEmpty(msgOrUrl) ? ML.GetText("FacebookShareFail", "Share Fail") : msgOrUrl);
                        this.ShowShareFailPage();
                        break;
                    }
                    // Net errors and account errors land on the same fail page as srFail; only the
                    // logged fallback text differs.
                    case ShareResult.srNetError:
                    case ShareResult.srGetAccountErr:
                    {
                        DebugLog.WriteString(string.IsNullOrEmpty(msgOrUrl) ? ML.GetText("FacebookNetError", "Net Error") : msgOrUrl);
                        this.ShowShareFailPage();
                        break;
                    }
                    case ShareResult.srSuccess:
                    {
                        // Clearing first stops repeated successes from stacking links, so Links[0]
                        // always holds the latest returned URL.
                        this.llbLink.Links.Clear();
                        // The link covers the whole label text and carries the returned profile
                        // URL as its data, so llbLink_Click can open it; an empty URL leaves the
                        // click doing nothing.
                        this.llbLink.Links.Add(0, this.llbLink.Text.Length, msgOrUrl);
                        this.ShowShareSuccessPage();
                        break;
                    }
                    // A user cancel changes no page, but the refresh event below still fires with
                    // this result.
                    case ShareResult.srCancelByUser:
                        break;

                    default:
                    {
                        // Any result not listed above logs a fixed text and ignores msgOrUrl.
                        DebugLog.WriteString(ML.GetText("Facebook_UnknowError", "Unknown Error"));
                        this.ShowShareFailPage();
                        break;
                    }
                }
                // Subscribers are told of every result, after this form has switched its own page.
                if (this.shareCompleteRefreshUIEvent != null)
                {
                    // Subscribers run on the UI thread and synchronously, inside the same call
                    // that switched the page.
                    this.shareCompleteRefreshUIEvent(Result, msgOrUrl);
                }
            }
        }

        private void ShowAuthorization()
        {
            // Repeats the not-signed-in branch of OnLoad: the connect tip is shown first, and a
            // later Navigated event brings up the browser page.
            this.ShowConnectLoadingPage();
            this.Share.ShowAuthorization();
        }

        /// <summary>
        /// An authorization failure returns to the browser page so the user can try signing in
        /// again.
        /// </summary>
        private void ShowAuthorizationError()
        {
            this.pc.ActivePage = this.WebPage;
        }

        private void ShowConnectLoadingPage()
        {
            // ML.GetText looks up the key and falls back to the given English text; the same
            // loading page serves both connecting and sharing, so the tip must be set before each
            // switch.
            this.loadingCtrl.Tips = ML.GetText("Facebook_LoadingTips", "Connect to facebook...");
            this.pc.ActivePage = this.LoadingPage;
        }

        private void ShowNetErrorProducePage()
        {
            this.pc.ActivePage = this.NetErrorPage;
        }

        private void ShowShareFailPage()
        {
            this.pc.ActivePage = this.ShareFailPage;
        }

        private void ShowShareLoadingPage()
        {
            // Gives the loading page the sharing tip, which stays until a share result switches
            // the page.
            this.loadingCtrl.Tips = ML.GetText("INF_Sharing", "Sharing");
            this.pc.ActivePage = this.LoadingPage;
        }

        private void ShowSharePage()
        {
            // The compose page is the share page; this wrapper only delegates.
            this.ShowShareProducePage();
        }

        private void ShowShareProducePage()
        {
            this.pc.ActivePage = this.ShareProucePage;
            // Repeats the visibility rule from pc_PageChanged, so the header is right even if
            // setting the same page again raises no change event.
            this.lblAccount.Visible = this.lblSignOut.Visible = (((this.pc.ActivePage != this.WebPage) && (this.pc.ActivePage != this.LoadingPage)) && !(this.pc.ActivePage == this.NetErrorPage));
        }

        private void ShowShareSuccessPage()
        {
            // The Close button on this page carries DialogResult.OK, which is the only way
            // ShareProduceByFacebook returns true.
            this.pc.ActivePage = this.ShareSucessPage;
        }

        private void ShowWebPage()
        {
            this.pc.ActivePage = this.WebPage;
        }

        /// <summary>
        /// Raised from Share_ShareComplete for every result, including a user cancel, after this
        /// form has switched its own page.
        /// </summary>
        public event ShareCompleteEvent ShareCompleteRefreshUIEvent
        {
            add
            {
                this.shareCompleteRefreshUIEvent += value;
            }
            remove
            {
                this.shareCompleteRefreshUIEvent -= value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is left null in this form, so only base.Dispose does work here.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The wizard starts on ShareFailPage, but OnLoad switches pages before
        /// the dialog is seen. The browser goes into base.Controls and is also docked by Docker on
        /// WebPage. The Cancel and Close buttons end ShowDialog through their DialogResult values,
        /// with no click handlers. lblAccount and lblSignOut start hidden until pc_PageChanged or
        /// ShowShareProducePage shows them.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new GPanel();
            this.lblAccount = new GLabel();
            this.imgFacebookLogo = new GImage();
            this.lblSignOut = new GLinkLabel();
            this.pc = new GWizardControl();
            this.ShareFailPage = new GWizardPage();
            this.imgWarning = new GImage();
            this.lblShareFail = new GLabel();
            this.lblBack = new GLinkLabel();
            this.btnCancelShareOnFail = new GButton();
            this.btnRetry = new GButton();
            this.WebPage = new GWizardPage();
            this.Docker = new GControlDocker();
            this.Browser = new MyWebBrowser();
            this.LoadingPage = new GWizardPage();
            this.loadingCtrl = new LoadingCtrl();
            this.ShareProucePage = new GWizardPage();
            this.FacebookShareProduce = new FacebookShareProduce();
            this.ShareSucessPage = new GWizardPage();
            this.llbLink = new GLinkLabel();
            this.lbResult = new GLabel();
            this.imgShareSucess = new GImage();
            this.btnCloseOnShareSucess = new GButton();
            this.NetErrorPage = new GWizardPage();
            this.ImgWaringNetError = new GImage();
            this.lblNetError = new GLabel();
            this.btnCancelOnNetError = new GButton();
            this.pnlBottom = new GPanel();
            this.pnlTop.SuspendLayout();
            ((ISupportInitialize) this.imgFacebookLogo).BeginInit();
            ((ISupportInitialize) this.pc).BeginInit();
            this.pc.SuspendLayout();
            this.ShareFailPage.SuspendLayout();
            ((ISupportInitialize) this.imgWarning).BeginInit();
            this.WebPage.SuspendLayout();
            this.LoadingPage.SuspendLayout();
            this.ShareProucePage.SuspendLayout();
            this.ShareSucessPage.SuspendLayout();
            ((ISupportInitialize) this.imgShareSucess).BeginInit();
            this.NetErrorPage.SuspendLayout();
            ((ISupportInitialize) this.ImgWaringNetError).BeginInit();
            base.SuspendLayout();
            this.pnlTop.BackgroundSkin = "FacebookShareTop";
            this.pnlTop.GControls.Add(this.lblAccount);
            this.pnlTop.GControls.Add(this.imgFacebookLogo);
            this.pnlTop.GControls.Add(this.lblSignOut);
            this.pnlTop.Location = new Point(0, 5);
            this.pnlTop.Margin = new Padding(0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(548, 30);
            this.pnlTop.TabStop = false;
            this.lblAccount.AutoSize = true;
            this.lblAccount.Location = new Point(390, 11);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Size = new Size(0, 13);
            this.lblAccount.TabStop = false;
            this.lblAccount.Visible = false;
            this.imgFacebookLogo.Location = new Point(12, 9);
            this.imgFacebookLogo.Name = "imgFacebookLogo";
            this.imgFacebookLogo.Size = new Size(160, 15);
            this.imgFacebookLogo.SkinName = "FacebookIcon";
            this.imgFacebookLogo.TabStop = false;
            this.lblSignOut.AutoSize = true;
            this.lblSignOut.LinkColor = SystemColors.ActiveCaption;
            this.lblSignOut.Location = new Point(465, 9);
            this.lblSignOut.Name = "lblSignOut";
            this.lblSignOut.Size = new Size(44, 15);
            this.lblSignOut.TabIndex = 1;
            this.lblSignOut.TabStop = true;
            this.lblSignOut.Text = "Sign out";
            this.lblSignOut.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lblSignOut.UseCompatibleTextRendering = true;
            this.lblSignOut.Visible = false;
            this.lblSignOut.Click += new EventHandler(this.lblSignOut_Click);
            this.pc.ActivePage = this.ShareFailPage;
            this.pc.BackColor = Color.LightGray;
            this.pc.Dock = DockStyle.Fill;
            this.pc.Location = new Point(0, 4);
            this.pc.Margin = new Padding(0);
            this.pc.Name = "pc";
            this.pc.Pages.Add(this.WebPage);
            this.pc.Pages.Add(this.LoadingPage);
            this.pc.Pages.Add(this.ShareProucePage);
            this.pc.Pages.Add(this.ShareSucessPage);
            this.pc.Pages.Add(this.ShareFailPage);
            this.pc.Pages.Add(this.NetErrorPage);
            this.pc.Size = new Size(549, 307);
            this.pc.TabIndex = 0;
            this.pc.TabStop = true;
            this.pc.PageChanged += new EventHandler(this.pc_PageChanged);
            this.ShareFailPage.BackColor = Color.LightGray;
            this.ShareFailPage.GControls.Add(this.imgWarning);
            this.ShareFailPage.GControls.Add(this.lblShareFail);
            this.ShareFailPage.GControls.Add(this.lblBack);
            this.ShareFailPage.GControls.Add(this.btnCancelShareOnFail);
            this.ShareFailPage.GControls.Add(this.btnRetry);
            this.ShareFailPage.Name = "ShareFailPage";
            this.ShareFailPage.Size = new Size(549, 307);
            this.ShareFailPage.TabStop = false;
            this.imgWarning.Location = new Point(138, 129);
            this.imgWarning.Name = "imgWarning";
            this.imgWarning.Size = new Size(49, 50);
            this.imgWarning.SkinName = "InfoImage";
            this.imgWarning.TabStop = false;
            this.lblShareFail.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblShareFail.Location = new Point(213, 129);
            this.lblShareFail.Name = "lblShareFail";
            this.lblShareFail.Size = new Size(325, 38);
            this.lblShareFail.TabStop = false;
            this.lblShareFail.Text = "Failed to connect with facebook. Please check your Internet connection and try again.";
            this.lblBack.AutoSize = true;
            this.lblBack.Location = new Point(213, 166);
            this.lblBack.Name = "lblBack";
            this.lblBack.Size = new Size(99, 13);
            this.lblBack.TabIndex = 0;
            this.lblBack.TabStop = true;
            this.lblBack.Text = "Back to share page";
            this.lblBack.Click += new EventHandler(this.lblBack_Click);
            this.btnCancelShareOnFail.DialogResult = DialogResult.Cancel;
            this.btnCancelShareOnFail.Location = new Point(455, 270);
            this.btnCancelShareOnFail.Name = "btnCancelShareOnFail";
            this.btnCancelShareOnFail.Size = new Size(71, 26);
            this.btnCancelShareOnFail.TabIndex = 3;
            this.btnCancelShareOnFail.Text = "Cancel";
            this.btnRetry.Location = new Point(378, 270);
            this.btnRetry.Name = "btnRetry";
            this.btnRetry.Size = new Size(71, 26);
            this.btnRetry.TabIndex = 2;
            this.btnRetry.Text = "Retry";
            this.btnRetry.Click += new EventHandler(this.btnRetry_Click);
            this.WebPage.GControls.Add(this.Docker);
            this.WebPage.Name = "WebPage";
            this.WebPage.Size = new Size(549, 308);
            this.WebPage.TabStop = false;
            this.Docker.Dock = DockStyle.Fill;
            this.Docker.DockedControl = this.Browser;
            this.Docker.Name = "Docker";
            this.Docker.Size = new Size(536, 320);
            this.Docker.TabStop = false;
            this.Browser.Location = new Point(0, 4);
            this.Browser.MinimumSize = new Size(20, 20);
            this.Browser.Name = "Browser";
            this.Browser.ScriptErrorsSuppressed = true;
            this.Browser.Size = new Size(536, 320);
            this.Browser.TabIndex = 0;
            this.Browser.NavigateError += new WebBrowserNavigateErrorEventHandler(this.Browser_NavigateError);
            this.Browser.Navigated += new WebBrowserNavigatedEventHandler(this.Browser_Navigated);
            this.LoadingPage.GControls.Add(this.loadingCtrl);
            this.LoadingPage.Name = "LoadingPage";
            this.LoadingPage.Size = new Size(549, 307);
            this.LoadingPage.TabStop = false;
            this.loadingCtrl.Dock = DockStyle.Fill;
            this.loadingCtrl.Name = "loadingCtrl";
            this.loadingCtrl.Size = new Size(549, 307);
            this.loadingCtrl.TabIndex = 0;
            this.loadingCtrl.TabStop = true;
            this.loadingCtrl.Tips = "Connect to facebook";
            this.ShareProucePage.GControls.Add(this.FacebookShareProduce);
            this.ShareProucePage.Name = "ShareProucePage";
            this.ShareProucePage.Size = new Size(549, 307);
            this.ShareProucePage.TabStop = false;
            this.FacebookShareProduce.Name = "FacebookShareProduce";
            this.FacebookShareProduce.Size = new Size(546, 308);
            this.FacebookShareProduce.TabIndex = 0;
            this.FacebookShareProduce.TabStop = true;
            this.ShareSucessPage.GControls.Add(this.llbLink);
            this.ShareSucessPage.GControls.Add(this.lbResult);
            this.ShareSucessPage.GControls.Add(this.imgShareSucess);
            this.ShareSucessPage.GControls.Add(this.btnCloseOnShareSucess);
            this.ShareSucessPage.Name = "ShareSucessPage";
            this.ShareSucessPage.Size = new Size(549, 307);
            this.ShareSucessPage.TabStop = false;
            this.llbLink.AutoSize = true;
            this.llbLink.Location = new Point(218, 166);
            this.llbLink.Name = "llbLink";
            this.llbLink.Size = new Size(149, 13);
            this.llbLink.TabIndex = 21;
            this.llbLink.TabStop = true;
            this.llbLink.Text = "Click here to view you profile.";
            this.llbLink.Click += new EventHandler(this.llbLink_Click);
            this.lbResult.AutoSize = true;
            this.lbResult.Location = new Point(218, 132);
            this.lbResult.Name = "lbResult";
            this.lbResult.Size = new Size(187, 13);
            this.lbResult.TabStop = false;
            this.lbResult.Text = "You message was posted sucessfully!";
            this.imgShareSucess.Location = new Point(163, 132);
            this.imgShareSucess.Name = "imgShareSucess";
            this.imgShareSucess.Size = new Size(49, 50);
            this.imgShareSucess.SkinName = "ImgSuccess";
            this.imgShareSucess.TabStop = false;
            this.btnCloseOnShareSucess.DialogResult = DialogResult.OK;
            this.btnCloseOnShareSucess.Location = new Point(453, 270);
            this.btnCloseOnShareSucess.Name = "btnCloseOnShareSucess";
            this.btnCloseOnShareSucess.Size = new Size(71, 26);
            this.btnCloseOnShareSucess.TabIndex = 0;
            this.btnCloseOnShareSucess.Text = "Close";
            this.NetErrorPage.BackColor = Color.Gainsboro;
            this.NetErrorPage.GControls.Add(this.ImgWaringNetError);
            this.NetErrorPage.GControls.Add(this.lblNetError);
            this.NetErrorPage.GControls.Add(this.btnCancelOnNetError);
            this.NetErrorPage.Name = "NetErrorPage";
            this.NetErrorPage.Size = new Size(549, 307);
            this.NetErrorPage.TabStop = false;
            this.ImgWaringNetError.Location = new Point(249, 121);
            this.ImgWaringNetError.Name = "ImgWaringNetError";
            this.ImgWaringNetError.Size = new Size(49, 50);
            this.ImgWaringNetError.SkinName = "InfoImage";
            this.ImgWaringNetError.TabStop = false;
            this.lblNetError.AutoSize = true;
            this.lblNetError.Font = new Font("Tahoma", 9f);
            this.lblNetError.Location = new Point(31, 187);
            this.lblNetError.Name = "lblNetError";
            this.lblNetError.Size = new Size(484, 14);
            this.lblNetError.TabStop = false;
            this.lblNetError.Text = "Failed to connect with facebook. Please check your Internet connection and try again.";
            this.btnCancelOnNetError.DialogResult = DialogResult.Cancel;
            this.btnCancelOnNetError.Location = new Point(453, 269);
            this.btnCancelOnNetError.Name = "btnCancelOnNetError";
            this.btnCancelOnNetError.Size = new Size(71, 26);
            this.btnCancelOnNetError.TabIndex = 0;
            this.btnCancelOnNetError.Text = "Cancel";
            this.pnlBottom.BackgroundSkin = "ShareBottomPanel";
            this.pnlBottom.Location = new Point(-3, 289);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(541, 30);
            this.pnlBottom.TabStop = false;
            base.AppearTransition.AnimateType = WindowAnimateType.Fade;
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.ClientSize = new Size(549, 311);
            base.ExitTransition.AnimateType = WindowAnimateType.Fade;
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.FullSkin = true;
            base.GControls.Add(this.pnlBottom);
            base.GControls.Add(this.pc);
            base.GControls.Add(this.pnlTop);
            base.Controls.Add(this.Browser);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FacebookShareForm";
            base.Padding = new Padding(0, 4, 0, 0);
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.SkinName = "LiveupSkinForm";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Share on Facebook";
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((ISupportInitialize) this.imgFacebookLogo).EndInit();
            ((ISupportInitialize) this.pc).EndInit();
            this.pc.ResumeLayout(false);
            this.ShareFailPage.ResumeLayout(false);
            this.ShareFailPage.PerformLayout();
            ((ISupportInitialize) this.imgWarning).EndInit();
            this.WebPage.ResumeLayout(false);
            this.LoadingPage.ResumeLayout(false);
            this.ShareProucePage.ResumeLayout(false);
            this.ShareSucessPage.ResumeLayout(false);
            this.ShareSucessPage.PerformLayout();
            ((ISupportInitialize) this.imgShareSucess).EndInit();
            this.NetErrorPage.ResumeLayout(false);
            this.NetErrorPage.PerformLayout();
            ((ISupportInitialize) this.ImgWaringNetError).EndInit();
            base.ResumeLayout(false);
        }
    }
}
