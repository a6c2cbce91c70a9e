/*
 * Drives FacebookShare, TwitterShare, oAuthTwitter, SysUtil's share settings and GetMoreFileForm's
 * share bonus against a local ShareServer. xUnit builds a new instance for each test, so the
 * constructor gives each test its own server on a free loopback port and writes the INI [HTTP]
 * URLs that point the share clients at it. Dispose stops the server and deletes the INI. Shares
 * that finish asynchronously report through OnShareComplete, which records the result and sets the
 * event that WaitForResult waits on. Private handlers are reached by reflection so they can be fed
 * exact inputs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using iTunBack.Common.Config;
using iTunBack.Common.ShareModule;
using iTunBack.Common.UtilityTools;
using iTunBack.UI;
using Microsoft.Win32;
using MiroLio;
using ShareService;
using TORDEREX.BLL;
using TORDEREX.BLL.ShareModule;
using Xunit;

namespace iTunBack.Tests
{
    /// <summary>
    /// Sharing against the stand-in Graph/Twitter service, which the program's INI [HTTP] settings
    /// point at; a signed-in user is one whose token SysSettings holds.
    /// </summary>
    public class ShareTests : IDisposable
    {
        /// <summary>
        /// The INI has the test host's executable path with a .ini extension; deleting it in both
        /// the constructor and Dispose keeps settings from carrying over between tests.
        /// </summary>
        static string IniPath { get { return Path.ChangeExtension(Application.ExecutablePath, ".ini"); } }
        readonly ShareServer server;
        /// <summary>
        /// Completions can arrive on another thread, so every access to this list takes a lock on
        /// it.
        /// </summary>
        readonly List<KeyValuePair<ShareResult, string>> results = new List<KeyValuePair<ShareResult, string>>();
        /// <summary>
        /// Set by the first completion and never reset, which is fine because each test gets a
        /// fresh instance.
        /// </summary>
        readonly ManualResetEvent completed = new ManualResetEvent(false);

        public ShareTests()
        {
            File.Delete(IniPath);
            // Binding to port 0 makes the OS choose a free port; the probe is stopped so
            // ShareServer can bind that same port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The server accepts only these two tokens, so the refusal tests use any other token.
            server = new ShareServer(port, new[] { "fb-token", "tw-token" }, null);
            string url = "http://127.0.0.1:" + port;
            IniConfig ini = new IniConfig();
            ini.WriteString("System", "CodeKey2", "K3yC0de");
            ini.WriteString("HTTP", "FacebookGraphUrl", url);
            ini.WriteString("HTTP", "TwitterApiUrl", url);
            ini.WriteString("HTTP", "TwitterUrl", url);
            // Twitter's OAuth endpoints go to the /oauth path of the same server.
            ini.WriteString("HTTP", "TwitterOAuthUrl", url + "/oauth");
        }

        public void Dispose()
        {
            server.Dispose();
            File.Delete(IniPath);
        }

        void OnShareComplete(ShareResult result, string msgOrUrl)
        {
            lock (results) results.Add(new KeyValuePair<ShareResult, string>(result, msgOrUrl));
            completed.Set();
        }

        KeyValuePair<ShareResult, string> WaitForResult()
        {
            // Fails the test if no result arrives within 10 seconds.
            Assert.True(completed.WaitOne(10000));
            // The 200 ms pause lets a second, unexpected completion arrive, so Assert.Single below
            // can catch it.
            Thread.Sleep(200);
            // Assert.Single returns the one recorded result and fails if there are none or
            // several.
            lock (results) return Assert.Single(results);
        }

        [Fact]
        public void FacebookSharePostsTheLinkAndAnswersWithItsPermalink()
        {
            // Holding a token makes the user count as signed in. The account details arrive later,
            // so the next lines poll for them for up to 10 seconds.
            SysSettings.FacebookAccessToken = "fb-token";
            FacebookShare share = new FacebookShare(new WebBrowser());
            Assert.True(share.HasLogined);
            Assert.True(SpinWait.SpinUntil(() => share.UserId == ShareServer.UserId && share.Account == ShareServer.UserName, 10000));
            share.ShareComplete += OnShareComplete;
            // The message contains &, + and a literal %25, and the asserts on post.Text check that
            // they reach the server unchanged.
            share.Share(new[] { "Songs & videos + more 100%25 back", "http://www.vendor.example/mobile/ipod-to-itunes/", "true" });

            KeyValuePair<ShareResult, string> result = WaitForResult();
            Post post = Assert.Single(server.Posts);
            Assert.Equal(ShareResult.srSuccess, result.Key);
            // The result is a permalink built from the new post's id and the server's user id.
            Assert.Equal("http://www.facebook.com/permalink.php?story_fbid=" + post.Id + "&id=" + ShareServer.UserId, result.Value);
            Assert.Equal("/me/links", post.Path);
            Assert.Equal("Songs & videos + more 100%25 back", post.Text);
            Assert.Equal("http://www.vendor.example/mobile/ipod-to-itunes/", post.Link);
            // After the share, the album id reported by the server is stored in SysSettings; this
            // also happens asynchronously.
            Assert.True(SpinWait.SpinUntil(() => SysSettings.FacebookWallPhotosAlbumId == ShareServer.WallPhotosAlbumId, 10000));
        }

        [Fact]
        public void FacebookShareReportsOneNetErrorWhenTheTokenIsRefused()
        {
            SysSettings.FacebookAccessToken = "stale-token";
            FacebookShare share = new FacebookShare(new WebBrowser());
            Thread test = Thread.CurrentThread;
            List<ShareResult> raised = new List<ShareResult>();
            share.ShareComplete += delegate(ShareResult result, string msg) { if (Thread.CurrentThread == test) raised.Add(result); };
            share.ShareLink("hello", "http://www.vendor.example/");
            Assert.Equal(ShareResult.srNetError, Assert.Single(raised));
            Assert.Empty(server.Posts);
        }

        [Fact]
        public void TwitterSharePostsTheStatusAndLinksItUnderTheAccount()
        {
            // The server checks the token, as the assert on post.Token shows.
            SysSettings.TwitterToken = "tw-token";
            SysSettings.TwitterTokenSecret = "tw-secret";
            TwitterShare share = new TwitterShare(new WebBrowser());
            Assert.True(SpinWait.SpinUntil(() => share.Account == ShareServer.ScreenName, 10000));
            share.ShareComplete += OnShareComplete;
            share.Share(new[] { "Songs & videos + more 100% back http://www.vendor.example/" });

            KeyValuePair<ShareResult, string> result = WaitForResult();
            Post post = Assert.Single(server.Posts);
            Assert.Equal(ShareResult.srSuccess, result.Key);
            // The status URL is built from the account's screen name and the new post's id.
            Assert.Equal("https://twitter.com/#!/tester/status/" + post.Id, result.Value);
            // Here the literal %, the & and the URL all travel inside one status text.
            Assert.Equal("Songs & videos + more 100% back http://www.vendor.example/", post.Text);
            Assert.Equal("tw-token", post.Token);
        }

        [Fact]
        public void TwitterShareReportsANetErrorWhenTheTokenIsRefused()
        {
            SysSettings.TwitterToken = "stale-token";
            SysSettings.TwitterTokenSecret = "tw-secret";
            TwitterShare share = new TwitterShare(new WebBrowser());
            share.ShareComplete += OnShareComplete;
            share.Share(new[] { "hello" });
            // A refused token produces one srNetError, delivered through the asynchronous path.
            Assert.Equal(ShareResult.srNetError, WaitForResult().Key);
            Assert.Empty(server.Posts);
        }

        [Fact]
        public void ATwitterAuthorizePageWithoutTheCodeIsPassedOver()
        {
            TwitterShare share = new TwitterShare(new WebBrowser());   // no page loads here, so it holds no code
            bool answered = false;
            share.AuthorizationSuccess += delegate { answered = true; };
            share.AuthorizationFail += delegate { answered = true; };
            // Calls the private Navigated handler as if the browser had just reached the authorize
            // URL. With no code on the page, neither AuthorizationSuccess nor AuthorizationFail
            // may fire.
            typeof(TwitterShare).GetMethod("innerExplorer_Navigated", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(share, new object[] { null, new WebBrowserNavigatedEventArgs(new Uri("https://api.twitter.com/oauth/authorize")) });
            Assert.False(answered);
        }

        [Fact]
        public void ShareSettingsReadBackAsSetAndBothNetworksAreOnAtFirst()
        {
            // With a fresh INI, both networks are on.
            Assert.Equal(ShareType.All, SysUtil.GetShareType());
            // Turning Facebook off leaves Twitter on.
            SysUtil.SetShare(ShareType.FaceBook, false);
            Assert.Equal(ShareType.Twitter, SysUtil.GetShareType());
            // Setting All to true turns both back on.
            SysUtil.SetShare(ShareType.All, true);
            Assert.Equal(ShareType.All, SysUtil.GetShareType());
        }

        [Fact]
        public void oAuthTwitterSwapsThePinForAnAccessTokenThatPosts()
        {
            oAuthTwitter oAuth = new oAuthTwitter();
            string link = oAuth.AuthorizationLinkGet();
            // The request token comes from the local server, but the authorization link is still
            // built on api.twitter.com, with the token after oauth_token=.
            Assert.StartsWith("https://api.twitter.com/oauth/authorize?oauth_token=request", link);
            // Takes the request token out of the link and exchanges it, together with a PIN. The
            // server answers with an access token that starts with "access" and a secret equal to
            // "secret" plus that token.
            oAuth.AccessTokenGet(link.Substring(link.IndexOf("oauth_token=") + "oauth_token=".Length), "1234567");
            Assert.StartsWith("access", oAuth.Token);
            Assert.Equal("secret" + oAuth.Token, oAuth.TokenSecret);
            // A GET signed with the new access token is accepted, and the server returns the
            // tester account's XML.
            Assert.Contains("<screen_name>tester</screen_name>", oAuth.oAuthWebRequest(oAuthTwitter.Method.GET,
                new LinkMgr().TwitterUrl + "/account/verify_credentials.xml", ""));
            // Exchanging a request token the server never issued throws WebException.
            Assert.Throws<WebException>(() => oAuth.AccessTokenGet("request-never-issued", "1234567"));
        }

        [Fact]
        public void oAuthTwitterSignsThePublishedExampleRequest()
        {
            // The example request of Twitter's "Creating a signature" guide, with its signature.
            const string consumerSecret = "kAzPIfP79Ty20p7aeg5IA8N2EOpkZ0VliBBeS8T7aCc";
            const string tokenSecret = "LsukesMgRwP8rfpOu3erTl4C94tRXMEQjU6YOh0gV";
            const string baseString = "POST&https%3A%2F%2Fapi.twitter.com%2F1.1%2Fstatuses%2Fupdate.json&include_entities%3Dtrue"
                + "%26oauth_consumer_key%3Dxvz1evFS4wEEPTGEFPHBog%26oauth_nonce%3DkYjzVBB8Y0ZFabxSWbWovY3uYSQ2pTgmZeNu2VS4cg"
                + "%26oauth_signature_method%3DHMAC-SHA1%26oauth_timestamp%3D1318622958"
                + "%26oauth_token%3D379629081-TrCcUDmFiGpMDrEGElAFRpVFFO2IwXVlP3tqZFKd%26oauth_version%3D1.0"
                + "%26status%3DHello%2520Ladies%2520%252B%2520Gentlemen%252C%2520a%2520signed%2520OAuth%2520request%2521";
            string expected;
            // Works out the expected signature directly: an HMAC-SHA1 keyed by the two secrets
            // joined with &, computed over the base string and Base64-encoded. The next assert
            // pins this value.
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.ASCII.GetBytes(consumerSecret + "&" + tokenSecret)))
                expected = Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString)));
            Assert.Equal("hCtSmYh+iHYCEqBWrE7C7hYmtUk=", expected);

            // The parameters are out of order and unencoded, and include_entities appears only in
            // the URL's query. GenerateSignature therefore has to merge, sort and percent-encode
            // them to rebuild the same base string.
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "status", "Hello Ladies + Gentlemen, a signed OAuth request!" },
                { "oauth_version", "1.0" },
                { "oauth_token", "379629081-TrCcUDmFiGpMDrEGElAFRpVFFO2IwXVlP3tqZFKd" },
                { "oauth_timestamp", "1318622958" },
                { "oauth_signature_method", "HMAC-SHA1" },
                { "oauth_nonce", "kYjzVBB8Y0ZFabxSWbWovY3uYSQ2pTgmZeNu2VS4cg" },
                { "oauth_consumer_key", "xvz1evFS4wEEPTGEFPHBog" },
            };
            Assert.Equal(expected, oAuthTwitter.GenerateSignature(consumerSecret, tokenSecret, "POST",
                "https://api.twitter.com/1.1/statuses/update.json?include_entities=true", parameters));
        }

        [Fact]
        public void ASuccessfulShareAddsItsBonusOnceAndNeverRegisters()
        {
            // Removes both per-network flags so each bonus can be earned again.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\" + Application.ProductName))
            {
                key.DeleteValue("HadShareFaceBook", false);
                key.DeleteValue("HadShareTwitter", false);
            }
            RegisterMgr registerMgr = RegisterMgr.GetRegisterMgr();
            int before = registerMgr.TimesLeft;
            int refreshed = 0;
            using (GetMoreFileForm form = new GetMoreFileForm(null))
            {
                form.ShareSucessRefreshUI += delegate { refreshed++; };
                // A failed share and a network error grant no copies and set no flag.
                Complete(form, "facebookshareform_ShareCompleteRefreshUIEvent", ShareResult.srFail);
                Complete(form, "twittershareform_ShareCompleteRefreshUIEvent", ShareResult.srNetError);
                Assert.Equal(before, registerMgr.TimesLeft);
                Assert.False(RegeditUtils.IsRegeditExist("HadShareFaceBook"));

                // Traced through: the first Facebook success adds 500, and the repeat adds nothing
                // because HadShareFaceBook is now set. Twitter's first success adds 300, which
                // gives before + 800.
                Complete(form, "facebookshareform_ShareCompleteRefreshUIEvent", ShareResult.srSuccess);
                Complete(form, "facebookshareform_ShareCompleteRefreshUIEvent", ShareResult.srSuccess);
                Assert.Equal(before + 500, registerMgr.TimesLeft);
                Complete(form, "twittershareform_ShareCompleteRefreshUIEvent", ShareResult.srSuccess);
                Complete(form, "twittershareform_ShareCompleteRefreshUIEvent", ShareResult.srSuccess);
                Assert.Equal(before + 800, registerMgr.TimesLeft);
            }
            // The refresh event fired twice, once for each network's first success.
            Assert.Equal(2, refreshed);
            Assert.True(RegeditUtils.IsRegeditExist("HadShareFaceBook"));
            Assert.True(RegeditUtils.IsRegeditExist("HadShareTwitter"));
            // Bonus copies never turn a trial into a registration.
            Assert.False(registerMgr.Registered);
            // Takes back the 800 copies granted above.
            registerMgr.SaveGrace(-800);
        }

        /// <summary>
        /// Calls a private completion handler by name, passing the given result and a fixed
        /// permalink.
        /// </summary>
        static void Complete(GetMoreFileForm form, string handler, ShareResult result)
        {
            typeof(GetMoreFileForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { result, "http://www.facebook.com/permalink.php?story_fbid=1" });
        }
    }
}
