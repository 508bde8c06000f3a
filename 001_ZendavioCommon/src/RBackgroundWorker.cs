using System;
using System.ComponentModel;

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
    }
}
