/*
 * Declares the Win32 constants, structures and native entry points the program calls through
 * P/Invoke, grouped by the DLL that exports them. They cover window flashing, finding and showing
 * windows, disk free space, the shutdown privilege, and WinINet cookies and sessions. Values and
 * layouts must match the native definitions, because the runtime passes them as they are.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace iTunBack.Common.UtilityTools
{
    /// <summary>
    /// Windows API 声明
    /// </summary>
    public static class WinApi
    {
        public const int GWL_STYLE = -16;
        public const int SW_SHOWNORMAL = 1;
        public const uint WM_CLOSE = 0x0010;
        public const int TOKEN_QUERY = 0x00000008;
        public const int TOKEN_ADJUST_PRIVILEGES = 0x00000020;
        public const int SE_PRIVILEGE_ENABLED = 0x00000002;
        public const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";
        public const int INTERNET_OPTION_END_BROWSER_SESSION = 42;

        /// <summary>
        /// Pack = 1 gives a privilege set with one entry: the count, then the 64-bit LUID directly
        /// followed by its attribute flags, with no padding between them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TokPriv1Luid
        {
            public int Count;
            public long Luid;
            public int Attr;
        }

        /// <summary>
        /// cbSize must hold the marshalled size of this struct before the call, as FlashTaskBar
        /// sets it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FLASHWINFO
        {
            public uint cbSize;
            public IntPtr hwnd;
            public uint dwFlags;
            public uint uCount;
            public uint dwTimeout;
        }

        #region user32
        [DllImport("user32.dll")]
        public static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// wParam and lParam are declared as int, so only 32-bit values can be sent.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool ExitWindowsEx(int uFlags, int dwReason);
        #endregion

        #region kernel32
        /// <summary>
        /// The three sizes come back as unsigned 64-bit byte counts, and they are valid only when
        /// the call returns true.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern bool GetDiskFreeSpaceEx(string lpDirectoryName, out ulong lpFreeBytesAvailable,
            out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GetCurrentProcess();
        #endregion

        #region advapi32
        [DllImport("advapi32.dll")]
        public static extern bool OpenProcessToken(IntPtr ProcessHandle, int DesiredAccess, ref IntPtr TokenHandle);

        /// <summary>
        /// Writes the LUID of a privilege name, such as SE_SHUTDOWN_NAME, into the long passed by
        /// reference, ready for TokPriv1Luid.Luid.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        public static extern bool LookupPrivilegeValue(string lpSystemName, string lpName, ref long lpLuid);

        [DllImport("advapi32.dll")]
        public static extern bool AdjustTokenPrivileges(IntPtr TokenHandle, bool DisableAllPrivileges, ref TokPriv1Luid NewState,
            int BufferLength, IntPtr PreviousState, IntPtr ReturnLength);
        #endregion

        #region wininet
        /// <summary>
        /// SetLastError lets callers read the failure code with Marshal.GetLastWin32Error after a
        /// false return.
        /// </summary>
        [DllImport("wininet.dll", SetLastError = true)]
        public static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int dwBufferLength);

        /// <summary>
        /// lpdwSize works both ways: the buffer capacity goes in and the needed or written size
        /// comes back.
        /// </summary>
        [DllImport("wininet.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool InternetGetCookie(string lpszUrl, string lpszCookieName, StringBuilder lpszCookieData, ref int lpdwSize);

        [DllImport("wininet.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool InternetSetCookie(string lpszUrl, string lpszCookieName, string lpszCookieData);
        #endregion
    }
}
