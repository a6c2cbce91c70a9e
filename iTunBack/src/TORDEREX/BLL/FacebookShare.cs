/*
 * Shares text, photos and links to a Facebook account through the Graph API, using an embedded
 * WebBrowser to run the OAuth login and read the access token from the redirect URL. The
 * constructor hooks navigation and, when SysSettings holds a saved token, starts fetching the
 * account, profile picture and "Wall Photos" album id; the Navigated handler does the same after a
 * fresh login. DoShare, an override of the SNSShare base, takes a string array and chooses a link
 * post, a photo upload or a plain feed post, each of which reports through OnShareComplete with a
 * URL built from the id in the reply. The picture and album lookups run on their own threads and
 * write into fields (imgUserHead, wallPhotoAlbumId) that ImgUserHead and ShareImage read, with
 * ShareImage waiting briefly for the album lookup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using iTunBack.Common.Config;
using iTunBack.Common.ShareModule;
using iTunBack.Common.UtilityTools;
using TORDEREX.BLL.ShareModule;
using WUL.Localization;
using HttpUtility = iTunBack.Common.ShareModule.HttpUtility;

namespace TORDEREX.BLL
{
    internal class FacebookShare : SNSShare
    {
        private const string sClientId = "YOUR_FACEBOOK_APP_ID";
        private const string sSecret = "YOUR_FACEBOOK_APP_SECRET";
        /// <summary>
        /// Comma-separated permission list, placed into the login URL as it stands, without URL
        /// encoding.
        /// </summary>
        private const string sRequestScope = "publish_stream,user_photos,photo_upload";
        /// <summary>
        /// Login is complete when the browser reaches a URL that starts with this value and has the
        /// token fragment directly after it; see FaceBookLogin_Navigated.
        /// </summary>
        private const string sRedirectUrl = "http://www.facebook.com/connect/login_success.html";
        /// <summary>
        /// Each of these fields creates its own LinkMgr only to read the Graph base URL;
        /// sWallPhotoUrlFormat takes the album id in place of {0}.
        /// </summary>
        private readonly string sAlbumsUrl = new LinkMgr().FacebookGraphUrl + "/me/albums";

        private readonly string sPhotosUrl = new LinkMgr().FacebookGraphUrl + "/me/photos";
        private readonly string sWallPhotoUrlFormat = new LinkMgr().FacebookGraphUrl + "/{0}/photos";
        private readonly string sMessageUrl = new LinkMgr().FacebookGraphUrl + "/me/feed";
        private readonly string sLinkUrl = new LinkMgr().FacebookGraphUrl + "/me/links";

        /// <summary>
        /// Marker of the token fragment; it must begin exactly where sRedirectUrl ends, or the
        /// redirect is treated as a failed login.
        /// </summary>
        private const string sAccessTokenStart = "#access_token=";
        private string userId;

        /// <summary>
        /// Hooks Navigated first so the login handler sees every page, then clears cookies for the
        /// redirect URL and logs the cookie files. With a saved token it starts the account lookup
        /// and the picture thread, and restores the album id from settings, starting an album
        /// lookup only when none was saved. Without a token it hides the browser's scroll bars
        /// until a login attempt fails.
        /// </summary>
        public FacebookShare(WebBrowser Browser)
        {
            innerExplorer = Browser;
            innerExplorer.Navigated += FaceBookLogin_Navigated;
            HttpUtility.CleanCookies(sRedirectUrl, 0);

            DisplayAllCookies();
            DebugLog.WriteString("FacebookShare Constructor：" + (string.IsNullOrEmpty(SysSettings.FacebookAccessToken) ? "no access token" : "access token present"));

            accessToken = SysSettings.FacebookAccessToken;

            if (string.IsNullOrEmpty(accessToken))
            {
                innerExplorer.ScrollBarsEnabled = false;
            }
            else
            {
                GetAccount();
                GetUserHeadPic();
                wallPhotoAlbumId = SysSettings.FacebookWallPhotosAlbumId;

                if (string.IsNullOrEmpty(wallPhotoAlbumId))
                {
                    GetWallPhotoAlbumId();
                }
            }
        }

        /// <summary>
        /// Stops a picture download that is still running and releases the cached profile image.
        /// </summary>
        ~FacebookShare()
        {
            if (threadGetUserHead != null)
            {
                if (threadGetUserHead.IsAlive)
                {
                    threadGetUserHead.Abort();
                }
                threadGetUserHead = null;
            }
            if (imgUserHead != null)
            {
                imgUserHead.Dispose();
                imgUserHead = null;
            }
        }

        /// <summary>
        /// GotUserHeadPic is raised from DoGetUserPic on the worker thread, so handlers that touch
        /// controls must marshal to the UI thread; Canceled is raised when the login page reports
        /// that the user denied access.
        /// </summary>
        public event EventHandler GotUserHeadPic;
        public event EventHandler Canceled;

        protected virtual void OnCanceled(EventArgs e)
        {
            if (Canceled != null)
            {
                Canceled(this, e);
            }
        }

        /// <summary>
        /// Builds the login URL once and keeps it in sLoginUrl; response_type=token asks for the
        /// token in the URL fragment after the redirect, which FaceBookLogin_Navigated reads.
        /// Account and accessToken are cleared before navigating so that no earlier credentials are
        /// used while the new login is in progress.
        /// </summary>
        public override void ShowAuthorization()
        {
            base.ShowAuthorization();

            if (string.IsNullOrEmpty(sLoginUrl))
            {
                sLoginUrl = string.Format("https://www.facebook.com/dialog/oauth?client_id={0}&type=user_agent&redirect_uri={1}&scope={2}&response_type=token&display=popup", sClientId, HttpUtility.UrlEncode(sRedirectUrl), sRequestScope);
            }

            Account = string.Empty;
            accessToken = string.Empty;

            if (!string.IsNullOrEmpty(sLoginUrl))
            {
                DebugLog.WriteString("ShowAuthorization 验证---------------------------");
                DebugLog.WriteString("LogionUrl:" + sLoginUrl);
                DebugLog.WriteString("-------------------------------");
            }
            else
            {
                DebugLog.WriteString("ShowAuthorization 验证---------------------------");
                DebugLog.WriteString("LogionUrl is null");
                DebugLog.WriteString("-------------------------------");
            }

            innerExplorer.Navigate(sLoginUrl);
        }

        /// <summary>
        /// Starts the download when no image is cached but does not wait for it, so the first call
        /// usually returns null; callers get the picture once GotUserHeadPic fires.
        /// </summary>
        public Image ImgUserHead
        {
            get
            {
                if (imgUserHead == null)
                {
                    GetUserHeadPic();
                }
                return imgUserHead;
            }
        }

        public string UserId
        {
            get { return userId; }

            private set { userId = value; }
        }

        /// <summary>
        /// Expects a string array: [0] message, [1] image path or link, [2] optionally the exact,
        /// case-sensitive text "true" to post [1] as a link. For example {"hi", "a.jpg"} uploads
        /// the photo, while {"hi", ""} or {"", "a.jpg"} falls through to ShareMessage, because a
        /// photo needs both parts non-empty.
        /// </summary>
        protected override void DoShare(object shareParams)
        {
            var @params = (string[])shareParams;

            if (shareParams == null)
            {
                CommonTools.ShowError("Invalid Params!");
                return;
            }
            string message = @params[0];
            string imgPath = @params[1];
            bool shareWebPage = false;

            if (@params.Length > 2 && @params[2] == "true")
            {
                shareWebPage = true;
            }

            if (shareWebPage)
            {
                ShareLink(message, imgPath);
            }
            else
            {
                if (!string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(imgPath))
                {
                    ShareImage(imgPath, message);
                }
                else
                {
                    ShareMessage(message);
                }
            }
        }

        /// <summary>
        /// The Navigated handler is removed only when disposing; the base class always receives
        /// true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                innerExplorer.Navigated -= FaceBookLogin_Navigated;
            }
            base.Dispose(true);
        }

        /// <summary>
        /// Uploads to /me/photos unless the Wall Photos album id is known, in which case the photo
        /// goes to that album.
        /// </summary>
        private void ShareImage(string sFilePath, string sMessage)
        {
            string url = sPhotosUrl;
            var keyValueList = new Dictionary<string, string>();

            keyValueList.Add("access_token", accessToken);
            // The message goes out as a multipart field, which is taken as it is, so only line
            // breaks become spaces.
            keyValueList.Add("message", sMessage.Replace("\r", " ").Replace("\n", " "));

            // With no album id yet, a lookup is started unless one is already running, then the
            // upload waits up to 3 seconds for it; if the lookup is still running after that, the
            // photo goes to /me/photos.
            if (string.IsNullOrEmpty(wallPhotoAlbumId))
            {
                if (threadGetWallPhotoAlbumId == null || !threadGetWallPhotoAlbumId.IsAlive)
                {
                    GetWallPhotoAlbumId();
                }
                if (threadGetWallPhotoAlbumId != null && threadGetWallPhotoAlbumId.IsAlive)
                {
                    threadGetWallPhotoAlbumId.Join(3000);
                }
            }

            if (!string.IsNullOrEmpty(wallPhotoAlbumId))
            {
                url = string.Format(sWallPhotoUrlFormat, wallPhotoAlbumId);
            }

            // The file is sent under the field name "source" and always declared as image/jpeg.
            HttpUploadFile(url, sFilePath, "source", "image/jpeg", keyValueList);
        }

        /// <summary>
        /// Posts a form-encoded body to /me/feed; the message has line breaks turned into spaces
        /// and is URL-encoded, while the token is appended as it is.
        /// </summary>
        private void ShareMessage(string sMessage)
        {
            string body = string.Format("message={0}&access_token={1}", HttpUtility.UrlEncode(sMessage.Replace("\r", " ").Replace("\n", " ")), accessToken);
            byte[] postData = Encoding.UTF8.GetBytes(body);
            string rTxt = string.Empty;

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(sMessageUrl);
                request.Method = "POST";
                using (Stream s = request.GetRequestStream())
                {
                    s.Write(postData, 0, postData.Length);
                }

                using (WebResponse response = request.GetResponse())
                {
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        using (var sr = new StreamReader(responseStream))
                        {
                            rTxt = sr.ReadToEnd();

                            // The first "id" in the reply is located, 4 characters are skipped to
                            // reach the value's opening quote, and the value is split at the
                            // underscore into owner id and post id. For example {"id":"123_456"}
                            // gives pID "123" and oID "456", so the permalink is
                            // story_fbid=456&id=123. A value with no underscore makes Substring
                            // throw, and that lands in the catch as srNetError.
                            int index = rTxt.IndexOf("id");
                            if (index != -1)
                            {
                                int pStart = rTxt.IndexOf("\"", index + 4);
                                int pEnd = rTxt.IndexOf("_", pStart + 1);
                                string pID = rTxt.Substring(pStart + 1, pEnd - pStart - 1);
                                int oStart = pEnd + 1;
                                int oEnd = rTxt.IndexOf("\"", oStart);
                                string oID = rTxt.Substring(oStart, oEnd - oStart);
                                string rslt = string.Format("http://www.facebook.com/permalink.php?story_fbid={1}&id={0}", pID, oID);
                                OnShareComplete(ShareResult.srSuccess, rslt);
                                return;
                            }
                            OnShareComplete(ShareResult.srFail, ML.GetText("INF_FacebookShareFail", "Share Fail"));
                            return;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DebugLog.WriteString("Exception------------");
                DebugLog.WriteException(e);
                
                OnShareComplete(ShareResult.srNetError, e.Message);
            }
        }

        /// <summary>
        /// Same request and reply pattern as ShareMessage, posting to /me/links with the link as an
        /// extra field; public, so it can also be called without DoShare.
        /// </summary>
        public void ShareLink(string sMessage, string sLink)
        {
            string body = string.Format("message={0}&link={1}&access_token={2}", HttpUtility.UrlEncode(sMessage.Replace("\r", " ").Replace("\n", " ")), sLink, accessToken);
            byte[] postData = Encoding.UTF8.GetBytes(body);
            string rTxt = string.Empty;

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(sLinkUrl);
                request.Method = "POST";

                using (Stream s = request.GetRequestStream())
                {
                    s.Write(postData, 0, postData.Length);
                }

                using (WebResponse response = request.GetResponse())
                {
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        using (var sr = new StreamReader(responseStream))
                        {
                            rTxt = sr.ReadToEnd();

                            int index = rTxt.IndexOf("id");

                            if (index != -1)
                            {
                                // A link id has no owner part, so the value runs to the closing
                                // quote and the owner id comes from UserId, which DoGetAccount
                                // fills in.
                                int pStart = rTxt.IndexOf("\"", index + 4);
                                int pEnd = rTxt.IndexOf("\"", pStart + 1);
                                string pID = rTxt.Substring(pStart + 1, pEnd - pStart - 1);
                                // UserId is empty until DoGetAccount has succeeded, and then the
                                // permalink carries an empty id.
                                string rslt = string.Format("http://www.facebook.com/permalink.php?story_fbid={0}&id={1}", pID, UserId);
                                OnShareComplete(ShareResult.srSuccess, rslt);

                                return;
                            }
                            OnShareComplete(ShareResult.srFail, ML.GetText("FacebookShareFail", "Share Fail"));

                            return;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DebugLog.WriteException(e);
                OnShareComplete(ShareResult.srNetError, e.Message);
            }
        }

        /// <summary>
        /// The logged URL is cut just before the token marker, so the token never reaches the log.
        /// The checks run in order: a denial without cancel_url cancels and signs out, a
        /// login_attempt page reloads the login dialog, and only then is the redirect URL examined.
        /// </summary>
        private void FaceBookLogin_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            string url = e.Url.ToString(); //Get current url
            int tokenIndex = url.IndexOf(sAccessTokenStart);

            DebugLog.WriteString(@"Navigate-------");
            DebugLog.WriteString("sUrl:" + (tokenIndex != -1 ? url.Substring(0, tokenIndex) : url));
            DebugLog.WriteString("----------------------------");
            if (url.IndexOf("cancel_url") == -1 && (url.IndexOf("error_reason=user_denied") != -1 || url.IndexOf("error=access_denied") != -1))
            {
                OnCanceled(EventArgs.Empty);
                DoSignOut();
            }
            else if (url.IndexOf("login_attempt") != -1)
            {
                innerExplorer.Navigate(sLoginUrl);
            }
            else if (url.StartsWith(sRedirectUrl))
            {
                // Only a URL that is exactly sRedirectUrl followed by the token marker counts as
                // success; any other page under the redirect address is reported as a failed
                // authorization.
                int index = url.IndexOf(sAccessTokenStart);

                if (index == sRedirectUrl.Length)
                {
                    // The token runs from just after the marker to the first '&'. For example,
                    // redirect + "#access_token=ABC&expires_in=0" gives start = redirect length +
                    // 14 and a token of "ABC".
                    int start = index + sAccessTokenStart.Length;
                    int end = url.IndexOf('&', index);
                    accessToken = url.Substring(start, end - start);

                    //Save access token for reuse next time.
                    SysSettings.FacebookAccessToken = accessToken;
                    GetAccount();
                    GetUserHeadPic();
                    // The album id is cleared in memory and in settings before the new lookup
                    // starts, so a different account never uploads into the album of the one used
                    // before.
                    SysSettings.FacebookWallPhotosAlbumId = wallPhotoAlbumId = string.Empty;
                    GetWallPhotoAlbumId();
                    OnAuthorizationSuccess(EventArgs.Empty);
                }
                else
                {
                    // Scroll bars come back so the user can move around the page that was reached
                    // instead of the token.
                    innerExplorer.ScrollBarsEnabled = true;
                    OnAuthorizationFail(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Builds a multipart/form-data body by hand. The boundary is made from the current tick
        /// count in hex, each form field is preceded by CRLF, "--", the boundary and CRLF, the file
        /// part follows with its full path as the filename, and a final boundary ending in "--"
        /// closes the body. The reply is read the same way as in ShareLink: the first "id" value up
        /// to its closing quote, so {"id":"789"} gives photo.php?fbid=789.
        /// </summary>
        private void HttpUploadFile(string url, string file, string paramName, string contentType, Dictionary<string, string> formFields)
        {
            string respStr = string.Empty;

            string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
            byte[] boundarybytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");

            try
            {
                var wr = (HttpWebRequest)WebRequest.Create(url);
                wr.ContentType = "multipart/form-data; boundary=" + boundary;
                wr.Method = "POST";
                wr.KeepAlive = true;
                wr.Credentials = CredentialCache.DefaultCredentials;
                using (Stream rs = wr.GetRequestStream())
                {
                    const string fieldPattern = "Content-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}";

                    // Fields are written in the dictionary's enumeration order; ShareImage adds
                    // access_token and message.
                    foreach (string name in formFields.Keys)
                    {
                        rs.Write(boundarybytes, 0, boundarybytes.Length);

                        string formitem = string.Format(fieldPattern, name, formFields[name]);
                        byte[] formitembytes = Encoding.UTF8.GetBytes(formitem);
                        rs.Write(formitembytes, 0, formitembytes.Length);
                    }

                    rs.Write(boundarybytes, 0, boundarybytes.Length);

                    const string filePattern = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";
                    string header = string.Format(filePattern, paramName, file, contentType);
                    byte[] headerbytes = Encoding.UTF8.GetBytes(header);

                    rs.Write(headerbytes, 0, headerbytes.Length);

                    // The file is copied in 4 KB chunks, so a large image is never held in memory
                    // all at once.
                    using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
                    {
                        var buffer = new byte[4096];
                        int bytesRead = 0;

                        while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                        {
                            rs.Write(buffer, 0, bytesRead);
                        }

                        fileStream.Close();
                    }

                    byte[] trailer = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
                    rs.Write(trailer, 0, trailer.Length);
                    rs.Close();
                }

                using (WebResponse wresp = wr.GetResponse())
                {
                    using (Stream responseStream = wresp.GetResponseStream())
                    {
                        using (var reader = new StreamReader(responseStream))
                        {
                            respStr = reader.ReadToEnd();

                            int index = respStr.IndexOf("id");

                            if (index != -1)
                            {
                                int pStart = respStr.IndexOf("\"", index + 4);
                                int pEnd = respStr.IndexOf("\"", pStart + 1);
                                string pID = respStr.Substring(pStart + 1, pEnd - pStart - 1);
                                string rslt = string.Format("http://www.facebook.com/photo.php?fbid={0}", pID);
                                OnShareComplete(ShareResult.srSuccess, rslt);
                            }
                            else
                            {
                                OnShareComplete(ShareResult.srFail, ML.GetText("INF_FacebookShareFail", "Share Fail"));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DebugLog.WriteException(e);
                OnShareComplete(ShareResult.srNetError, e.Message);
            }
        }

        #region Private Method

        /// <summary>
        /// sLoginUrl is built once by ShowAuthorization; imgUserHead and wallPhotoAlbumId are
        /// written by the worker threads kept in the two Thread fields, which also stop two lookups
        /// of the same kind from running together.
        /// </summary>
        private string sLoginUrl = string.Empty;
        private Image imgUserHead = null;
        private string wallPhotoAlbumId = string.Empty;
        private Thread threadGetUserHead = null;
        private Thread threadGetWallPhotoAlbumId = null;

        /// <summary>
        /// Does nothing without a token or while a download is still running; a finished thread is
        /// dropped and a new one started, so each call after completion fetches the picture again.
        /// </summary>
        private void GetUserHeadPic()
        {
            if (string.IsNullOrEmpty(accessToken))
            {
                return;
            }

            if (threadGetUserHead != null)
            {
                if (threadGetUserHead.IsAlive)
                {
                    return;
                }
                threadGetUserHead = null;
            }

            threadGetUserHead = new Thread(DoGetUserPic);
            threadGetUserHead.Start();
        }

        /// <summary>
        /// Same single-runner rule as GetUserHeadPic; ShareImage relies on this field to decide
        /// whether there is a running lookup to join.
        /// </summary>
        private void GetWallPhotoAlbumId()
        {
            if (string.IsNullOrEmpty(accessToken))
            {
                return;
            }

            if (threadGetWallPhotoAlbumId != null)
            {
                if (threadGetWallPhotoAlbumId.IsAlive)
                {
                    return;
                }
                threadGetWallPhotoAlbumId = null;
            }

            threadGetWallPhotoAlbumId = new Thread(DoGetWallPhotoAlbumId);
            threadGetWallPhotoAlbumId.Start();
        }

        /// <summary>
        /// Requests /me/picture with the token and keeps the result only when the response content
        /// type is exactly image/jpeg; any other type leaves imgUserHead as it was and raises no
        /// event, and errors are only logged.
        /// </summary>
        private void DoGetUserPic()
        {
            if (string.IsNullOrEmpty(accessToken))
            {
                return;
            }

            string query = "access_token=" + accessToken;
            string url = new LinkMgr().FacebookGraphUrl + "/me/picture?" + query;

            try
            {
                var httprequest = (HttpWebRequest)WebRequest.Create(url);

                using (WebResponse httpresponse = httprequest.GetResponse())
                {
                    if (httpresponse.ContentType == "image/jpeg")
                    {
                        using (Stream responseStream = httpresponse.GetResponseStream())
                        {
                            // A copy is kept, since an image read from a stream needs the stream
                            // while it lives and this one is closed below.
                            using (Image picture = Image.FromStream(responseStream))
                                imgUserHead = new Bitmap(picture);
                            OnGotUserPic(EventArgs.Empty);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DebugLog.WriteString("Method DoGetUserPic--------------------");
                DebugLog.WriteException(e);
                DebugLog.WriteString("----------------------------------------------------");
            }
        }

        /// <summary>
        /// Clears the album id in memory and in settings before asking, so a lookup that fails or
        /// finds nothing leaves both empty and the next ShareImage tries again.
        /// </summary>
        private void DoGetWallPhotoAlbumId()
        {
            wallPhotoAlbumId = string.Empty;
            SysSettings.FacebookWallPhotosAlbumId = string.Empty;

            if (string.IsNullOrEmpty(accessToken))
            {
                return;
            }

            string url = sAlbumsUrl + "?access_token=" + accessToken;

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);

                using (WebResponse response = request.GetResponse())
                {
                    using (var sr = new StreamReader(response.GetResponseStream()))
                    {
                        string rTxt = sr.ReadToEnd();

                        if (string.IsNullOrEmpty(rTxt))
                        {
                            return;
                        }

                        // An empty or unparseable reply returns early with the id still cleared.
                        JSONObject reply = JSONConvert.DeserializeObject(rTxt);
                        if (reply == null)
                        {
                            return;
                        }

                        var data = reply["data"] as JSONArray;
                        
                        // The first album whose trimmed name is exactly "Wall Photos" wins; its id
                        // is stored in the field and saved to settings for the next start.
                        for (int i = 0; i < data.Count; i++)
                        {
                            JSONObject album = data[i] as JSONObject;
                            if (!string.IsNullOrEmpty(album["name"].ToString()) && (album["name"].ToString().Trim() == "Wall Photos"))
                            {
                                wallPhotoAlbumId = album["id"].ToString();
                                SysSettings.FacebookWallPhotosAlbumId = wallPhotoAlbumId;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DebugLog.WriteException(e);
            }
        }

        /// <summary>
        /// Called from the picture thread, not the UI thread.
        /// </summary>
        protected void OnGotUserPic(EventArgs e)
        {
            if (GotUserHeadPic != null)
            {
                GotUserHeadPic(this, e);
            }
        }

        /// <summary>
        /// Reads name and id from the reply by text search rather than JSON parsing. For example,
        /// from {"id":"42","name":"Ann"} the name is the text after name":" up to the next quote,
        /// searched from two characters in, giving "Ann", and the id is found the same way, giving
        /// "42". The request URL is logged with the token masked.
        /// </summary>
        protected override void DoGetAccount()
        {
            if (string.IsNullOrEmpty(accessToken))
            {
                return;
            }

            string url = new LinkMgr().FacebookGraphUrl + "/me?fields=id,name&" + "access_token=" + accessToken;

            if (!string.IsNullOrEmpty(url))
            {
                DebugLog.WriteString("Method DoGetAccount------");
                DebugLog.WriteString("Request url: " + url.Replace(accessToken, "***"));
                DebugLog.WriteString("-----------------------------");
            }
            else
            {
                DebugLog.WriteString("Method DoGetAccount------");
                DebugLog.WriteString("Url is null");
                DebugLog.WriteString("-----------------------------");
            }

            try
            {
                var request = HttpWebRequest.Create(url) as HttpWebRequest;
                using (WebResponse response = request.GetResponse())
                {
                    using (Stream ioStream = response.GetResponseStream())
                    {
                        using (var sr = new StreamReader(ioStream))
                        {
                            string rTxt = sr.ReadToEnd();

                            //Get user name
                            int nStart = rTxt.IndexOf("name\":\"") + "name\":\"".Length;
                            int nLen = rTxt.IndexOf("\"", nStart + 2) - nStart;
                            Account = rTxt.Substring(nStart, nLen);
                            // Each backslash is turned into '%' before the name is passed to
                            // HttpUtility.UrlDecode.
                            Account = HttpUtility.UrlDecode(Account.Replace('\\', '%'));

                            //Get user id
                            int uStart = rTxt.IndexOf("id\":\"") + "id\":\"".Length;
                            nLen = rTxt.IndexOf("\"", uStart + 2) - uStart;
                            UserId = rTxt.Substring(uStart, nLen);
                        }
                    }
                }

                // Any exception above leaves Account empty, which the check below reports as
                // srGetAccountErr.
                if (!string.IsNullOrEmpty(Account))
                {
                    DebugLog.WriteString("Method DogetAccount-----------");
                    DebugLog.WriteString("Account:" + Account);
                    DebugLog.WriteString("--------------------------------");
                }
                else
                {
                    DebugLog.WriteString("Method DogetAccount-----------");
                    DebugLog.WriteString("Account is null");
                    DebugLog.WriteString("--------------------------------");
                }
            }
            catch (Exception e)
            {
                DebugLog.WriteException(e);
                Account = string.Empty;
            }

            // An empty account is reported through OnShareComplete as srGetAccountErr; the base
            // method runs only when a name was found.
            if (string.IsNullOrEmpty(Account))
            {
                OnShareComplete(ShareResult.srGetAccountErr, string.Empty);
            }
            else
            {
                base.DoGetAccount();
            }
        }

        /// <summary>
        /// Ends the browser session through WinApi.InternetSetOption, clears the token and account
        /// in memory and in settings, and removes cookies. Dispose(true) also unhooks Navigated, so
        /// this object no longer reacts to browser pages after sign-out.
        /// </summary>
        protected override void DoSignOut()
        {
            base.DoSignOut();
            try
            {
                WinApi.InternetSetOption(IntPtr.Zero, WinApi.INTERNET_OPTION_END_BROWSER_SESSION, IntPtr.Zero, 0); //Clear cookies
                accessToken = string.Empty;
                Account = string.Empty;
                Dispose(true);
                SysSettings.FacebookAccessToken = string.Empty;
                DebugLog.WriteString("Clean FacebookAccessToken:" + SysSettings.FacebookAccessToken);
                HttpUtility.CleanCookies(sRedirectUrl, 0);
                DeleteCookies();
            }
            catch (Exception e)
            {
                DebugLog.WriteException(e);
            }
        }

        /// <summary>
        /// Writes the paths of the files in the user's Cookies folder to the debug log, leaving out
        /// index.dat; errors are logged as their message only.
        /// </summary>
        private void DisplayAllCookies()
        {
            try
            {
                string[] cookieFiles = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Cookies));

                foreach (string cookieFile in cookieFiles)
                {
                    if (cookieFile.ToLower().IndexOf("index.dat") == -1)
                    {
                        DebugLog.WriteString("Cookies: " + cookieFile);
                    }
                }
            }
            catch (Exception e)
            {
                DebugLog.WriteString(e.Message);
            }
        }

        /// <summary>
        /// Appends a cache parameter with a random number from 0 to 9999, using "&amp;", so the
        /// given URL must already have a query string; a new Random is created on each call.
        /// </summary>
        private string randomURL(string url)
        {
            var ran = new Random();
            return url + "&cache=" + ran.Next(0, 10000);
        }

        #endregion Private Method
    }
}
