using System;
using System.Collections.Generic;
using MiroLio;

namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// 下载状态：开始下载一项、一项下载结束
    /// </summary>
    public enum DownLoadState
    {
        dlsBegin,
        dlsEnd
    }

    /// <summary>
    /// 单项下载的参数
    /// </summary>
    public class DownLoadFileArgs
    {
        public DownLoadFileArgs(int index, int count)
        {
            Index = index;
            Count = count;
            // Success starts false. If no DownLoadFileMethod handler sets it, the item lands in
            // the failed list.
            State = DownLoadState.dlsBegin;
        }

        public int Index { get; set; }
        public int Count { get; set; }
        public bool Success { get; set; }
        public DownLoadState State { get; set; }
    }

    /// <summary>
    /// 全部下载结束的参数：处理过的项和其中下载失败的项
    /// </summary>
    public class DownLoadFilesArgs
    {
        public DownLoadFilesArgs(List<object> backupList, List<object> backupFailedList)
        {
            BackupList = backupList;
            BackupFailedList = backupFailedList;
        }

        public List<object> BackupList { get; private set; }
        public List<object> BackupFailedList { get; private set; }
    }

    public delegate void DownLoadFileMethodEvent(DownLoadFilesBase sender, ref DownLoadFileArgs e);
    public delegate void DownLoadFileCancelMethodEvent(DownLoadFilesBase sender);
    public delegate void DownLoadFileCancelEvent();

    /// <summary>
    /// 逐项下载 Items：对每一项先引发 DownLoadFile(dlsBegin)，再由 DownLoadFileMethod 完成下载并设置
    /// Success，然后引发 DownLoadFile(dlsEnd)；全部结束或取消后引发一次 DownLoadFiles。
    /// Items may grow while the download runs; the events come on the download thread.
    /// </summary>
    public class DownLoadFilesBase
    {
        public event DownLoadFileEvent DownLoadFile;
        public event DownLoadFilesEvent DownLoadFiles;
        public event DownLoadFileMethodEvent DownLoadFileMethod;
        public event DownLoadFileCancelMethodEvent DownLoadFileCancelMethod;

        private List<object> items = new List<object>();
        private ThreadEx thread = null;
        private bool isThread = false;
        private volatile bool stopped = false;

        public void Start()
        {
            if (isThread)
            {
                thread = new ThreadEx(DownLoad);
                thread.IsBackground = true;
                thread.Start(null);
            }
            else
            {
                // This resets the flag so a run after Cancel can start again. Without a thread,
                // the loop polls this flag.
                stopped = false;
                // This runs on the caller's thread: events fire there, and Start returns only
                // after DownLoadFiles.
                DownLoad(null);
            }
        }

        public void Suspend()
        {
            if (thread != null) thread.Suspend();
        }

        public void Resume()
        {
            if (thread != null) thread.Resume();
        }

        /// <summary>
        /// Stops after the item being downloaded; the cancel method is told at once.
        /// </summary>
        public void Cancel()
        {
            stopped = true;
            if (thread != null) thread.Abort(false);
            // This runs at once on the thread calling Cancel, before the loop has seen the flag.
            if (DownLoadFileCancelMethod != null)
            {
                DownLoadFileCancelMethod(this);
            }
        }

        private void DownLoad(object obj)
        {
            List<object> backupList = new List<object>();
            List<object> backupFailedList = new List<object>();
            // items.Count is re-read each pass, so items added mid-run are downloaded too.
            // Stopping is checked only between items.
            for (int i = 0; i < items.Count && !IsStopThread; i++)
            {
                // Count is the size at this moment. For example, it reads 3 and then 5 if two
                // items are added during the run.
                DownLoadFileArgs args = new DownLoadFileArgs(i, items.Count);
                if (DownLoadFile != null) DownLoadFile(this, args);
                // Because of ref, the handler may swap args. The swapped object is the one marked
                // dlsEnd and tested for Success.
                if (DownLoadFileMethod != null) DownLoadFileMethod(this, ref args);
                args.State = DownLoadState.dlsEnd;
                // Every processed item goes in backupList, and a failed one goes in both lists.
                backupList.Add(items[i]);
                if (!args.Success) backupFailedList.Add(items[i]);
                if (DownLoadFile != null) DownLoadFile(this, args);
            }
            // This is also raised after a cancel, holding only the items reached.
            if (DownLoadFiles != null)
            {
                DownLoadFiles(this, new DownLoadFilesArgs(backupList, backupFailedList));
            }
        }

        public bool IsThread
        {
            get { return isThread; }
            set { isThread = value; }
        }

        public bool IsStopThread
        {
            get { return thread != null ? thread.IsStopThread : stopped; }
        }

        public List<object> Items
        {
            get { return items; }
        }
    }
}
