using System;
using System.Text;
using iTunBack.Common.UtilityTools;

namespace iTunBack.Common.ShareModule
{
    /// <summary>
    /// 网址编码与浏览器 Cookies
    /// UrlEncode/UrlDecode are System.Web's (UrlDecode also reads %uXXXX).
    /// </summary>
    public static class HttpUtility
    {
        public static string UrlEncode(string str)
        {
            return System.Web.HttpUtility.UrlEncode(str);
        }

        public static string UrlDecode(string str)
        {
            return System.Web.HttpUtility.UrlDecode(str);
        }

        /// <summary>
        /// Expires the embedded browser's cookies for the url: each one gets an expiry date a day
        /// before now plus days, so 0 removes them at once. Where WinINet is missing nothing happens.
        /// </summary>
        public static void CleanCookies(string url, int days)
        {
            try
            {
                int size = 4096;
                StringBuilder cookies = new StringBuilder(size);
                if (!WinApi.InternetGetCookie(url, null, cookies, ref size))
                    return;
                string expires = "; expires = " + DateTime.UtcNow.AddDays(days - 1).ToString("R");
                foreach (string cookie in cookies.ToString().Split(';'))
                {
                    string name = cookie.Split('=')[0].Trim();
                    if (name.Length > 0)
                        WinApi.InternetSetCookie(url, name, expires);
                }
            }
            catch (Exception e)
            {
                DebugLog.WriteString("CleanCookies: " + e.Message);
            }
        }
    }
}
