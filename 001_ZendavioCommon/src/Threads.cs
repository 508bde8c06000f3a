/*
 * Runs background workers with a shared lifecycle and lets a manager stop and join them as a
 * group. BaseThread owns one Thread that runs BeforeRun, Run and AfterRun and logs any exception
 * they throw. Terminate sets a flag and signals Event so that a Run loop waiting on Event or
 * polling Terminated can leave, and WaitFor then joins the thread. ThreadManager holds the threads
 * its subclass registers in CreateThreads.
 */
using System;
using System.Threading;
using System.Globalization;

namespace Zendavio.Common
{
    public abstract class BaseThread
    {
        public const int cPoolingPeriod = 10000;

        private AutoResetEvent threadevent;

        private bool terminated;

        private Thread thread;

        public ThreadPriority Priority = ThreadPriority.Normal;

        public bool UseSTA = false;

        protected BaseThread()
        {
            threadevent = new AutoResetEvent(false);
            thread = new Thread(new ThreadStart(InternalStart));
            thread.Name = GetType().Name;
            terminated = false;
        }

        /// <summary>
        /// AfterRun sits in a finally so it runs even when Run throws, and the outer catch logs
        /// exceptions from all three steps.
        /// </summary>
        private void InternalStart()
        {
            ApplicationLog.Log("Started thread {0}, (ThreadID={1})", thread.Name, thread.ManagedThreadId);
            try
            {
                BeforeRun();
                try
                {
                    Run();
                }
                finally
                {
                    AfterRun();
                }
            }
            catch (Exception e)
            {
                ApplicationLog.LogException(e);
            }
        }

        protected abstract void Run();

        protected virtual void AfterRun() { }

        /// <summary>
        /// Overrides should call the base so that ThreadUtils.DefaultThreadCulture is still
        /// applied; when that setting is null the UI culture is left unchanged.
        /// </summary>
        protected virtual void BeforeRun()
        {
            if (ThreadUtils.DefaultThreadCulture != null)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(ThreadUtils.DefaultThreadCulture);
            }
        }

        /// <summary>
        /// When the start time has passed, moves it to tomorrow at the same time of day and returns
        /// true. Example: start 08:00 and now 09:15 gives a new start of 08:00 tomorrow; a start
        /// several days old also jumps only to tomorrow.
        /// </summary>
        protected bool CheckStartTime(ref DateTime aStartTime)
        {
            DateTime now = DateTime.Now;
            if (now >= aStartTime)
            {
                aStartTime = now.Date.AddDays(1) + aStartTime.TimeOfDay;
                return true;
            }
            return false;
        }

        public void CheckTerminated()
        {
            if (Terminated)
            {
                thread.Abort();
            }
        }

        protected virtual void TerminateChildThreads() { }

        /// <summary>
        /// Set Priority and UseSTA before this call, because the apartment state can only be
        /// changed before the thread starts.
        /// </summary>
        public void Start()
        {
            ApplicationLog.Log("Starting thread {0}", thread.Name);
            thread.Priority = Priority;
            if (UseSTA) thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public void Terminate()
        {
            Terminate(false);
        }

        /// <summary>
        /// Runs at most once; setting Event wakes a Run that is waiting on it, and child threads
        /// are stopped after the flag is set.
        /// </summary>
        public void Terminate(bool aAbort)
        {
            if (!terminated)
            {
                ApplicationLog.Log("Terminating thread {0}", thread.Name);
                terminated = true;
                threadevent.Set();
                if (aAbort) thread.Abort();
                TerminateChildThreads();
            }
        }

        public void WaitFor()
        {
            ApplicationLog.Log("Waiting for thread {0}", thread.Name);
            thread.Join();
        }

        public AutoResetEvent Event
        {
            get { return threadevent; }
        }

        public Thread InternalThread
        {
            get { return thread; }
        }

        public bool Terminated
        {
            get
            {
                return terminated || thread.ThreadState == System.Threading.ThreadState.AbortRequested;
            }
        }
    }

    public abstract class ThreadManager : IWebStatusItemList
    {
        /// <summary>
        /// CreateThreads runs from the base constructor, before any subclass constructor body, so
        /// it cannot rely on fields those bodies assign; its exceptions are logged, not thrown.
        /// </summary>
        protected ThreadManager()
        {
            try
            {
                CreateThreads();
            }
            catch (Exception e)
            {
                ApplicationLog.LogException(e);
            }
        }

        protected abstract void CreateThreads();

        private System.Collections.ArrayList threadList = new System.Collections.ArrayList();

        protected void AddThread(BaseThread aThread)
        {
            lock (threadList)
            {
                threadList.Add(aThread);
            }
        }

        public void TerminateThreads(bool aAbort)
        {
            lock (threadList)
            {
                foreach (BaseThread aThread in threadList)
                {
                    aThread.Terminate(aAbort);
                }
            }
        }

        /// <summary>
        /// Join blocks until each Run returns, so call TerminateThreads first; the list is then
        /// cleared, so a later call waits for nothing.
        /// </summary>
        public void WaitForThreads()
        {
            lock (threadList)
            {
                foreach (BaseThread aThread in threadList)
                {
                    aThread.WaitFor();
                }
                threadList.Clear();
            }
        }

        #region IWebStatusItemList Members

        public System.Collections.ArrayList GetObjects()
        {
            lock (threadList)
            {
                return threadList;
            }
        }

        #endregion
    }
}
