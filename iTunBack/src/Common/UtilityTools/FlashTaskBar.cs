using System;
using System.Runtime.InteropServices;

namespace iTunBack.Common.UtilityTools
{
    /// <summary>
    /// 闪烁任务栏按钮
    /// </summary>
    public class FlashTaskBar
    {
        private const uint FLASHW_ALL = 3;

        /// <summary>
        /// Flashes the window's taskbar button count times, one flash every interval ms.
        /// </summary>
        public void Flash(int interval, int count, IntPtr hWnd)
        {
            WinApi.FLASHWINFO info = new WinApi.FLASHWINFO();
            info.cbSize = (uint)Marshal.SizeOf(info);
            info.hwnd = hWnd;
            info.dwFlags = FLASHW_ALL;
            info.uCount = (uint)count;
            info.dwTimeout = (uint)interval;
            WinApi.FlashWindowEx(ref info);
        }
    }
}
