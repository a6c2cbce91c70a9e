using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using iTunBack.Common.Config;

namespace TORDEREX.BLL
{
    /// <summary>
    /// Twitter 的 OAuth 1.0a 授权与签名请求
    /// PIN ("oob") flow: a request token, the authorize page in the browser, then the PIN is swapped
    /// for an access token. Every request is signed with HMAC-SHA1 in an Authorization header.
    /// </summary>
    internal class oAuthTwitter
    {
        public enum Method { GET, POST, DELETE };

        private const string sConsumerKey = "YOUR_TWITTER_CONSUMER_KEY";
        private const string sConsumerSecret = "YOUR_TWITTER_CONSUMER_SECRET";
        // The page TwitterShare watches in the browser; oauth_token must stay its last parameter.
        private const string sAuthorizeUrl = "https://api.twitter.com/oauth/authorize";

        private string token = String.Empty;
        private string tokenSecret = String.Empty;
        private string requestTokenSecret = String.Empty;

        public string Token
        {
            get { return token; }
            set { token = value; }
        }

        public string TokenSecret
        {
            get { return tokenSecret; }
            set { tokenSecret = value; }
        }

        /// <summary>
        /// Gets a request token and returns the authorize page for it, or null when none came back.
        /// </summary>
        public string AuthorizationLinkGet()
        {
            NameValueCollection reply = System.Web.HttpUtility.ParseQueryString(
                SignedRequest(Method.POST, new LinkMgr().TwitterOAuthUrl + "/request_token", String.Empty, String.Empty, String.Empty, "oauth_callback", "oob"));
            if (String.IsNullOrEmpty(reply["oauth_token"]))
                return null;
            requestTokenSecret = reply["oauth_token_secret"] ?? String.Empty;
            return sAuthorizeUrl + "?oauth_token=" + reply["oauth_token"];
        }

        /// <summary>
        /// Swaps the authorized request token and its PIN for the access token, which becomes Token
        /// and TokenSecret (empty when the reply has none).
        /// </summary>
        public void AccessTokenGet(string requestToken, string verifier)
        {
            NameValueCollection reply = System.Web.HttpUtility.ParseQueryString(
                SignedRequest(Method.POST, new LinkMgr().TwitterOAuthUrl + "/access_token", String.Empty, requestToken, requestTokenSecret, "oauth_verifier", verifier));
            Token = reply["oauth_token"] ?? String.Empty;
            TokenSecret = reply["oauth_token_secret"] ?? String.Empty;
        }

        /// <summary>
        /// Sends a request signed with Token and TokenSecret and returns the reply body. postData is
        /// form-encoded: the body of a POST, the query of other methods.
        /// </summary>
        public string oAuthWebRequest(Method method, string url, string postData)
        {
            return SignedRequest(method, url, postData, Token, TokenSecret, null, null);
        }

        private string SignedRequest(Method method, string url, string postData, string token, string tokenSecret, string extraName, string extraValue)
        {
            if (method != Method.POST && !String.IsNullOrEmpty(postData))
            {
                url += (url.IndexOf('?') < 0 ? "?" : "&") + postData;
                postData = String.Empty;
            }
            List<KeyValuePair<string, string>> body = ParseParameters(postData);
            List<KeyValuePair<string, string>> oauth = new List<KeyValuePair<string, string>>();
            oauth.Add(new KeyValuePair<string, string>("oauth_consumer_key", sConsumerKey));
            oauth.Add(new KeyValuePair<string, string>("oauth_nonce", Guid.NewGuid().ToString("N")));
            oauth.Add(new KeyValuePair<string, string>("oauth_signature_method", "HMAC-SHA1"));
            oauth.Add(new KeyValuePair<string, string>("oauth_timestamp", ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString()));
            if (!String.IsNullOrEmpty(token))
                oauth.Add(new KeyValuePair<string, string>("oauth_token", token));
            oauth.Add(new KeyValuePair<string, string>("oauth_version", "1.0"));
            if (extraName != null)
                oauth.Add(new KeyValuePair<string, string>(extraName, extraValue));

            List<KeyValuePair<string, string>> all = new List<KeyValuePair<string, string>>(oauth);
            all.AddRange(body);
            oauth.Add(new KeyValuePair<string, string>("oauth_signature", GenerateSignature(sConsumerSecret, tokenSecret, method.ToString(), url, all)));

            StringBuilder header = new StringBuilder("OAuth ");
            foreach (KeyValuePair<string, string> p in oauth)
                header.Append(header.Length > 6 ? ", " : "").Append(Encode(p.Key)).Append("=\"").Append(Encode(p.Value)).Append('"');

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method.ToString();
            request.Headers[HttpRequestHeader.Authorization] = header.ToString();
            if (method == Method.POST)
            {
                byte[] data = Encoding.UTF8.GetBytes(JoinParameters(body, true));
                request.ContentType = "application/x-www-form-urlencoded";
                using (Stream s = request.GetRequestStream())
                {
                    s.Write(data, 0, data.Length);
                }
            }
            using (WebResponse response = request.GetResponse())
            {
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// HMAC-SHA1 signature of a request: the base string is the method, the URL without its
        /// query and the sorted, encoded parameters (those given plus the URL's query), each encoded
        /// and joined by '&amp;'; the key is the encoded consumer secret and token secret.
        /// </summary>
        internal static string GenerateSignature(string consumerSecret, string tokenSecret, string method, string url, IEnumerable<KeyValuePair<string, string>> parameters)
        {
            Uri uri = new Uri(url);
            List<KeyValuePair<string, string>> all = ParseParameters(uri.Query.TrimStart('?'));
            all.AddRange(parameters);
            List<KeyValuePair<string, string>> encoded = all.ConvertAll(p => new KeyValuePair<string, string>(Encode(p.Key), Encode(p.Value)));
            encoded.Sort((a, b) => a.Key == b.Key ? String.CompareOrdinal(a.Value, b.Value) : String.CompareOrdinal(a.Key, b.Key));

            string baseUrl = uri.Scheme + "://" + uri.Host + (uri.IsDefaultPort ? "" : ":" + uri.Port) + uri.AbsolutePath;
            string baseString = method.ToUpper() + "&" + Encode(baseUrl) + "&" + Encode(JoinParameters(encoded, false));
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.ASCII.GetBytes(Encode(consumerSecret) + "&" + Encode(tokenSecret ?? String.Empty))))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString)));
            }
        }

        /// <summary>
        /// RFC 3986 percent-encoding of the UTF-8 bytes, as OAuth requires.
        /// </summary>
        private static string Encode(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(value))
            {
                char c = (char)b;
                if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '-' || c == '.' || c == '_' || c == '~')
                    sb.Append(c);
                else
                    sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        private static List<KeyValuePair<string, string>> ParseParameters(string formData)
        {
            List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
            NameValueCollection values = System.Web.HttpUtility.ParseQueryString(formData ?? String.Empty);
            foreach (string key in values.AllKeys)
            {
                if (key != null)
                    result.Add(new KeyValuePair<string, string>(key, values[key]));
            }
            return result;
        }

        private static string JoinParameters(List<KeyValuePair<string, string>> parameters, bool encode)
        {
            List<string> pairs = parameters.ConvertAll(p => encode ? Encode(p.Key) + "=" + Encode(p.Value) : p.Key + "=" + p.Value);
            return String.Join("&", pairs.ToArray());
        }
    }
}
