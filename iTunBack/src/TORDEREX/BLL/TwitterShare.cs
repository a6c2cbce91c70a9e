/*
 * Connects the application to Twitter through an embedded WebBrowser and OAuth. The constructor
 * loads a saved token pair from settings and, if there is one, looks up the account name;
 * otherwise ShowAuthorization fetches an authorization link on a background thread and has the
 * browser navigate to it on the UI thread. The Navigated handler first captures the request token
 * from the authorize URL, then reads the verifier code from the page, exchanges both for an access
 * token, saves it and raises success or failure. DoShare posts a status update and reports a link
 * to it. DoSignOut clears the tokens from memory, from settings and from the browser session. The
 * token fields, settings and the shared oAuth object must agree, because every request is signed
 * with whatever pair oAuth holds at that moment.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using System.Web;
using System.Security.Cryptography;
using System.Net.Security;

namespace TORDEREX.BLL
{
    internal class TwitterShare : ShareModule.SNSShare
    {

        //------------------------------------- Construtor -------------------------------------

        public TwitterShare(WebBrowser Browser)
            : base()
        {
            // Dispose removes these handlers with new delegates for the same methods; that works
            // because delegate equality compares target and method.
            innerExplorer = Browser;
            innerExplorer.Navigated += new WebBrowserNavigatedEventHandler(innerExplorer_Navigated);
            innerExplorer.DocumentCompleted+=new WebBrowserDocumentCompletedEventHandler(innerExplorer_DocumentCompleted);

            // The saved pair is copied onto oAuth before any request, so the account lookup below
            // is signed with it.
            accessToken = iTunBack.Common.ShareModule.SysSettings.TwitterToken;
            tokenSecret = iTunBack.Common.ShareModule.SysSettings.TwitterTokenSecret;
            oAuth.Token = accessToken;
            oAuth.TokenSecret = tokenSecret;
            // With no saved token, the browser gets scroll bars for the authorization page to
            // come; otherwise the account lookup runs at once, making a network call inside the
            // constructor.
            if (String.IsNullOrEmpty(accessToken))
            {
                innerExplorer.ScrollBarsEnabled = true;
            }
            else
                GetAccount();
        }

        ~TwitterShare()
        {

        }

        #region "Cancled Event"
        // Declare the event.
        public event System.EventHandler Canceled
        {
            // Handlers are kept in the private ehCanceled field; removing a handler that was never
            // added leaves the list unchanged.
            add { ehCanceled = (EventHandler)Delegate.Combine(ehCanceled, value); }
            remove { ehCanceled = (EventHandler)Delegate.Remove(ehCanceled, value); }
        }
        // Wrap event invocations inside a protected virtual method
        // to allow derived classes to override the event invocation behavior
        protected virtual void OnCanceled(EventArgs e)
        {
            // Make a temporary copy of the event to avoid possibility of
            // a race condition if the last subscriber unsubscribes
            // immediately after the null check and before the event is raised.
            EventHandler handler = ehCanceled;

            // Event will be null if there are no subscribers
            if (handler != null)
            {
                // Use the () operator to raise the event.
                handler(this, e);
            }
        }
        #endregion

        #region "Dispose Function"

        /// <summary>
        /// Unhooks the browser handlers so the browser stops calling into this object, and aborts
        /// the link thread if it is still running, before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                innerExplorer.Navigated -= new WebBrowserNavigatedEventHandler(innerExplorer_Navigated);
                innerExplorer.DocumentCompleted -= new WebBrowserDocumentCompletedEventHandler(innerExplorer_DocumentCompleted);
                if (threadGetAuthorizationUrl != null && threadGetAuthorizationUrl.IsAlive)
                {
                    threadGetAuthorizationUrl.Abort();
                    threadGetAuthorizationUrl = null;
                }
            }
            base.Dispose(disposing);
        }

        #endregion
        //------------------------------------- Fields -----------------------------------------
        public EventHandler OnNetError = null;

        private delegate void GotoUrlMethod();

        /// <summary>
        /// Called from the worker thread, so navigation is posted to the UI thread through the
        /// parent's BeginInvoke, which returns without waiting. Nothing happens for an empty url or
        /// a browser that is null, disposed or has no parent to invoke on.
        /// </summary>
        private void OnGetUrl(string url)
        {
            if (!String.IsNullOrEmpty(url) && innerExplorer != null
                && !innerExplorer.IsDisposed && innerExplorer.Parent != null)
            {
                this.innerExplorer.Parent.BeginInvoke(new GotoUrlMethod(delegate()
                {
                    this.innerExplorer.Navigate(url);

                }));
            }
        }


        /// <summary>
        /// Holds the token pair that signs every request this class makes.
        /// </summary>
        oAuthTwitter oAuth = new oAuthTwitter();
        /// <summary>
        /// Set by the Navigated handler from the authorize URL and used later in the token
        /// exchange.
        /// </summary>
        private string requestToken = String.Empty;
        private string tokenSecret = String.Empty;
        private Thread threadGetAuthorizationUrl = null;
        private string sAuthorizationUrl = String.Empty;
        private EventHandler ehCanceled = null;

        #region Function

        /// <summary>
        /// Clears the pair on oAuth so the link request is not signed with an old token;
        /// accessToken itself is kept until authorization succeeds. Each call starts a new thread
        /// and overwrites the reference, so Dispose can abort only the latest one.
        /// </summary>
        public override void ShowAuthorization()
        {
            oAuth.Token = String.Empty;
            oAuth.TokenSecret = String.Empty;
            tokenSecret = String.Empty;

            threadGetAuthorizationUrl = new Thread(new ThreadStart(GetUrlThreadProc));
            threadGetAuthorizationUrl.IsBackground = true;
            threadGetAuthorizationUrl.Start();
        }

        /// <summary>
        /// An empty link leads to no navigation and no error event; only a thrown exception is
        /// logged and reported through OnNetError.
        /// </summary>
        public void GetUrlThreadProc()
        {
            try
            {
                sAuthorizationUrl = oAuth.AuthorizationLinkGet();
                if (!String.IsNullOrEmpty(sAuthorizationUrl))
                {
                    OnGetUrl(sAuthorizationUrl);
                }
            }
            catch (Exception ex)
            {
                iTunBack.Common.UtilityTools.DebugLog.WriteException(ex);
                NetError();
            }

        }


        private void NetError()
        {
            if(OnNetError != null)
                OnNetError(this, EventArgs.Empty);
        }

        protected override void DoShare(object shareParams)
        {
            // shareParams must be a string array with the message at index 0; any other type
            // throws here, before any result is reported.
            string msg = ((string[])shareParams)[0];

            if (String.IsNullOrEmpty(msg))
            {
                OnShareComplete(ShareModule.ShareResult.srFail, WUL.Localization.ML.GetText("INF_ErrorParameter", @"Error Parameter"));
                return;
            }

            string resource_url = new iTunBack.Common.Config.LinkMgr().TwitterApiUrl + "/1/statuses/update.xml";

            // Line breaks become spaces, so "a\r\nb" turns into "a  b" with two spaces, then the
            // text is URL-encoded as the status form value.
            msg = msg.Replace("\r", " ").Replace("\n", " ");


            string nameValueQueryString = "status=" + HttpUtility.UrlEncode(msg);

            string result = String.Empty;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                result = oAuth.oAuthWebRequest(oAuthTwitter.Method.POST, resource_url, nameValueQueryString);
                xmlDoc.LoadXml(result);
            }
            catch(Exception ex)
            {
                // Transport errors and a reply that is not XML are reported as a network failure
                // carrying the exception message, not as a plain share failure.
                OnShareComplete(ShareModule.ShareResult.srNetError,ex.Message );
                return;
            }
           
            // The path is relative to the document node, so it matches a root element status that
            // has a child id.
            XmlNode xn = xmlDoc.SelectSingleNode("./status/id");
            if (xn != null && !String.IsNullOrEmpty(xn.InnerText))
            {
                OnShareComplete(ShareModule.ShareResult.srSuccess, String.Format(@"https://twitter.com/#!/{0}/status/{1}", Account, xn.InnerText));
            }
            else
            {
                OnShareComplete(ShareModule.ShareResult.srFail, WUL.Localization.ML.GetText("INF_FacebookShareFail", @"Share Fail"));
            }

        }


        #endregion

        #region 事件

        /// <summary>
        /// Two URL shapes are handled. The length check means the bare authorize address, with
        /// nothing after it, can only reach the second branch.
        /// </summary>
        private void innerExplorer_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            string navUrl = e.Url.ToString();
            iTunBack.Common.UtilityTools.DebugLog.WriteString(e.Url.ToString());
            if (navUrl.Length > ("https://api.twitter.com/oauth/authorize").Length &&
                navUrl.StartsWith("https://api.twitter.com/oauth/authorize") &&
                navUrl.IndexOf("oauth_token=") != -1)
            {
                // For ".../authorize?oauth_token=XYZ", tokenStart lands just after the '=', and
                // everything to the end of the URL, here "XYZ", becomes the request token.
                int tokenStart = navUrl.IndexOf("oauth_token=", 0);
                tokenStart = tokenStart + "oauth_token=".Length;
                requestToken = e.Url.ToString().Substring(tokenStart);
            }
            else if (navUrl.StartsWith("https://api.twitter.com/oauth/authorize"))
            {
                String doc = innerExplorer.DocumentText;
                // The code is read from the page HTML between these two fixed markup fragments. A
                // page without them (a denied login, an error page, a document not loaded yet)
                // holds no code, and nothing is done with it.
                int codeStart = doc.IndexOf("<kbd aria-labelledby=\"code-desc\"><code>",0);
                if (codeStart == -1)
                    return;
                codeStart = codeStart + "<kbd aria-labelledby=\"code-desc\"><code>".Length;
                int last = doc.IndexOf("</code></kbd>", codeStart);
                if (last == -1)
                    return;
                string oauth_verifier = doc.Substring(codeStart, last - codeStart);
                
                #region oAuth
                try
                {
                    // The exchange uses the request token captured on an earlier navigation, or an
                    // empty string if none was. It leaves the new pair on oAuth, which is copied
                    // to the fields before the account lookup.
                    oAuth.AccessTokenGet(requestToken, oauth_verifier);
                    accessToken = oAuth.Token;
                    tokenSecret = oAuth.TokenSecret;
                    GetAccount();

                }
                catch (Exception)
                {
                    OnAuthorizationFail(EventArgs.Empty);
                    return;
                }
                #endregion

                // Only a non-empty token is saved to settings, where the constructor will find it
                // next time.
                if (!String.IsNullOrEmpty(accessToken))
                {
                    iTunBack.Common.ShareModule.SysSettings.TwitterToken = accessToken;
                    iTunBack.Common.ShareModule.SysSettings.TwitterTokenSecret = tokenSecret;
                    OnAuthorizationSuccess(EventArgs.Empty);
                }
                else
                    OnAuthorizationFail(EventArgs.Empty);
            }

        }

        private void innerExplorer_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Asks the verify_credentials endpoint, signed with the pair on oAuth, for the screen name
        /// of the signed-in user and stores it in Account.
        /// </summary>
        protected override void DoGetAccount()
        {
            string result = String.Empty;
            XmlNode xn =null;
            // Without an access token there is nothing to look up, and base.DoGetAccount is not
            // reached.
            if (String.IsNullOrEmpty(accessToken))
            {
                return;
            }
            try
            {
                result = oAuth.oAuthWebRequest(oAuthTwitter.Method.GET, new iTunBack.Common.Config.LinkMgr().TwitterUrl + "/account/verify_credentials.xml", String.Empty);
                if (String.IsNullOrEmpty(result))
                    throw new XmlException("Empty account reply");
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(result);
                xn = xmlDoc.SelectSingleNode("./user/screen_name");
                // An empty reply or a missing screen_name is handled as any other failure below.
                if (xn == null)
                    throw new XmlException("No screen_name in the account reply");
                Account = xn.InnerText;
            }
            catch (Exception ex)
            {
                iTunBack.Common.UtilityTools.DebugLog.WriteException(ex);
                // On any error the account name is cleared, then base.DoGetAccount still runs.
                Account = String.Empty;
            }
            // Runs after Account has been either set or cleared.
            base.DoGetAccount();
        }


        /// <summary>
        /// After the base sign-out, WinINet is told to end the browser session, dropping the
        /// session cookies the WebBrowser control shares with it.
        /// </summary>
        protected override void DoSignOut()
        {
            base.DoSignOut();
            iTunBack.Common.UtilityTools.WinApi.InternetSetOption(IntPtr.Zero,
            iTunBack.Common.UtilityTools.WinApi.INTERNET_OPTION_END_BROWSER_SESSION, IntPtr.Zero, 0);

            accessToken = String.Empty;
            tokenSecret = String.Empty;
            Account = String.Empty;
            oAuth.Token = String.Empty;
            oAuth.TokenSecret = String.Empty;
            iTunBack.Common.ShareModule.SysSettings.TwitterToken = String.Empty;
            // tokenSecret was cleared above, so an empty secret is stored here.
            iTunBack.Common.ShareModule.SysSettings.TwitterTokenSecret  = tokenSecret;
            DeleteCookies();

        }


        #endregion
    }
}
