/*
 * An IAsyncResult for one delegate call with stored arguments. CallBack runs the delegate through
 * DynamicInvoke and keeps its return value. It then signals the ManualResetEvent and marks
 * completion, so a thread waiting on AsyncWaitHandle can read MethodReturnedValue afterwards. The
 * result and the completion flag are written under lock(this).
 */
using System;
using System.Threading;

namespace iTunBack.iTransferMgr
{
    internal class WorkItem : IAsyncResult
    {
        private Object[] mArgs;
        private object asyncState;
        private bool isCompleted;

        private Delegate method; // method to be called

        // Event used to wait for event to complete.
        private ManualResetEvent manualResetEvent;

        // value returned from method invokation.
        private Object methodReturnedValue = null;

        public WorkItem(object asyncState, Delegate method, object[] args)
        {
            this.asyncState = asyncState;
            this.method = method;
            this.mArgs = args;
            // Created unsignalled, so AsyncWaitHandle blocks until CallBack's finally block runs.
            this.manualResetEvent = new ManualResetEvent(false);
            this.isCompleted = false;
        }
        internal void CallBack()
        {
            try
            {
                // DynamicInvoke matches mArgs to the delegate's parameters at run time; a wrong
                // count or type throws and lands in the catch below.
                MethodReturnedValue = this.method.DynamicInvoke(mArgs);
            }
            catch (Exception)
            {
                // If DynamicInvoke throws, the result stays null; the waiter is still released.
            }
            finally
            {
                // Set runs before Completed is assigned, so a thread woken by the handle can still
                // briefly read IsCompleted as false.
                this.manualResetEvent.Set(); // signal event complete
                this.Completed = true;
            }
        }
        public Object AsyncState
        {
            get { return this.asyncState; }
        }
        public WaitHandle AsyncWaitHandle
        {
            get { return this.manualResetEvent; }
        }
        public bool CompletedSynchronously
        {
            // Always false, since the call happens only when CallBack runs, not in the
            // constructor.
            get { return false; }
        }
        public bool IsCompleted
        {
            // Reads the field without the lock that the private Completed setter takes.
            get { return this.isCompleted; }
        }
        private bool Completed
        {
            get
            {
                lock (this)
                {
                    return this.isCompleted;
                }
            }
            set
            {
                lock (this)
                {
                    this.isCompleted = value;
                }
            }
        }
        public object MethodReturnedValue
        {
            get
            {
                object returnedValue;
                lock (this)
                {
                    returnedValue = this.methodReturnedValue;
                }
                return returnedValue;
            }
            set // sets methodReturnedValue; called when method is completed
            {
                lock (this)
                {
                    this.methodReturnedValue = value;
                }
            }
        }
    } // end WorkItem
}
