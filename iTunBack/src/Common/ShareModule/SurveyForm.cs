/*
 * Runs a modal survey dialog: it checks the answers, builds a form-encoded string from them and
 * posts it, then swaps the question panel for a result panel. The Submit button drives everything:
 * a first click validates and posts, and after a successful post the same button only closes the
 * dialog. SubmitSurvey turns the controls' checked states and texts into the query string, and
 * PostSurvey sends it and writes the outcome into the result panel's label and image. The
 * CheckedChanged handlers keep each free-text box enabled only while its matching option is
 * checked. Callers supply extra text through SysInfo before submitting and can subscribe to
 * ShareCompleteRefreshUIEvent, which fires only after a successful post.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using WUL.Ctrls;

using iTunBack.Common.UtilityTools;
using WUL.Animation;
using WUL.Forms;
using WUL.Support;
using WUL.Localization;

namespace iTunBack.Common.ShareModule
{
    public partial class SurveyForm : GHostForm
    {
        /// <summary>
        /// 事件句柄定义
        /// </summary>
        private System.EventHandler shareCompleteRefreshUIEvent;
        /// <summary>
        /// Builds the controls, then overrides the Silver and Pink backgrounds set in
        /// InitializeComponent.
        /// </summary>
        public SurveyForm()
        {
            InitializeComponent();

            // Both panels sit at the same location and size, so only one of them should be visible
            // at a time.
            this.pnlResult.BackColor = Color.Transparent;
            this.pnlInput.BackColor = Color.Transparent;
            // The result panel starts hidden, so the questions show first; btnSubmit_Click shows
            // it only after a successful post.
            this.pnlResult.Hide();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // The button caption doubles as the form's state. After a successful post it reads the
            // localized "Close", and the next click only closes the dialog with OK. The check
            // compares against the same localized text that the success branch sets.
            if (btnSubmit.Text != ML.GetText("INF_SurveryForm_Close", "Close"))
            {
                // Every warning is hidden first, so only this pass's results can block submission
                // below.
                lbNote1.Visible = false;
                lbNote2.Visible = false;
                lbnote3.Visible = false;
                lbRequired1.Visible = false;
                lbRequired2.Visible = false;
                lbRequired3.Visible = false;
                lbRequired4.Visible = false;


                // Questions 1, 2, 3 and 5 must have an answer; the age group, comments and e-mail
                // address may be left blank.
                if (NoCheckBoxChecked(pnl1))
                {
                    lbRequired1.Visible = true;
                }
                // An "Other" answer needs its text box filled; whitespace alone counts as empty
                // because of Trim.
                if (this.chbFrist9.Checked && this.edtFrist.Text.Trim() == "")
                {
                    lbNote1.Text = ML.GetText("INF_SurveryForm_Please_InputTextInArea1Edit", "Please Input Text int 1.\"Others\"");
                    lbNote1.Visible = true;
                    edtFrist.Select();
                }

                if (NoCheckBoxChecked(pnl2))
                {
                    lbRequired2.Visible = true;
                }

                if (NoCheckBoxChecked(pnl3))
                {
                    lbRequired3.Visible = true;
                }
                if (this.chbThree6.Checked && this.edtThirthed.Text.Trim() == "")
                {
                    lbNote2.Text = ML.GetText("INF_SurveryForm_Please_InputTextInArea2Edit", "Please Input 3.\"Others\"");
                    lbNote2.Visible = true;
                    edtThirthed.Select();
                }

                // Question 5 uses radio buttons, so its panel is tested with the radio-button
                // helper instead of the checkbox one.
                if (NoRadioButtonChecked(pnl5))
                {
                    lbRequired4.Visible = true;
                }
                // These options are radio buttons in one group, so normally at most one of the
                // three checks below can set lbnote3; if several checks fail, the last Select call
                // gets the focus.
                if (rdbfifth1.Checked && this.edtThree.Text.Trim() == "")
                {
                    lbnote3.Text = ML.GetText("INF_SurveryForm_Please_InputTextInArea3Edit", "Please Input 5.\"No. Because \"");
                    lbnote3.Visible = true;
                    edtThree.Select();
                }
                if (rdbfifth4.Checked && this.edtFourth.Text.Trim() == "")
                {
                    lbnote3.Text = ML.GetText("INF_SurveryForm_Please_InputTextInArea4Edit", "Please Input 5.\"Have no idea now. It depends on \"");
                    lbnote3.Visible = true;
                    edtFourth.Select();
                }
                if (rdbfifth5.Checked && this.edtFifth.Text.Trim() == "")
                {
                    lbnote3.Text = ML.GetText("INF_SurveryForm_Please_InputTextInArea5Edit", "Please Input 5.\"Other \"");
                    lbnote3.Visible = true;
                    edtFifth.Select();
                }
                // Any warning shown by this pass stops the click here, so nothing is posted until
                // every required answer and text is filled in.
                if (lbNote1.Visible || lbNote2.Visible || lbnote3.Visible || lbRequired1.Visible || lbRequired2.Visible || lbRequired3.Visible || lbRequired4.Visible)
                {
                    return;
                }
                // On success the caption changes, so the next click takes the close branch; the
                // result label and image were already set by PostSurvey.
                if (SubmitSurvey())
                {
                    btnSubmit.Text = ML.GetText("INF_SurveryForm_Close", "Close");
                    this.pnlInput.Hide();
                    this.pnlResult.Show();
                    this.pnlResult.BringToFront();
                    
                    // Subscribers get the button's own sender and event args, not the form.
                    if (this.shareCompleteRefreshUIEvent != null)
                    {
                        this.shareCompleteRefreshUIEvent(sender, e);
                    }
                }
                else
                {
                    // The result panel stays hidden on failure; the user sees only the error box,
                    // and the form's DialogResult becomes No.
                    CommonTools.ShowError(ML.GetText("INF_PostSurveryFail", "Post Survery Fail"));
                    this.DialogResult = System.Windows.Forms.DialogResult.No;
                }
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        /// <summary>
        /// Returns true when no GCheckBox among the panel's Controls is checked, and stops at the
        /// first checked one. Controls of other types are skipped, so a panel holding no checkboxes
        /// also returns true.
        /// </summary>
        private bool NoCheckBoxChecked(GPanel ContainControl)
        {
            bool bNoneChecked = true;
            foreach (GControl ctrl in ContainControl.Controls)
            {
                if (ctrl is GCheckBox)
                {
                    if ((ctrl as GCheckBox).Checked)
                    {
                        bNoneChecked = false;
                        break;
                    }

                }
            }
            return bNoneChecked;
        }
        /// <summary>
        /// Same scan as NoCheckBoxChecked, but for GRadioButton; other control types are ignored.
        /// </summary>
        private bool NoRadioButtonChecked(GPanel ContainControl)
        {
            bool bNoneChecked = true;
            foreach (GControl ctrl in ContainControl.Controls)
            {
                if (ctrl is GRadioButton)
                {
                    if ((ctrl as GRadioButton).Checked)
                    {
                        bNoneChecked = false;
                        break;
                    }
                }
            }
            return bNoneChecked;
        }
        /// <summary>
        /// Builds the post body as key=value pairs joined by "&amp;". Each checked option adds a
        /// "[]" entry with its value N1, N2 and so on, and each option with a text box adds an "O"
        /// entry carrying the URL-encoded trimmed text. For example, checking iPhone and Other with
        /// "Zune" gives "Q2069[]=N2&amp;Q2069[]=N9&amp;Q2069O9=Zune&amp;".
        /// </summary>
        private bool SubmitSurvey()
        {
            StringBuilder sb = new StringBuilder();
            string firstTitle = "Q2069";  //第一个题目
            if (this.chbFrist1.Checked)
            {
                sb.Append(string.Format(firstTitle + @"[]={0}&", "N1"));
            }
            if (this.chbFrist2.Checked)
            {
                sb.Append(string.Format(firstTitle + @"[]={0}&", "N2"));
            }
            if (this.chbFrist3.Checked)
            {
                sb.Append(string.Format(firstTitle + @"[]={0}&", "N3"));
            }
            if (this.chbFrist4.Checked)
            {
                sb.Append(string.Format(firstTitle + @"[]={0}&", "N4"));
            }
            if (this.chbFrist5.Checked)
            {
                sb.Append(string.Format(firstTitle + @"[]={0}&", "N5"));

            }
            if (this.chbFrist6.Checked)
            {
                sb.Append(string.Format(firstTitle + @"[]={0}&", "N6"));

            }
            if (this.chbFrist7.Checked)
            {
                sb.Append(string.Format(firstTitle + @"[]={0}&", "N7"));

            }
            if (this.chbFrist8.Checked)
            {
                sb.Append(string.Format(firstTitle + @"[]={0}&", "N8"));

            }
            if (this.chbFrist9.Checked)
            {
                sb.Append(string.Format(firstTitle + @"[]={0}&", "N9"));
                // The text goes through UrlEncode, so characters such as "&" or "=" typed by the
                // user cannot split the body into extra fields.
                sb.Append(string.Format(firstTitle + @"O9={0}&", HttpUtility.UrlEncode(this.edtFrist.Text.Trim())));
            }

            string secondTitle = "Q2070";  //第二个题目
            if (this.chbSecond1.Checked)
            {
                sb.Append(string.Format(secondTitle + @"[]={0}&", "N1"));
            }
            if (this.chbSecond2.Checked)
            {
                sb.Append(string.Format(secondTitle + @"[]={0}&", "N2"));
            }
            if (this.chbSecond3.Checked)
            {
                sb.Append(string.Format(secondTitle + @"[]={0}&", "N3"));
            }
            if (this.chbSecond4.Checked)
            {
                sb.Append(string.Format(secondTitle + @"[]={0}&", "N4"));
            }
            if (this.chbSecond5.Checked)
            {
                sb.Append(string.Format(secondTitle + @"[]={0}&", "N5"));

            }
            if (this.chbSecond6.Checked)
            {
                sb.Append(string.Format(secondTitle + @"[]={0}&", "N6"));

            }

            string thirdTitle = "Q2071"; //第三个题目
            if (this.chbThree1.Checked)
            {
                sb.Append(string.Format(thirdTitle + @"[]={0}&", "N1"));
            }
            if (this.chbThree2.Checked)
            {
                sb.Append(string.Format(thirdTitle + @"[]={0}&", "N2"));
            }
            if (this.chbThree3.Checked)
            {
                sb.Append(string.Format(thirdTitle + @"[]={0}&", "N3"));
            }
            if (this.chbThree4.Checked)
            {
                sb.Append(string.Format(thirdTitle + @"[]={0}&", "N4"));
            }
            if (this.chbThree5.Checked)
            {
                sb.Append(string.Format(thirdTitle + @"[]={0}&", "N5"));

            }
            if (this.chbThree6.Checked)
            {
                sb.Append(string.Format(thirdTitle + @"[]={0}&", "N6"));
                sb.Append(string.Format(thirdTitle + @"O6={0}&", HttpUtility.UrlEncode(this.edtThirthed.Text.Trim())));

            }

            // For question 4 nothing is appended when no age button is checked, since validation
            // does not require it.
            string fourthTitle = "Q2072";  //第四个题目
            if (this.rdbFourth1.Checked)
            {
                sb.Append(string.Format(fourthTitle + @"[]={0}&", "N1"));
            }
            if (this.rdbFourth2.Checked)
            {
                sb.Append(string.Format(fourthTitle + @"[]={0}&", "N2"));
            }
            if (this.rdbFourth3.Checked)
            {
                sb.Append(string.Format(fourthTitle + @"[]={0}&", "N3"));
            }
            if (this.rdbFourth4.Checked)
            {
                sb.Append(string.Format(fourthTitle + @"[]={0}&", "N4"));
            }
            if (this.rdbFourth5.Checked)
            {
                sb.Append(string.Format(fourthTitle + @"[]={0}&", "N5"));

            }
            if (this.rdbFourth6.Checked)
            {
                sb.Append(string.Format(fourthTitle + @"[]={0}&", "N6"));

            }
            if (this.rdbFourth7.Checked)
            {
                sb.Append(string.Format(fourthTitle + @"[]={0}&", "N7"));

            }
            if (this.rdbFourth8.Checked)
            {
                sb.Append(string.Format(fourthTitle + @"[]={0}&", "N8"));

            }

            string fifthTitle = "Q2073";  //第五个题目
            if (this.rdbfifth1.Checked)
            {
                sb.Append(string.Format(fifthTitle + @"[]={0}&", "N1"));
                sb.Append(string.Format(fifthTitle + @"O1={0}&", HttpUtility.UrlEncode(this.edtThree.Text.Trim())));
            }
            if (this.rdbfifth2.Checked)
            {
                sb.Append(string.Format(fifthTitle + @"[]={0}&", "N2"));
            }
            if (this.rdbfifth3.Checked)
            {
                sb.Append(string.Format(fifthTitle + @"[]={0}&", "N3"));
            }
            if (this.rdbfifth4.Checked)
            {
                sb.Append(string.Format(fifthTitle + @"[]={0}&", "N4"));
                sb.Append(string.Format(fifthTitle + @"O4={0}&", HttpUtility.UrlEncode(this.edtFourth.Text.Trim())));
            }
            if (this.rdbfifth5.Checked)
            {
                sb.Append(string.Format(fifthTitle + @"[]={0}&", "N5"));
                sb.Append(string.Format(fifthTitle + @"O5={0}&", HttpUtility.UrlEncode(this.edtFifth.Text.Trim())));
            }
            // Comments, e-mail and system info are sent only when non-empty after trimming;
            // SysInfo is not trimmed, and a null value is skipped by IsNullOrEmpty.
            if (!string.IsNullOrEmpty(this.tbSuggestion.Text.Trim()))  //备注信息
            {
                sb.Append(string.Format(@"Q2074={0}&", HttpUtility.UrlEncode(this.tbSuggestion.Text.Trim())));
            }
            if (!string.IsNullOrEmpty(this.edtEmail.Text.Trim()))  //邮件地址
            {
                sb.Append(string.Format(@"Q2075={0}&", HttpUtility.UrlEncode(this.edtEmail.Text.Trim())));
            }
            if (!string.IsNullOrEmpty(this.sysinfo))               //系统信息
            {
                sb.Append(string.Format(@"Q2076={0}&", HttpUtility.UrlEncode(this.sysinfo)));
            }
            // These trailing fields are fixed constants and are appended on every submission after
            // all the answers.
            sb.Append(string.Format(@"finish={0}&", "Submit"));    //以下字段固定
            sb.Append(string.Format(@"start={0}&", "0"));
            sb.Append(string.Format(@"end={0}&", "8"));
            sb.Append(string.Format(@"survey_id={0}&", "262"));
            sb.Append(string.Format(@"op={0}&", ""));
            sb.Append(string.Format(@"pagebreak={0}&", "0"));
            // The last pair has no trailing "&", so the body never ends with an empty field.
            sb.Append(string.Format(@"ufid={0}", "203.0.113.66-1310970495-1647428339"));

            return PostSurvey(sb.ToString());

        }
        /// <summary>
        /// Sends the body to the fixed survey address through CommonTools.PostData and maps its
        /// result. On success it also sets the result panel's image and text. Only prSucess returns
        /// true; any other outcome, including a value not listed in the switch, returns false.
        /// </summary>
        private bool PostSurvey(string PostData)
        {
            bool bresult = false;
            string strHttpUrl = @"http://support.syromex.example/cbs/index.php?module=content&submod=survey&method=show_survey&id=262&revision=1&iframe=1&jump_iframe=1";
            // The third argument is a text fragment passed through unchanged to
            // CommonTools.PostData along with the URL and body.
            switch (CommonTools.PostData(strHttpUrl, PostData, "window.location.replace("))
            {
                case CommonTools.PostResult.prSucess:
                    bresult = true;
                    // Set before btnSubmit_Click shows pnlResult, so the panel already holds this
                    // outcome when it appears.
                    imgResult.SkinName = "RightImage";
                    lblResult.Text = ML.GetText("INF_PostSurverySuccess", "Post Survery Success");
                    break;
                case CommonTools.PostResult.prFail:
                    imgResult.SkinName = "ErrorImage";
                    lblResult.Text = ML.GetText("INF_PostSurveryFail", "Post Survery Fail");
                    break;
                case CommonTools.PostResult.prUnkownError:
                    imgResult.SkinName = "ErrorImage";
                    lblResult.Text = ML.GetText("INF_PostSurveryUnkownError", "Unkown Error");
                    break;
            }
            return bresult;
        }

        /// <summary>
        /// Explicit accessors store handlers in the private delegate field, which lets
        /// btnSubmit_Click test it for null and invoke it directly.
        /// </summary>
        public event EventHandler ShareCompleteRefreshUIEvent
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

        /// <summary>
        /// The text box is enabled only while its option is selected. When another radio button
        /// takes the selection, the box is disabled again, but its text stays; SubmitSurvey sends
        /// that text only for the checked option.
        /// </summary>
        private void rdbfifth1_CheckedChanged(object sender, EventArgs e)
        {
            this.edtThree.Enabled = rdbfifth1.Checked;
            if (rdbfifth1.Checked)
                this.edtThree.Select();
        }

        /// <summary>
        /// Same pairing for the "It depends on" option and its edit box, which starts disabled in
        /// InitializeComponent.
        /// </summary>
        private void rdbfifth4_CheckedChanged(object sender, EventArgs e)
        {
            this.edtFourth.Enabled = rdbfifth4.Checked;
            if (rdbfifth4.Checked)
                this.edtFourth.Select();
        }

        /// <summary>
        /// Same pairing for question 5's "Other" option, whose text goes out under the O5 key.
        /// </summary>
        private void rdbfifth5_CheckedChanged(object sender, EventArgs e)
        {
            this.edtFifth.Enabled = rdbfifth5.Checked;
            if (rdbfifth5.Checked)
                this.edtFifth.Select();
        }

        /// <summary>
        /// Checkbox version of the same rule: the box follows the checkbox state, and checking it
        /// moves focus there for typing.
        /// </summary>
        private void chbThree6_CheckedChanged(object sender, EventArgs e)
        {
            this.edtThirthed.Enabled = this.chbThree6.Checked;
            if (chbThree6.Checked)
                this.edtThirthed.Select();
        }

        /// <summary>
        /// Enables question 1's "Other" text box only while chbFrist9 is checked; it starts
        /// disabled in InitializeComponent.
        /// </summary>
        private void chbFrist9_CheckedChanged(object sender, EventArgs e)
        {
            this.edtFrist.Enabled = this.chbFrist9.Checked;
            if (chbFrist9.Checked)
                this.edtFrist.Select();
        }

        /// <summary>
        /// Holds whatever text the caller assigns through SysInfo; SubmitSurvey sends it as Q2076
        /// only when it is non-empty, so it must be set before Submit is clicked.
        /// </summary>
        private string sysinfo;
        public string SysInfo
        {
            get
            {
                return this.sysinfo;
            }
            set
            {
                this.sysinfo = value;
            }
        }
    }
}
