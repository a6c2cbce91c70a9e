using System;
using System.Collections.Generic;
using System.Threading;

namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// Synchronizer 的工作线程：按先后顺序逐个执行排队的工作项。
    /// It is a background thread, so it never keeps the process alive. After Kill, items queued later
    /// run on the caller's thread, so a waiting EndInvoke still returns.
    /// </summary>
    internal class WorkerThread
    {
        internal Thread workingThread;
        private Synchronizer owner;
        private Queue<WorkItem> workItems = new Queue<WorkItem>();
        private bool killed = false;

        public WorkerThread(Synchronizer owner, ApartmentState state)
        {
            this.owner = owner;
            workingThread = new Thread(Run);
            workingThread.IsBackground = true;
            workingThread.SetApartmentState(state);
            workingThread.Start();
        }

        public void QueueWorkItem(WorkItem item)
        {
            lock (workItems)
            {
                if (!killed)
                {
                    workItems.Enqueue(item);
                    Monitor.Pulse(workItems);
                    return;
                }
            }
            item.CallBack();
        }

        /// <summary>
        /// 停止工作线程；可重复调用，不等待线程结束
        /// </summary>
        public void Kill()
        {
            lock (workItems)
            {
                killed = true;
                Monitor.Pulse(workItems);
            }
        }

        private void Run()
        {
            while (true)
            {
                WorkItem item;
                lock (workItems)
                {
                    while (workItems.Count == 0 && !killed) Monitor.Wait(workItems);
                    if (workItems.Count == 0) return;
                    item = workItems.Dequeue();
                }
                item.CallBack();
            }
        }
    }
}
