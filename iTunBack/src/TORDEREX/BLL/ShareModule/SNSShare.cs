/*
 * Runs a share to a social platform on a background thread and reports the outcome through events.
 * Share hands its string array to the private Share(object) on a new worker thread. That worker
 * calls the overridable DoShare and turns any exception into a ShareComplete result. CancelShare
 * sets a flag and aborts the worker so the failure is reported as a user cancel. Login state rests
 * on accessToken, GetAccount fetches the account name on its own thread, and the embedded browser
 * is shown or hidden as authorization fails or succeeds.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using WUL.Localization;

namespace TORDEREX.BLL.ShareModule
{
    public enum ShareResult
    {
        srSuccess,
        srFail,
        srNetError,
        srGetAccountErr,
        srCancelByUser
    }

    /// <summary>
    /// In the base class MsgOrUrl holds either a localized cancel notice or an exception message.
    /// </summary>
    public delegate void ShareCompleteEvent(ShareResult Result, string MsgOrUrl);

    /// <summary>
    /// Base for one social sharing platform. Subclasses override DoShare, DoGetAccount, DoSignOut
    /// and ShowAuthorization, and report results through the protected On... methods.
    /// </summary>
    internal class SNSShare
    {
        private Thread workThread = null;//分享线程
        private Thread threadGetAccount = null;//获取在分享平台上的用户名称，所属线程
        /// <summary>
        /// CancelShare sets this before aborting workThread, and the worker's catch block reads it
        /// to choose srCancelByUser over srFail.
        /// </summary>
        private bool cancelByUser = false;//用户取消分享
        protected string accessToken;
		protected System.Windows.Forms.WebBrowser innerExplorer;
      
        public virtual void ShowAuthorization()
        {
            this.innerExplorer.Hide();
        }
        
        public void Share(string[] Params)
        {
            // The ParameterizedThreadStart binds to the private Share(object) overload, so Params
            // reaches DoShare as an object that overrides must cast back.
            this.workThread = new Thread(new ParameterizedThreadStart(Share));
            this.workThread.IsBackground = true;
            this.workThread.Start(Params);
        }

        public void CancelShare()
        {
            if (this.workThread != null)
            {
                // The flag must be set before Abort, because the abort raises an exception in the
                // worker and the catch in Share checks the flag at that moment.
                cancelByUser = true;
                this.workThread.Abort();
            }
        }

        public void SignOut()
        {
            this.DoSignOut();
        }

        protected virtual void DoSignOut()
        {
            this.accessToken = string.Empty;
            this.Account = string.Empty;
        }

        /// <summary>
        /// 分享平台上的用户名
        /// </summary>
        public string Account
        {
            get;
            protected set;
        }
        /// <summary>
        /// 授权成功后，生成的验证参数accessToken是否为空，如果不为空，说明已经授权成功
        /// </summary>
        public bool HasLogined
        {
            // Any non-empty token counts as logged in; DoSignOut empties it, which turns this
            // false.
            get { return !string.IsNullOrEmpty(this.accessToken); }
        }

        public event ShareCompleteEvent ShareComplete;
        public event EventHandler AuthorizationSuccess;
        public event EventHandler AuthorizationFail;

        public event EventHandler GotAccount;
        #region IDisposable 成员

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            this.CancelShare();

            if (this.innerExplorer != null && this.innerExplorer.ReadyState == WebBrowserReadyState.Loading)
            {
                this.innerExplorer.Stop();
            }
            if (threadGetAccount != null && threadGetAccount.IsAlive)
            {
                threadGetAccount.Abort();
            }
            // Clearing the field lets a later GetAccount start a new lookup thread.
            threadGetAccount = null;
        }
        #endregion

        private void Share(object shareParams)
        {
            try
            {
                this.DoShare(shareParams);
            }
            catch (Exception e)
            {
                // A user cancel is reported as such, any other exception as a failed share.
                if (cancelByUser)
                {
                    OnShareComplete(ShareResult.srCancelByUser,ML.GetText("INF_Share_Canceled!"));
                }
                else
                {
                    OnShareComplete(ShareResult.srFail, e.Message);
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread; an exception thrown here becomes srFail with its message,
        /// unless a cancel was requested.
        /// </summary>
        protected virtual void DoShare(object shareParams)
        {
        }

        protected void OnAuthorizationSuccess(EventArgs e)
        {
            this.innerExplorer.Hide();
            if (this.AuthorizationSuccess != null)
                this.AuthorizationSuccess(this, e);
        }

        protected void OnAuthorizationFail(EventArgs e)
        {
            // Failure brings the embedded browser back into view, the reverse of
            // OnAuthorizationSuccess.
            this.innerExplorer.Show();
            if (this.AuthorizationFail != null)
                this.AuthorizationFail(this, e);
        }

        /// <summary>
        /// Handlers run synchronously on the calling thread, which during a share is the worker
        /// thread, not the UI thread.
        /// </summary>
        protected void OnShareComplete(ShareResult Result, string MsgOrUrl)
        {
            if (this.ShareComplete != null)
                this.ShareComplete(Result, MsgOrUrl);
        }

        /// <summary>
        /// 获取在分享平台上的当前用户名
        /// </summary>
        public void GetAccount()
        {
            this.Account = string.Empty;
            // A lookup that is still running is left to finish and no second one starts; Account
            // has already been cleared either way.
            if (this.threadGetAccount != null)
            {
                if (this.threadGetAccount.IsAlive)
                    return;

                threadGetAccount = null;
            }
            threadGetAccount = new Thread(new ThreadStart(this.DoGetAccount));
            this.threadGetAccount.Start();
        }

        protected virtual void DoGetAccount()
        {
            // The base lookup finds no name and raises GotAccount with Account still empty.
            this.OnGotAccount(EventArgs.Empty);
        }
        protected virtual void OnGotAccount(EventArgs e)
        {
            if (this.GotAccount != null)
            {
                this.GotAccount(this,e);
            }
        }
        /// <summary>
        /// 清除 Cookies
        /// </summary>
        public void DeleteCookies() 
        { 
            try 
            { 
                string[] files = System.IO.Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Cookies)); 
                for (int i = 0; i < files.Length; i++) 
                { 
                    string filepath = files[i]; 
                    // Skips any path containing index.dat in any letter case; every other file in
                    // the Cookies folder is deleted.
                    if (filepath.ToLower().IndexOf("index.dat") == -1) 
                    { 
                        System.IO.File.Delete(filepath); 
                    } 
                } 
            } 
            catch (Exception ex) 
            { 
                // The first failure ends the loop, so later files remain; the error is only
                // logged, not rethrown.
                iTunBack.Common.UtilityTools.DebugLog.WriteString(ex.Message); 
            } 
        } 
    }
}
