/*
 * Supplies the program's web pages, the endpoints of the share services, the feedback upload
 * settings and the auto-update switch. Each value comes from the INI file when it is present there
 * and from a built-in default otherwise. Every property reads the file again through IniConfig, so
 * nothing is kept between calls.
 */
using MiroLio;

namespace iTunBack.Common.Config
{
    /// <summary>
    /// 网页链接：读取配置文件 [HTTP] 段，没有配置时用程序的默认地址
    /// </summary>
    public class LinkMgr
    {
        private IniConfig iniConfig = new IniConfig();

        private string ReadLink(string ident, string defaultUrl)
        {
            string url = iniConfig.ReadString(PrjConst.StrHttpSec, ident, defaultUrl);
            // ReadString returns a key that is present but empty as an empty string, so "Key="
            // also falls back to defaultUrl instead of giving an empty link.
            return string.IsNullOrEmpty(url) ? defaultUrl : url;
        }

        public string ProductPage
        {
            get { return ReadLink(PrjConst.StrProductPage, "http://www.vendor.example/mobile/ipod-to-itunes/"); }
        }

        public string SupportPage
        {
            get { return ReadLink(PrjConst.StrSupportCenter, "http://www.vendor-support.example/"); }
        }

        public string OrderPage
        {
            get { return ReadLink(PrjConst.StrOrderURL, "http://www.vendor.example/mobile/ipod-to-itunes/buy.html"); }
        }

        public string HelpPage
        {
            get { return ReadLink(PrjConst.StrHelpPage, "http://www.vendor.example/mobile/ipod-to-itunes/guide.html"); }
        }

        public string ContactPage
        {
            get { return ReadLink("ContactPage", PrjConst.ContactUsURL); }
        }

        /// <summary>
        /// 分享用的 Facebook Graph 和 Twitter 接口地址（不带结尾的 /）
        /// </summary>
        public string FacebookGraphUrl
        {
            get { return ReadLink("FacebookGraphUrl", "https://graph.facebook.com"); }
        }

        public string TwitterApiUrl
        {
            get { return ReadLink("TwitterApiUrl", "http://api.twitter.com"); }
        }

        public string TwitterUrl
        {
            get { return ReadLink("TwitterUrl", "http://twitter.com"); }
        }

        public string TwitterOAuthUrl
        {
            get { return ReadLink("TwitterOAuthUrl", "https://api.twitter.com/oauth"); }
        }

        /// <summary>
        /// 调查结果上传的 FTP 地址和帐号；密码只在配置文件里，程序中不带
        /// </summary>
        public string FeedbackFtpPath
        {
            get { return ReadLink("FeedbackFtpPath", PrjConst.FtpPath); }
        }

        public string FeedbackFtpUser
        {
            get { return ReadLink("FeedbackFtpUser", PrjConst.FtpUserName); }
        }

        public string FeedbackFtpPassword
        {
            // Read directly rather than through ReadLink; a missing or empty key gives an empty
            // string.
            get { return iniConfig.ReadString(PrjConst.StrHttpSec, "FeedbackFtpPassword", string.Empty); }
        }

        /// <summary>
        /// 启动时自动检查更新；配置 [System] AutoUpdate=0 时关闭
        /// </summary>
        public bool AutoUpdate
        {
            // The default of 1 leaves updates on when the key is missing. A value that isn't an
            // integer also reads as 1, and any nonzero number, such as 2, keeps them on.
            get { return iniConfig.ReadInteger(PrjConst.StrSystemSec, "AutoUpdate", 1) != 0; }
        }

        /// <summary>
        /// 注册成功后打开产品页
        /// </summary>
        public void RegJumpURL()
        {
            // Goes through ProductPage, so a page set in the INI file takes the place of the
            // built-in one.
            UIHelper.OpenBrowser(ProductPage);
        }
    }
}
