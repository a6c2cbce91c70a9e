/*
 * Declares one native entry point from WS_TRANSFER.dll.
 */
using System;
using System.Runtime.InteropServices;

namespace iTunBack.iTransferMgr
{
    public class iTransferLib
    {
        /// <summary>
        /// Returns an int and writes a native pointer to DeviceMgr; ExactSpelling stops any
        /// suffixed name lookup.
        /// </summary>
        [DllImport("WS_TRANSFER.dll", EntryPoint = "GetiPodBLLMgr", CharSet = CharSet.Unicode, ExactSpelling = true)]
        public static extern int GetiPodBLLMgr(out IntPtr DeviceMgr);
    }
}
