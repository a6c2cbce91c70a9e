/*
 * Detects an already running copy of the program and brings that copy's window to the front, using
 * the window handle stored through ShareMemUtil under the same key. It offers two ways to do this:
 * one compares running processes by name and executable path, and the other uses a named system
 * mutex. Both methods return true when another instance exists, and leave the exit decision to the
 * caller.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;

namespace iTunBack.Common.UtilityTools
{
    public static class SingleInstanceService
    {
        /// <summary>
        /// Once this copy creates the mutex, the mutex stays referenced here for the rest of the
        /// run; it is closed only on the path where another instance's handle was read.
        /// </summary>
        static Mutex appMutex = null;

        public static bool ProcessPreviousInstance(string exeNameWithoutExtension)
        {
            int currentProcessId = Process.GetCurrentProcess().Id;
            string thisProcessLocation = Assembly.GetEntryAssembly().Location;

            Process[] processes = Process.GetProcessesByName(exeNameWithoutExtension);
            foreach (Process p in processes)
            {
                if (p.Id == currentProcessId)
                {
                    continue;
                }
                // Matching the full executable path, case-insensitively, skips unrelated programs
                // that share the process name.
                if (string.Equals(thisProcessLocation, p.MainModule.FileName, StringComparison.CurrentCultureIgnoreCase))
                {
                    try
                    {
                        IntPtr wndHandle = ShareMemUtil.ReadHandle("SyromexTORDEREX");

                        if (wndHandle != IntPtr.Zero)
                        {
                            // When this style bit is set, the window is first shown normally; it
                            // is brought to the foreground either way.
                            if ((WinApi.GetWindowLong(wndHandle, WinApi.GWL_STYLE) & 0x20000000) != 0)
                            {
                                WinApi.ShowWindow(wndHandle, WinApi.SW_SHOWNORMAL);
                            }
                            WinApi.SetForegroundWindow(wndHandle);
                        }
                        // True is returned once a matching process is found, even when no handle
                        // could be read; only an exception in this block lets the loop go on.
                        return true;
                    }
                    catch (Exception ex)
                    {
                        CommonTools.ShowError(ex.Message + "\n\n" + ex.StackTrace + "\n\nApplication Exiting...", new object[] { "Exception thrown" });
                        
                    }
                }
            }
            return false;
        }

        public static bool MutexPreviousInstance()
        {
            bool isNewInstance = false;
            try
            {
                // isNewInstance comes back true only when this call created the mutex; if the
                // constructor throws, it stays false and the method goes on as if another instance
                // existed.
                appMutex = new Mutex(true, "SyroMex TORDEREX", out isNewInstance);
            }
            catch (Exception)
            {
                Application.Exit();
            }
            
            if (!isNewInstance)
            {
                try
                {
                    IntPtr wndHandle = ShareMemUtil.ReadHandle("SyromexTORDEREX");
                    if (wndHandle != IntPtr.Zero)
                    {
                        if ((WinApi.GetWindowLong(wndHandle, WinApi.GWL_STYLE) & 0x20000000) != 0)
                        {
                            WinApi.ShowWindow(wndHandle, WinApi.SW_SHOWNORMAL);
                        }
                        WinApi.SetForegroundWindow(wndHandle);
                        appMutex.Close();
                        appMutex = null;
                    }

                    return !isNewInstance;
                }
                catch (Exception ex)
                {
                    CommonTools.ShowError(ex.Message + "\n\n" + ex.StackTrace + "\n\nApplication Exiting...", new object[] { "Exception thrown" });
                }                

                return !isNewInstance;
            }
            return !isNewInstance;
        }
    }
}
