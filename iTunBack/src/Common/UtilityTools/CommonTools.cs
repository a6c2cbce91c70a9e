using System;
using System.Net;
using System.Text;
using System.Windows.Forms;
using iTunBack.Common.ShareModule;

namespace iTunBack.Common.UtilityTools
{
    /// <summary>
    /// 常用工具：打开网页、错误提示、提交表单
    /// </summary>
    public static class CommonTools
    {
        public enum PostResult
        {
            prSucess,
            prFail,
            prUnkownError
        }

        /// <summary>
        /// 在默认浏览器中打开链接
        /// </summary>
        public static bool OpenUrl(string url, bool openInNewWindow)
        {
            DebugLog.WriteString("iTunBack CommonTools OpenUrl: " + url);
            return SysUtil.OpenUrl(url, openInNewWindow);
        }

        /// <summary>
        /// Shows the message as it is; the first argument, when given, is the caption.
        /// </summary>
        public static void ShowError(string msg, params object[] args)
        {
            string caption = (args != null && args.Length > 0 && args[0] != null) ? args[0].ToString() : Application.ProductName;
            MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// POSTs the form-encoded data; the reply counts as a success when it contains successMark.
        /// </summary>
        public static PostResult PostData(string url, string postData, string successMark)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    byte[] reply = client.UploadData(url, "POST", Encoding.UTF8.GetBytes(postData));
                    return Encoding.UTF8.GetString(reply).Contains(successMark) ? PostResult.prSucess : PostResult.prFail;
                }
            }
            catch (Exception ex)
            {
                DebugLog.WriteException(ex);
                return PostResult.prUnkownError;
            }
        }
    }
}
