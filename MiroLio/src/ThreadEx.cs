/*
 * Wraps one Thread so that a worker delegate can be started with a parameter, stopped either
 * through a polled flag or by force, and followed by an end notification. Start hands the wrapper
 * itself to the worker. The worker gets its real parameter back through PareObject and must poll
 * IsStopThread for Abort(false) to take effect.
 */
using System;
using System.Threading;
using System.Diagnostics;

namespace MiroLio
{
    public class ThreadEx
    {
        /// <summary>
        /// Static, so one lock guards the stop flag of every instance.
        /// </summary>
        private static readonly Object lockStopThread = new Object();

        private Thread thread;
        private Object obj;
        private ParameterizedThreadStart parameterizedThreadStart;
        private bool isBackground;
        private volatile bool stopThread;   
        private event ThreadEndDelegate threadEnd;

        public ThreadEx(ParameterizedThreadStart start)
        {
            stopThread = true;
            parameterizedThreadStart = start;
            // The thread runs ThreadMethod rather than the delegate, so the end event is raised
            // however the delegate exits.
            thread = new Thread(ThreadMethod);
        }

        public void Start(Object parameter)
        {
            lock (lockStopThread) this.stopThread = false;
            obj = parameter;
            thread.IsBackground = isBackground;
            // Passes this, not the parameter; a Thread starts only once, so Start works once per
            // instance, and IsBackground must be set beforehand.
            thread.Start(this);
        } 

        public void Suspend()
        {
            thread.Suspend();
        }

        public void Resume()
        {
            thread.Resume();
        }

        public void Abort(bool now)
        {
            if (now)
            {
                // Join waits until the aborted thread has actually finished.
                thread.Abort();
                thread.Join();
            }
            else
            {
                // Only sets the flag; the worker stops when it next reads IsStopThread.
                lock(lockStopThread) this.stopThread = true;
            }
        }

        public event ThreadEndDelegate ThreadEnd
        {
            add { threadEnd += value; }
            remove { threadEnd -= value; }
        }

        public bool IsStopThread
        {
            get
            {
                lock (lockStopThread) return stopThread;
            }
        }

        public bool IsBackground
        {
            get { return isBackground; }
            set { isBackground = value; }
        }

        public System.Threading.ThreadState ThreadexState
        {
            get { return thread.ThreadState; }
        }

        public static ThreadEx ParseThreadEx(Object obj)
        {
            return obj as ThreadEx;
        }

        public static Object PareObject(Object obj)
        {
            ThreadEx result = ParseThreadEx(obj);
            if(result == null) return null;
            return result.obj;
        }

        private void ThreadMethod(Object obj)
        {
            try
            {
                parameterizedThreadStart(obj);
            }
            finally
            {
                // Raised in finally, so subscribers hear of normal returns, exceptions and aborts
                // alike.
                if (threadEnd != null) threadEnd();

                System.Console.WriteLine("ThreadMethod End");
            }
        }
    }

    public delegate void ThreadEndDelegate();
}
