/*
 * Wraps one DownLoadFilesBase created in the constructor, and hands Start, Suspend, Resume,
 * Cancel, the thread flags and Items straight to it. Its per-file and batch events are raised
 * again through this class's own events. The ref download hook, the cancel hook and
 * ClearCancelState are empty virtuals, left for subclasses to fill.
 */
using System;
using System.Collections.Generic;

namespace iTunBack.iTransferMgr
{
    public delegate void DownLoadFileEvent(DownLoadFilesBase sender, DownLoadFileArgs e);
    public delegate void DownLoadFilesEvent(DownLoadFilesBase sender, DownLoadFilesArgs e);

    public class DownLoadFilesManager
    {
        public event DownLoadFileEvent DownLoadFile;
        public event DownLoadFilesEvent DownLoadFiles;

        DownLoadFilesBase downLoadFilesBase = null;

        public DownLoadFilesManager()
        {
            downLoadFilesBase = new DownLoadFilesBase();
            // Subscribed once here; each relay below raises this class's event only when a handler
            // is attached, so with none the call is dropped.
            downLoadFilesBase.DownLoadFile += OnDownLoadFile;
            downLoadFilesBase.DownLoadFiles += OnDownLoadFiles;
            downLoadFilesBase.DownLoadFileMethod += OnDownLoadFileMethod;
            downLoadFilesBase.DownLoadFileCancelMethod += OnDownLoadFileCancelMethod;
        }

        protected virtual void OnDownLoadFile(DownLoadFilesBase sender, DownLoadFileArgs e)
        {
            if (DownLoadFile != null)
            {
                DownLoadFile(sender, e);
            }
        }

        protected virtual void OnDownLoadFiles(DownLoadFilesBase sender, DownLoadFilesArgs e)
        {
            if (DownLoadFiles != null)
            {
                DownLoadFiles(sender, e);
            }
        }

        /// <summary>
        /// The args come by ref, so an override can assign a new DownLoadFileArgs back to the
        /// caller's variable; this empty body changes nothing.
        /// </summary>
        protected virtual void OnDownLoadFileMethod(DownLoadFilesBase sender, ref DownLoadFileArgs e)
        {
        }

        protected virtual void OnDownLoadFileCancelMethod(DownLoadFilesBase sender)
        {
        }

        protected virtual void ClearCancelState()
        {
        }


        public virtual void Start()
        {
            // Runs before downLoadFilesBase.Start, so an override can reset its cancel state ahead
            // of the new run.
            ClearCancelState();
            downLoadFilesBase.Start();
        }

        public virtual void Suspend()
        {
            downLoadFilesBase.Suspend();
        }

        public virtual void Resume()
        {
            downLoadFilesBase.Resume();
        }

        public void Cancel()
        {
            downLoadFilesBase.Cancel();
        }

        public bool IsThread
        {
            set { downLoadFilesBase.IsThread = value; }
            get { return downLoadFilesBase.IsThread; }
        }

        public bool IsStopThread
        {
            get { return downLoadFilesBase.IsStopThread; }
        }

        public List<Object> Items { get { return downLoadFilesBase.Items; } }
    }
}
