// Stand-in for the Facebook Graph API (graph.facebook.com) and the Twitter REST and OAuth services
// (api.twitter.com, twitter.com) that iTunBack's FacebookShare, TwitterShare and oAuthTwitter call.
// It answers on http://127.0.0.1:<port>/ for the paths they use, accepts only the access tokens it
// was started with (and those it hands out through the OAuth calls), and keeps every post it gets.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace ShareService
{
    /// <summary>
    /// One post the service accepted.
    /// </summary>
    public class Post
    {
        public string Id;
        public string Path;
        public string Token;
        public string Text;
        public string Link;
    }

    public class ShareServer : IDisposable
    {
        public const string UserId = "1000";
        public const string UserName = "Tester";
        public const string ScreenName = "tester";
        public const string WallPhotosAlbumId = "3000";

        private readonly HttpListener listener = new HttpListener();
        private readonly HashSet<string> tokens;
        private readonly HashSet<string> requestTokens = new HashSet<string>();
        private readonly List<Post> posts = new List<Post>();
        private readonly string recordFile;
        private int lastId = 2000;

        /// <summary>
        /// Starts listening on 127.0.0.1:port. Each accepted post is also appended to recordFile
        /// (one tab-separated line) when one is given.
        /// </summary>
        public ShareServer(int port, IEnumerable<string> tokens, string recordFile)
        {
            this.tokens = new HashSet<string>(tokens);
            this.recordFile = recordFile;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Thread thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start();
        }

        public List<Post> Posts
        {
            get { lock (posts) return new List<Post>(posts); }
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    context.Response.Abort();
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            NameValueCollection form = HttpUtility.ParseQueryString(request.Url.Query);
            if (request.HttpMethod == "POST" && !(request.ContentType ?? "").StartsWith("multipart/"))
                form.Add(HttpUtility.ParseQueryString(body));
            // Only the token is read from this header. No OAuth signature is checked on any path,
            // unlike Twitter, which refuses a request whose signature does not match its consumer
            // and token secrets.
            Match oauth = Regex.Match(request.Headers["Authorization"] ?? "", "oauth_token=\"([^\"]*)\"");
            string oauthToken = oauth.Success ? Uri.UnescapeDataString(oauth.Groups[1].Value) : null;
            string path = request.Url.AbsolutePath;

            switch (path)
            {
                case "/oauth/request_token":
                    string requestToken = "request" + NextId();
                    lock (requestTokens) requestTokens.Add(requestToken);
                    Reply(context, 200, "text/plain", "oauth_token=" + requestToken + "&oauth_token_secret=secret" + requestToken + "&oauth_callback_confirmed=true");
                    return;
                case "/oauth/access_token":
                    bool authorized;
                    lock (requestTokens) authorized = oauthToken != null && requestTokens.Remove(oauthToken);
                    // Any non-empty oauth_verifier passes here. Twitter accepts only the verifier
                    // it issued for that request token.
                    if (!authorized || !Regex.IsMatch(request.Headers["Authorization"], "oauth_verifier=\"[^\"]+\""))
                        break;
                    string accessToken = "access" + NextId();
                    lock (tokens) tokens.Add(accessToken);
                    Reply(context, 200, "text/plain", "oauth_token=" + accessToken + "&oauth_token_secret=secret" + accessToken + "&screen_name=" + ScreenName);
                    return;
                case "/1/statuses/update.xml":
                case "/account/verify_credentials.xml":
                    if (!Accepted(oauthToken))
                        break;
                    if (path == "/account/verify_credentials.xml")
                        Reply(context, 200, "text/xml", "<user><id>" + UserId + "</id><screen_name>" + ScreenName + "</screen_name></user>");
                    else
                        Reply(context, 200, "text/xml", "<status><id>" + Record(path, oauthToken, form["status"], null) + "</id><text>"
                            + SecurityElement.Escape(form["status"]) + "</text></status>");
                    return;
                case "/me":
                case "/me/albums":
                case "/me/picture":
                case "/me/links":
                case "/me/feed":
                    string token = form["access_token"];
                    if (!Accepted(token))
                        break;
                    if (path == "/me")
                        Reply(context, 200, "text/javascript", "{\"id\":\"" + UserId + "\",\"name\":\"" + UserName + "\"}");
                    else if (path == "/me/albums")
                        Reply(context, 200, "text/javascript", "{\"data\":[{\"id\":\"" + WallPhotosAlbumId + "\",\"name\":\"Wall Photos\"}]}");
                    else if (path == "/me/picture")
                        ReplyPicture(context);
                    else if (path == "/me/links")
                        Reply(context, 200, "text/javascript", "{\"id\":\"" + Record(path, token, form["message"], form["link"]) + "\"}");
                    else
                        Reply(context, 200, "text/javascript", "{\"id\":\"" + UserId + "_" + Record(path, token, form["message"], null) + "\"}");
                    return;
                default:
                    Reply(context, 404, "text/plain", "Not found");
                    return;
            }
            // A wrong or missing token is refused the way each service does.
            if (path.EndsWith(".xml") || path.StartsWith("/oauth/"))
                Reply(context, 401, "text/xml", "<hash><error>Could not authenticate you.</error></hash>");
            else
                Reply(context, 400, "text/javascript", "{\"error\":{\"type\":\"OAuthException\",\"message\":\"Invalid OAuth access token.\"}}");
        }

        private bool Accepted(string token)
        {
            lock (tokens) return token != null && tokens.Contains(token);
        }

        private string NextId()
        {
            return Interlocked.Increment(ref lastId).ToString();
        }

        private string Record(string path, string token, string text, string link)
        {
            Post post = new Post { Id = NextId(), Path = path, Token = token, Text = text, Link = link };
            lock (posts)
            {
                posts.Add(post);
                if (!string.IsNullOrEmpty(recordFile))
                    File.AppendAllText(recordFile, string.Join("\t", new[] { post.Id, path, token, text, link }) + Environment.NewLine);
            }
            return post.Id;
        }

        private static void Reply(HttpListenerContext context, int status, string contentType, string text)
        {
            Reply(context, status, contentType, Encoding.UTF8.GetBytes(text));
        }

        private static void Reply(HttpListenerContext context, int status, string contentType, byte[] data)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }

        /// <summary>
        /// The profile picture: a plain square drawn now, sent as JPEG.
        /// </summary>
        private static void ReplyPicture(HttpListenerContext context)
        {
            using (Bitmap bitmap = new Bitmap(50, 50))
            using (MemoryStream stream = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(Color.SteelBlue);
                bitmap.Save(stream, ImageFormat.Jpeg);
                Reply(context, 200, "image/jpeg", stream.ToArray());
            }
        }
    }

    public static class Program
    {
        /// <summary>
        /// ShareService &lt;port&gt; &lt;token[,token...]&gt; [record file]
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: ShareService <port> <token[,token...]> [record file]");
                return 2;
            }
            using (new ShareServer(int.Parse(args[0]), args[1].Split(','), args.Length > 2 ? args[2] : null))
            {
                Console.WriteLine("Share stand-in on http://127.0.0.1:" + args[0] + "/ (Enter stops it)");
                Console.ReadLine();
            }
            return 0;
        }
    }
}
