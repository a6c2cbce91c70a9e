/*
 * Extends the WinForms WebBrowser with a NavigateError event. When the control creates its event
 * sink, it also connects its own sink to the ActiveX browser's DWebBrowserEvents2 connection
 * point. That sink hands each navigation error to OnNavigateError as a status code, and DetachSink
 * tears the connection down.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace iTunBack.Common.ShareModule
{
    public delegate void WebBrowserNavigateErrorEventHandler(object sender, WebBrowserNavigateErrorEventArgs e);

    public class WebBrowserNavigateErrorEventArgs : EventArgs
    {
        private int statusCode;

        public WebBrowserNavigateErrorEventArgs(int statusCode)
        {
            this.statusCode = statusCode;
        }

        /// <summary>
        /// HTTP status or WinINet error code of the failed navigation
        /// </summary>
        public int StatusCode
        {
            get { return statusCode; }
        }
    }

    /// <summary>
    /// 可以报告导航错误的浏览器
    /// A WebBrowser that also raises NavigateError, through a sink on the browser's
    /// DWebBrowserEvents2 connection point. Without an ActiveX browser (as under Mono) no sink is made.
    /// </summary>
    public class MyWebBrowser : WebBrowser
    {
        /// <summary>
        /// Kept so that DetachSink can disconnect the sink this class registered.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;
        private WebBrowserEventSink sink;

        public event WebBrowserNavigateErrorEventHandler NavigateError;

        protected virtual void OnNavigateError(WebBrowserNavigateErrorEventArgs e)
        {
            if (NavigateError != null)
            {
                NavigateError(this, e);
            }
        }

        protected override void CreateSink()
        {
            base.CreateSink();
            if (this.ActiveXInstance != null)
            {
                sink = new WebBrowserEventSink(this);
                cookie = new AxHost.ConnectionPointCookie(this.ActiveXInstance, sink, typeof(DWebBrowserEvents2));
            }
        }

        protected override void DetachSink()
        {
            if (cookie != null)
            {
                // Disconnected before base.DetachSink runs, and cleared so that a later CreateSink
                // starts a new connection.
                cookie.Disconnect();
                cookie = null;
            }
            base.DetachSink();
        }

        private class WebBrowserEventSink : StandardOleMarshalObject, DWebBrowserEvents2
        {
            private MyWebBrowser browser;

            public WebBrowserEventSink(MyWebBrowser browser)
            {
                this.browser = browser;
            }

            public void NavigateError(object pDisp, ref object url, ref object frame, ref object statusCode, ref bool cancel)
            {
                // statusCode arrives boxed and is unboxed as an int; cancel is left unchanged.
                browser.OnNavigateError(new WebBrowserNavigateErrorEventArgs((int)statusCode));
            }
        }
    }

    [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface DWebBrowserEvents2
    {
        /// <summary>
        /// Events on this dispatch interface are matched by DispId, so only the member bound to 271
        /// is declared.
        /// </summary>
        [DispId(271)]
        void NavigateError([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object url, [In] ref object frame, [In] ref object statusCode, [In, Out] ref bool cancel);
    }
}
