using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace Zendavio.Common
{
    /// <summary>
    /// BackgroundWorker that keeps the error and the boolean result of its DoWork for the
    /// IRBackgroundWorker callers.
    /// </summary>
    [DesignerCategory("code")]
    public class RBackgroundWorker : BackgroundWorker, IRBackgroundWorker
    {
        private Exception fError;
        private bool fResult;

        public bool Backgrounded { get; set; }

        public bool WorkerReportsStatusOnly { get; set; }

        public Exception Error
        {
            get { return fError; }
            protected set { fError = value; }
        }

        public bool Result
        {
            get { return fResult; }
        }

        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                fError = e.Error;
            fResult = fError == null && !e.Cancelled && e.Result is bool && (bool)e.Result;
            base.OnRunWorkerCompleted(e);
        }

        /// <summary>
        /// Runs the worker and waits for it at most aTimeout ms, pumping messages so that its
        /// completion can arrive; a worker still busy after that is cancelled and false returned.
        /// </summary>
        public static bool ExecuteWithTimeout(RBackgroundWorker aWorker, int aTimeout)
        {
            aWorker.RunWorkerAsync();
            DateTime lEnd = DateTime.Now.AddMilliseconds(aTimeout);
            while (aWorker.IsBusy && DateTime.Now < lEnd)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            if (aWorker.IsBusy)
            {
                aWorker.CancelAsync();
                return false;
            }
            return aWorker.Result;
        }
    }
}
