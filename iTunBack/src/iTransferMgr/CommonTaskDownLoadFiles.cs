/*
 * Downloads a batch of CommonTask items, with a marker file in TEMP as the cancel signal.
 * Cancelling creates WSStop.ws and clearing the cancel state deletes it. Each item downloads
 * itself through DownloadFromDevice.
 */
using System;
using System.Timers;
using System.Threading;
using System.IO;
using WUL.Ctrls;
using iTunBack.Common.UtilityTools;

namespace iTunBack.iTransferMgr
{
    public class CommonTaskDownLoadFiles : DownLoadFilesManager
    {
        /// <summary>
        /// Built from the TEMP environment variable; if TEMP is unset, the path becomes
        /// "\WSStop.ws".
        /// </summary>
        string wsStop = System.Environment.GetEnvironmentVariable("TEMP") + @"\WSStop.ws";
        public CommonTaskDownLoadFiles() : base() { }

        protected override void ClearCancelState()
        {
            if (File.Exists(wsStop))
            {
                File.Delete(wsStop);
            }
        }

        /// <summary>
        /// Each item is downloaded by the task itself; a stopped thread skips the item without
        /// setting Success.
        /// </summary>
        protected override void OnDownLoadFileMethod(DownLoadFilesBase sender, ref DownLoadFileArgs e)
        {
            if (sender.IsStopThread)
            {
                return;
            }
            // The as cast yields null for an item that is not a CommonTask, and the call below
            // would then throw a NullReferenceException.
            CommonTask task = sender.Items[e.Index] as CommonTask;
            e.Success = task.DownloadFromDevice();
        }
        protected override void OnDownLoadFileCancelMethod(DownLoadFilesBase sender)
        {
            // File.Create leaves an empty file; only its existence acts as the stop marker.
            FileStream fs = File.Create(wsStop);
            try
            {

            }
            finally
            {
                fs.Close();
                fs.Dispose();
            }
            System.Threading.Thread.Sleep(100);
        }
    }
}
