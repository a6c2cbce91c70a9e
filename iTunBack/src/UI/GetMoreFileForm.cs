/*
 * Shows three one-time ways to earn extra copy quota (a Facebook share, a Twitter share and a
 * survey), plus a buy button. When the form is shown, InitUI restores each task's done state from
 * its registry flag and highlights the reward amounts. Each task button opens a modal dialog. The
 * share dialogs report success through a callback, which grants the credit at once. The survey
 * callback only stores a flag in uploadFileToFtp; once its dialog closes, UploadFileToFtp grants
 * the credit, saves the survey data under Log and uploads it through the form's WebClient. Each
 * first-time credit calls registerMgr.SaveGrace, writes a registry flag and raises
 * ShareSucessRefreshUI.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Net;
using System.Windows.Forms;
using TORDEREX.BLL.ShareModule;
using WUL.Ctrls;
using WUL.Forms;
using iTunBack.Common.Config;
using iTunBack.Common.ShareModule;
using iTunBack.Common.UtilityTools;
using iTunBack.iTransferMgr;
using System.IO;
using MiroLio;

namespace iTunBack.UI
{
    /// <summary>
    /// The shown code only ever raises this with true, after a first-time reward.
    /// </summary>
    public delegate void ShareSucessRefreshUIEvent(bool success);

    public class GetMoreFileForm : GHostForm
    {
        /// <summary>
        /// These three constants are registry value names. Whether a value exists, not its content,
        /// marks a task as rewarded, so the texts must stay stable across releases.
        /// </summary>
        private const string haveShareFaceBook = "HadShareFaceBook";
        private const string haveShareTwitter = "HadShareTwitter";
        private const string haveSurvery = "HadSurvery";
        private RegisterMgr registerMgr;
        private IniConfig iniConfig;
        /// <summary>
        /// Backing delegate for the public event. It is null until someone subscribes, which is why
        /// every raise checks it first.
        /// </summary>
        private ShareSucessRefreshUIEvent shareSucessRefreshUI;
        /// <summary>
        /// Only the survey callback assigns this, so it keeps its last value across later survey
        /// dialogs opened from the same form.
        /// </summary>
        private bool uploadFileToFtp = false;
        /// <summary>
        /// Passed into the CustomerSurveyInfo built for each submitted survey.
        /// </summary>
        private Transfer transfer;

        /// <summary>
        /// One client per form instance. Credentials are set on it before each upload, and it is
        /// disposed in FormClosed.
        /// </summary>
        private WebClient wc;

        private GButton btnfacebook;
        private GButton btntwitter;
        private GButton btnsurvey;
        private GButton btnBuy;
        private GRichTextBox rtbFaceBook;
        private GRichTextBox rtbTwitter;
        private GRichTextBox rtbSurvey;
        private GRichTextBox rtbBuyNow;
        private GLabel lbComletedFaceBook;
        private GLabel lbCompletedTwitter;
        private GLabel lbCompletedSurvery;
        private GLabel gLabel4;
        private GImage gImage1;
        private GImage gImage2;
        private GImage gImage3;
        private GImage gImage4;
        private GImage ImgFaceBook;
        private GImage ImgTwitter;
        private GImage ImgSurvery;
        private GPanel gPanel1;
        private GLabel gLabel1;
        private GLabel gLabel2;
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first so the control fields exist before InitUI or any
        /// handler touches them.
        /// </summary>
        public GetMoreFileForm(Transfer transfer)
        {
            InitializeComponent();
            registerMgr = RegisterMgr.GetRegisterMgr();
            iniConfig = new IniConfig();
            this.transfer = transfer;
            wc = new WebClient();
        }

       
        private void InitUI()
        {
            // Completed steps are restored from registry flags each time the form is shown, so the
            // done state survives restarts.
            if (RegeditUtils.IsRegeditExist(haveShareFaceBook))
            {
                // The done skin replaces the designer's initial one: BtnFaceBook2 becomes
                // BtnFaceBook3.
                btnfacebook.BackgroundSkin = "BtnFaceBook3";
                ImgFaceBook.Visible = true;
                lbComletedFaceBook.Visible = true;
            }

            if (RegeditUtils.IsRegeditExist(haveShareTwitter))
            {
                btntwitter.BackgroundSkin = "btnTwitter3";
                ImgTwitter.Visible = true;
                lbCompletedTwitter.Visible = true;
            }
            int countSurvery = iniConfig.ReadInteger("System", "HasSurvery", 0);
            if (RegeditUtils.IsRegeditExist(haveSurvery))
            {
                btnsurvey.BackgroundSkin = "BtnSurvery1";
                ImgSurvery.Visible = true;
                lbCompletedSurvery.Visible = true;
            }

            string text = string.Empty;
            text = rtbFaceBook.Text;
            // IndexOf returns -1 if the amount is not in the (possibly localized) text, and Select
            // with a negative start throws, so these numbers must stay in sync with the reward
            // amounts and the texts.
            rtbFaceBook.Select(text.IndexOf("500"), "500".Length);
            // Same blue as the Completed labels, so the amounts match the done markers.
            rtbFaceBook.SelectionColor = Color.FromArgb(40, 165, 230);
            // A new bold Font is derived from the box's own font, so face and size stay the same.
            rtbFaceBook.SelectionFont = new Font(rtbFaceBook.Font, FontStyle.Bold);
            // Deselecting leaves the colour and weight on the text but removes the visible
            // selection.
            rtbFaceBook.DeselectAll();

            text = rtbTwitter.Text;
            rtbTwitter.Select(text.IndexOf("300"), "300".Length);
            rtbTwitter.SelectionColor = Color.FromArgb(40, 165, 230);
            rtbTwitter.SelectionFont = new Font(rtbTwitter.Font, FontStyle.Bold);
            rtbTwitter.DeselectAll();

            text = rtbSurvey.Text;
            rtbSurvey.Select(text.IndexOf("200"), "200".Length);
            rtbSurvey.SelectionColor = Color.FromArgb(40, 165, 230);
            rtbSurvey.SelectionFont = new Font(rtbSurvey.Font, FontStyle.Bold);
            rtbSurvey.DeselectAll();

            text = rtbBuyNow.Text;
            // The highlighted word is looked up through localization so it matches whatever
            // language the buy text is shown in.
            string str = WUL.Localization.ML.GetText("INF_StrPrice", "unlimited");
            rtbBuyNow.Select(text.IndexOf(str), str.Length);
            rtbBuyNow.SelectionColor = Color.FromArgb(40, 165, 230);
            rtbBuyNow.SelectionFont = new Font(rtbBuyNow.Font, FontStyle.Bold);
            rtbBuyNow.DeselectAll();
        }


        private void btnfacebook_Click(object sender, EventArgs e)
        {
            // The handler is attached before ShowDialog, so it runs while the dialog is still
            // open. The using block then disposes the dialog once ShowDialog returns.
            using (FacebookShareForm fbShareForm = new FacebookShareForm())
            {
                fbShareForm.ShareCompleteRefreshUIEvent += new ShareCompleteEvent(facebookshareform_ShareCompleteRefreshUIEvent);
                fbShareForm.ShowDialog(this);
            }
        }

        private void facebookshareform_ShareCompleteRefreshUIEvent(ShareResult Result, string MsgOrUrl)
        {
            // Any result other than srSuccess is ignored and nothing is stored, so the user can
            // simply try again.
            if (Result == ShareResult.srSuccess)
            {
                int countFacebook = iniConfig.ReadInteger("System", "FaceBookhasShare", 0);
                // The registry flag, not the ini counter read above, decides whether this share
                // was already rewarded, so repeated successful shares add 500 only once.
                if (RegeditUtils.IsRegeditExist(haveShareFaceBook) == false)
                {
                    // The credit is saved before the flag is written; if writing the flag fails
                    // after this, a later share could credit again.
                    registerMgr.SaveGrace(500);
                    RegeditUtils.WTRegedit(haveShareFaceBook, "1");

                    lbComletedFaceBook.Visible = true;
                    ImgFaceBook.Visible = true;
                    btnfacebook.BackgroundSkin = "BtnFaceBook3";
                    if (shareSucessRefreshUI != null)
                    {
                        // Listeners run synchronously here, before the share dialog returns
                        // control.
                        shareSucessRefreshUI(true);
                    }
                }
            }
        }

        private void btntwitter_Click(object sender, EventArgs e)
        {
            using (TwitterShareForm twitterShareForm = new TwitterShareForm())
            {
                twitterShareForm.ShareCompleteRefreshUIEvent += new ShareCompleteEvent(twittershareform_ShareCompleteRefreshUIEvent);
                twitterShareForm.ShowDialog(this);
            }
        }

        private void twittershareform_ShareCompleteRefreshUIEvent(ShareResult Result, string MsgOrUrl)
        {
            if (Result == ShareResult.srSuccess)
            {
                // Same one-time rule as the Facebook share, with a 300 credit.
                if (RegeditUtils.IsRegeditExist(haveShareTwitter) == false)
                {
                    registerMgr.SaveGrace(300);
                    RegeditUtils.WTRegedit(haveShareTwitter, "1");

                    lbCompletedTwitter.Visible = true;
                    ImgTwitter.Visible = true;
                    btntwitter.BackgroundSkin = "btnTwitter3";
                    if (shareSucessRefreshUI != null)
                    {
                        shareSucessRefreshUI(true);
                    }
                }
            }
        }

        private void btnsurvey_Click(object sender, EventArgs e)
        {
            // The callback is attached before ShowDialog so it can record the submit outcome while
            // the dialog is open.
            using (CustomerSurvey surveryform = new CustomerSurvey())
            {
                surveryform.ShareCompleteRefreshUIEvent += new CustomerSurveyCompeleteEvent(surveryform_ShareCompleteRefreshUIEvent);
                surveryform.ShowDialog();
                // Called while the survey form is still inside the using block, but after
                // ShowDialog has returned, so the form is closed but not yet disposed.
                UploadFileToFtp(uploadFileToFtp);
            }
        }

        private void surveryform_ShareCompleteRefreshUIEvent(bool hasSubmit)
        {
            // Only records the outcome; the reward and upload wait until the survey dialog closes.
            uploadFileToFtp = hasSubmit;
        }

        /// <summary>
        /// Runs only after the survey dialog has closed, so hasSubmit is whatever the dialog's last
        /// completion event reported; if the event never fired it stays false and nothing is
        /// granted or uploaded.
        /// </summary>
        private void UploadFileToFtp(bool hasSubmit)
        {
            // This is the usual path when the survey was closed without submitting.
            if (!hasSubmit)
                return;
            // The registry flag makes the 200 grace credit one-time: a second submitted survey
            // skips the credit and UI update but still saves and uploads a new result file.
            if (RegeditUtils.IsRegeditExist(haveSurvery) == false)
            {
                registerMgr.SaveGrace(200);
                RegeditUtils.WTRegedit(haveSurvery, "1");

                lbCompletedSurvery.Visible = true;
                ImgSurvery.Visible = true;
                btnsurvey.BackgroundSkin = "BtnSurvery1";
                if (shareSucessRefreshUI != null)
                {
                    shareSucessRefreshUI(true);
                }
            }

            try
            {
                // The data object is filled before saving; its content depends on transfer and
                // GetFileInfo.
                CustomerSurveyInfo info = new CustomerSurveyInfo();
                info.Transfer = transfer;
                info.GetFileInfo();
                // The file name comes from the local clock down to milliseconds, e.g. 2024_3_7
                // 9_5_2_41.dat; parts are not zero-padded, and two saves in the same millisecond
                // would share a name.
                string filename = DateTime.Now.Year.ToString() + "_" + DateTime.Now.Month.ToString() + "_"
                    + DateTime.Now.Day.ToString() + " " + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString() + "_"
                      + DateTime.Now.Second.ToString()+"_"+DateTime.Now.Millisecond.ToString();
                // The same bare file name is used as the remote name in the upload below.
                filename += ".dat";
                // The Log folder under the startup path must already exist, or the save throws and
                // the catch below swallows it, so nothing is uploaded either.
                string filenamepath = Path.Combine(Application.StartupPath, "Log\\" + filename);
                // The local copy is written first because UploadFile reads its source from this
                // path.
                XmlHelper.Save<CustomerSurveyInfo>(filenamepath, info);
                if (wc != null)
                {
                    LinkMgr linkMgr = new LinkMgr();
                    // The FTP user and password come from LinkMgr and are set again on every
                    // upload.
                    wc.Credentials = new NetworkCredential(linkMgr.FeedbackFtpUser, linkMgr.FeedbackFtpPassword);
                    // Path.Combine is used on an FTP address, which joins with a slash here
                    // because the base contains no backslash; the upload is synchronous and blocks
                    // the UI thread until it finishes or fails.
                    wc.UploadFile(Path.Combine(linkMgr.FeedbackFtpPath, filename), filenamepath);
                }
            }
            catch (Exception)
            {
                DebugLog.WriteString("iTunBack UI GetMoreFileForm :异常了");
            }
        }

        private void GetMoreFileForm_Shown(object sender, EventArgs e)
        {
            // Runs on Shown rather than in the constructor, so the rich text boxes already hold
            // their final text when the amounts are highlighted.
            InitUI();

        }

        private void GetMoreFileForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The WebClient is created once per form and released when the form closes; the form
            // must not be reopened after this.
            wc.Dispose();
        }

        /// <summary>
        /// Raised with true each time a step is rewarded for the first time, so listeners can
        /// refresh the remaining quota.
        /// </summary>
        public event ShareSucessRefreshUIEvent ShareSucessRefreshUI
        {
            // Handlers are combined into the private delegate, so several listeners can subscribe
            // and each one is called on a reward.
            add { shareSucessRefreshUI += value; }
            remove { shareSucessRefreshUI -= value; }
        }

        /// <summary>
        /// components stays null in the shown code, so in practice only base.Dispose does any work
        /// here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out four rows. The task buttons sit at y 39, 99, 159 and 219, 60 pixels apart, each
        /// beside its text box and arrow image. The Completed labels and check images start hidden
        /// until InitUI or a callback shows them. The buy button carries DialogResult.Yes, and the
        /// Shown and FormClosed handlers are attached at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnfacebook = new GButton();
            this.btntwitter = new GButton();
            this.btnsurvey = new GButton();
            this.btnBuy = new GButton();
            this.rtbFaceBook = new GRichTextBox();
            this.rtbTwitter = new GRichTextBox();
            this.rtbSurvey = new GRichTextBox();
            this.rtbBuyNow = new GRichTextBox();
            this.lbComletedFaceBook = new GLabel();
            this.lbCompletedTwitter = new GLabel();
            this.lbCompletedSurvery = new GLabel();
            this.gLabel4 = new GLabel();
            this.gImage1 = new GImage();
            this.gImage2 = new GImage();
            this.gImage3 = new GImage();
            this.gImage4 = new GImage();
            this.ImgFaceBook = new GImage();
            this.ImgTwitter = new GImage();
            this.ImgSurvery = new GImage();
            this.gPanel1 = new GPanel();
            this.gLabel1 = new GLabel();
            this.gLabel2 = new GLabel();
            ((ISupportInitialize)(this.gImage1)).BeginInit();
            ((ISupportInitialize)(this.gImage2)).BeginInit();
            ((ISupportInitialize)(this.gImage3)).BeginInit();
            ((ISupportInitialize)(this.gImage4)).BeginInit();
            ((ISupportInitialize)(this.ImgFaceBook)).BeginInit();
            ((ISupportInitialize)(this.ImgTwitter)).BeginInit();
            ((ISupportInitialize)(this.ImgSurvery)).BeginInit();
            this.SuspendLayout();
            // 
            // btnfacebook
            // 
            this.btnfacebook.BackgroundSkin = "BtnFaceBook2";
            this.btnfacebook.Location = new Point(466, 39);
            this.btnfacebook.Name = "btnfacebook";
            this.btnfacebook.Size = new Size(42, 42);
            this.btnfacebook.TabIndex = 0;
            this.btnfacebook.Click += new EventHandler(this.btnfacebook_Click);
            // 
            // btntwitter
            // 
            this.btntwitter.BackgroundSkin = "btnTwitter2";
            this.btntwitter.Location = new Point(466, 99);
            this.btntwitter.Name = "btntwitter";
            this.btntwitter.Size = new Size(42, 42);
            this.btntwitter.TabIndex = 1;
            this.btntwitter.Click += new EventHandler(this.btntwitter_Click);
            // 
            // btnsurvey
            // 
            this.btnsurvey.BackgroundSkin = "BtnSurvery";
            this.btnsurvey.Location = new Point(466, 159);
            this.btnsurvey.Name = "btnsurvey";
            this.btnsurvey.Size = new Size(42, 42);
            this.btnsurvey.TabIndex = 2;
            this.btnsurvey.Click += new EventHandler(this.btnsurvey_Click);
            // 
            // btnBuy
            // 
            this.btnBuy.BackgroundSkin = "BtnBuyNow";
            this.btnBuy.DialogResult = DialogResult.Yes;
            this.btnBuy.Location = new Point(466, 219);
            this.btnBuy.Name = "btnBuy";
            this.btnBuy.Size = new Size(42, 42);
            this.btnBuy.TabIndex = 3;
            // 
            // rtbFaceBook
            // 
            this.rtbFaceBook.BackColor = Color.Transparent;
            this.rtbFaceBook.BorderStyle = BorderStyle.None;
            this.rtbFaceBook.EditMode = false;
            this.rtbFaceBook.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.rtbFaceBook.ForeColor = Color.FromArgb(111, 111, 111);
            this.rtbFaceBook.Location = new Point(94, 42);
            this.rtbFaceBook.Name = "rtbFaceBook";
            this.rtbFaceBook.Size = new Size(322, 37);
            this.rtbFaceBook.SkinName = "Edit1";
            this.rtbFaceBook.TabIndex = 0;
            this.rtbFaceBook.TabStop = true;
            this.rtbFaceBook.Text = "Share this program with your facebook fans to get an extra 500 song bonus.";
            // 
            // rtbTwitter
            // 
            this.rtbTwitter.BackColor = Color.Transparent;
            this.rtbTwitter.BorderStyle = BorderStyle.None;
            this.rtbTwitter.EditMode = false;
            this.rtbTwitter.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.rtbTwitter.ForeColor = Color.FromArgb(111, 111, 111);
            this.rtbTwitter.Location = new Point(94, 101);
            this.rtbTwitter.Name = "rtbTwitter";
            this.rtbTwitter.Size = new Size(322, 37);
            this.rtbTwitter.SkinName = "Edit1";
            this.rtbTwitter.TabIndex = 4;
            this.rtbTwitter.TabStop = true;
            this.rtbTwitter.Text = "Share this program with your twitter friends to get an extra 300 song bonus.";
            // 
            // rtbSurvey
            // 
            this.rtbSurvey.BackColor = Color.Transparent;
            this.rtbSurvey.BorderStyle = BorderStyle.None;
            this.rtbSurvey.EditMode = false;
            this.rtbSurvey.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.rtbSurvey.ForeColor = Color.FromArgb(111, 111, 111);
            this.rtbSurvey.Location = new Point(94, 160);
            this.rtbSurvey.Name = "rtbSurvey";
            this.rtbSurvey.Size = new Size(322, 37);
            this.rtbSurvey.SkinName = "Edit1";
            this.rtbSurvey.TabIndex = 5;
            this.rtbSurvey.TabStop = true;
            this.rtbSurvey.Text = "Finish this survey to help us make better products and get an extra 200 song bonus.";
            // 
            // rtbBuyNow
            // 
            this.rtbBuyNow.BackColor = Color.Transparent;
            this.rtbBuyNow.BorderStyle = BorderStyle.None;
            this.rtbBuyNow.EditMode = false;
            this.rtbBuyNow.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.rtbBuyNow.ForeColor = Color.FromArgb(111, 111, 111);
            this.rtbBuyNow.Location = new Point(34, 220);
            this.rtbBuyNow.Name = "rtbBuyNow";
            this.rtbBuyNow.Size = new Size(377, 41);
            this.rtbBuyNow.SkinName = "Edit1";
            this.rtbBuyNow.TabIndex = 6;
            this.rtbBuyNow.TabStop = true;
            this.rtbBuyNow.Text = "or register this program for just $9.9 to copy unlimited songs, videos, podcasts, audio books, eBooks and ringtones.";
            // 
            // lbComletedFaceBook
            // 
            this.lbComletedFaceBook.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbComletedFaceBook.ForeColor = Color.FromArgb(40, 165, 230);
            this.lbComletedFaceBook.Location = new Point(196, 58);
            this.lbComletedFaceBook.Name = "lbComletedFaceBook";
            this.lbComletedFaceBook.Size = new Size(71, 13);
            this.lbComletedFaceBook.TabStop = false;
            this.lbComletedFaceBook.Text = "Completed!";
            this.lbComletedFaceBook.Visible = false;
            // 
            // lbCompletedTwitter
            // 
            this.lbCompletedTwitter.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbCompletedTwitter.ForeColor = Color.FromArgb(40, 165, 230);
            this.lbCompletedTwitter.Location = new Point(190, 117);
            this.lbCompletedTwitter.Name = "lbCompletedTwitter";
            this.lbCompletedTwitter.Size = new Size(71, 13);
            this.lbCompletedTwitter.TabStop = false;
            this.lbCompletedTwitter.Text = "Completed!";
            this.lbCompletedTwitter.Visible = false;
            // 
            // lbCompletedSurvery
            // 
            this.lbCompletedSurvery.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbCompletedSurvery.ForeColor = Color.FromArgb(40, 165, 230);
            this.lbCompletedSurvery.Location = new Point(236, 177);
            this.lbCompletedSurvery.Name = "lbCompletedSurvery";
            this.lbCompletedSurvery.Size = new Size(71, 13);
            this.lbCompletedSurvery.TabStop = false;
            this.lbCompletedSurvery.Text = "Completed!";
            this.lbCompletedSurvery.Visible = false;
            // 
            // gLabel4
            // 
            this.gLabel4.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.gLabel4.ForeColor = Color.FromArgb(40, 165, 230);
            this.gLabel4.Location = new Point(28, 43);
            this.gLabel4.Name = "gLabel4";
            this.gLabel4.Size = new Size(47, 27);
            this.gLabel4.TabStop = false;
            this.gLabel4.Text = "Free";
            this.gLabel4.TextRenderingHint = TextRenderingHint.AntiAlias;
            this.gLabel4.UseCompatibleTextRendering = true;
            // 
            // gImage1
            // 
            this.gImage1.Location = new Point(422, 51);
            this.gImage1.Name = "gImage1";
            this.gImage1.Size = new Size(27, 19);
            this.gImage1.SkinName = "ImgGo";
            this.gImage1.TabStop = false;
            // 
            // gImage2
            // 
            this.gImage2.Location = new Point(422, 111);
            this.gImage2.Name = "gImage2";
            this.gImage2.Size = new Size(27, 19);
            this.gImage2.SkinName = "ImgGo";
            this.gImage2.TabStop = false;
            // 
            // gImage3
            // 
            this.gImage3.Location = new Point(422, 171);
            this.gImage3.Name = "gImage3";
            this.gImage3.Size = new Size(27, 19);
            this.gImage3.SkinName = "ImgGo";
            this.gImage3.TabStop = false;
            // 
            // gImage4
            // 
            this.gImage4.Location = new Point(422, 231);
            this.gImage4.Name = "gImage4";
            this.gImage4.Size = new Size(27, 19);
            this.gImage4.SkinName = "ImgGo";
            this.gImage4.TabStop = false;
            // 
            // ImgFaceBook
            // 
            this.ImgFaceBook.Location = new Point(270, 57);
            this.ImgFaceBook.Name = "ImgFaceBook";
            this.ImgFaceBook.Size = new Size(17, 17);
            this.ImgFaceBook.SkinName = "ImgRight";
            this.ImgFaceBook.TabStop = false;
            this.ImgFaceBook.Visible = false;
            // 
            // ImgTwitter
            // 
            this.ImgTwitter.Location = new Point(267, 116);
            this.ImgTwitter.Name = "ImgTwitter";
            this.ImgTwitter.Size = new Size(17, 17);
            this.ImgTwitter.SkinName = "ImgRight";
            this.ImgTwitter.TabStop = false;
            this.ImgTwitter.Visible = false;
            // 
            // ImgSurvery
            // 
            this.ImgSurvery.Location = new Point(311, 175);
            this.ImgSurvery.Name = "ImgSurvery";
            this.ImgSurvery.Size = new Size(17, 17);
            this.ImgSurvery.SkinName = "ImgRight";
            this.ImgSurvery.TabStop = false;
            this.ImgSurvery.Visible = false;
            // 
            // gPanel1
            // 
            this.gPanel1.BackgroundSkin = "pnlbottom";
            this.gPanel1.Location = new Point(10, 193);
            this.gPanel1.Name = "gPanel1";
            this.gPanel1.Size = new Size(513, 110);
            this.gPanel1.TabStop = false;
            // 
            // gLabel1
            // 
            this.gLabel1.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.gLabel1.ForeColor = Color.FromArgb(40, 165, 230);
            this.gLabel1.Location = new Point(28, 103);
            this.gLabel1.Name = "gLabel1";
            this.gLabel1.Size = new Size(47, 27);
            this.gLabel1.TabStop = false;
            this.gLabel1.Text = "Free";
            this.gLabel1.TextRenderingHint = TextRenderingHint.AntiAlias;
            this.gLabel1.UseCompatibleTextRendering = true;
            // 
            // gLabel2
            // 
            this.gLabel2.Font = new Font("Arial", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.gLabel2.ForeColor = Color.FromArgb(40, 165, 230);
            this.gLabel2.Location = new Point(28, 162);
            this.gLabel2.Name = "gLabel2";
            this.gLabel2.Size = new Size(47, 27);
            this.gLabel2.TabStop = false;
            this.gLabel2.Text = "Free";
            this.gLabel2.TextRenderingHint = TextRenderingHint.AntiAlias;
            this.gLabel2.UseCompatibleTextRendering = true;
            // 
            // GetMoreFileForm
            // 
            this.AllowTransparency = true;
            this.AppearTransition.AnimateType = WindowAnimateType.Blend;
            this.AppearTransition.Duration = 100;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(538, 321);
            this.ExitTransition.AnimateType = WindowAnimateType.Blend;
            this.ExitTransition.Duration = 100;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.FullSkin = true;
            this.GControls.Add(this.gPanel1);
            this.GControls.Add(this.btnfacebook);
            this.GControls.Add(this.btntwitter);
            this.GControls.Add(this.btnsurvey);
            this.GControls.Add(this.btnBuy);
            this.GControls.Add(this.rtbFaceBook);
            this.GControls.Add(this.rtbTwitter);
            this.GControls.Add(this.rtbSurvey);
            this.GControls.Add(this.rtbBuyNow);
            this.GControls.Add(this.lbComletedFaceBook);
            this.GControls.Add(this.lbCompletedTwitter);
            this.GControls.Add(this.lbCompletedSurvery);
            this.GControls.Add(this.gLabel4);
            this.GControls.Add(this.gImage1);
            this.GControls.Add(this.gImage2);
            this.GControls.Add(this.gImage3);
            this.GControls.Add(this.gImage4);
            this.GControls.Add(this.ImgFaceBook);
            this.GControls.Add(this.ImgTwitter);
            this.GControls.Add(this.ImgSurvery);
            this.GControls.Add(this.gLabel1);
            this.GControls.Add(this.gLabel2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GetMoreFileForm";
            this.ShowInTaskbar = false;
            this.SkinName = "skinForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Copy more songs for free";
            this.FormClosed += new FormClosedEventHandler(this.GetMoreFileForm_FormClosed);
            this.Shown += new EventHandler(this.GetMoreFileForm_Shown);
            ((ISupportInitialize)(this.gImage1)).EndInit();
            ((ISupportInitialize)(this.gImage2)).EndInit();
            ((ISupportInitialize)(this.gImage3)).EndInit();
            ((ISupportInitialize)(this.gImage4)).EndInit();
            ((ISupportInitialize)(this.ImgFaceBook)).EndInit();
            ((ISupportInitialize)(this.ImgTwitter)).EndInit();
            ((ISupportInitialize)(this.ImgSurvery)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
