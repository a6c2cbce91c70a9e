/*
 * Implements ISynchronizeInvoke over one WorkerThread created with the given apartment state.
 * BeginInvoke wraps the delegate and arguments in a WorkItem, queues it and returns it as the
 * IAsyncResult. EndInvoke waits on that item's handle and returns its stored value. Invoke chains
 * the two, so the caller waits for the result.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace iTunBack.iTransferMgr
{
    public class Synchronizer : ISynchronizeInvoke, IDisposable
    {
        private WorkerThread workThread;

        public Synchronizer(ApartmentState state)
        {
            workThread = new WorkerThread(this, state);
        }

        #region ISynchronizeInvoke Members

        /// <summary>
        /// 异步执行指定方法。
        /// </summary>
        /// <param name="method">异步执行的方法</param>
        /// <param name="args">方法参数</param>
        /// <returns>异步方法是实时工作项目的异步结果</returns>
        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            // The WorkItem doubles as the IAsyncResult handed back to the caller.
            WorkItem workItem = new WorkItem(null, method, args);
            workThread.QueueWorkItem(workItem);
            
            return workItem;
        }

        /// <summary>
        /// 返回异步方法结果
        /// </summary>
        /// <param name="result">异步方法结果</param>
        /// <returns>异步方法的返回值</returns>
        public object EndInvoke(IAsyncResult result)
        {
            // Blocks until the item's handle is signalled. The cast below throws
            // InvalidCastException for an IAsyncResult that did not come from this class.
            result.AsyncWaitHandle.WaitOne();
            WorkItem workItem = (WorkItem)result;

            return workItem.MethodReturnedValue;
        }

        /// <summary>
        /// 同步执行方法
        /// </summary>
        /// <param name="method">执行的方法</param>
        /// <param name="args">方法参数</param>
        /// <returns>方法返回值</returns>
        public object Invoke(Delegate method, object[] args)
        {
            return EndInvoke(BeginInvoke(method, args));
        }

        /// <summary>
        /// 判断是否需要 Invoke (检查当前线程是否是工作线程)
        /// </summary>
        public bool InvokeRequired
        {
            get
            {
                // True on every thread except the worker's own thread.
                return !object.ReferenceEquals(Thread.CurrentThread, workThread.workingThread);
            }
        }

        /// <summary>
        /// 设置工作线程 ApartmentState (此方法必须在工作线程运行之前调用)
        /// </summary>
        /// <param name="state"></param>
        public void SetApartmentState(ApartmentState state)
        {
            // Thread.SetApartmentState throws ThreadStateException once the thread has started.
            workThread.workingThread.SetApartmentState(state);
        }

        ~Synchronizer()
        {
            this.Dispose(false);
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {

            }
            // Runs on both the Dispose and the finalizer path, and once per Dispose call.
            workThread.Kill();
        }
        #endregion
    }
}
