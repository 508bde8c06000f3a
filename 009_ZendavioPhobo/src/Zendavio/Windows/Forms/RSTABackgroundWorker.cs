/*
 * Runs DoWork on its own STA background thread and delivers progress and completion back through
 * Post. Post uses the creator control when its window handle exists, and otherwise the
 * AsyncOperation captured when the run starts. fBusy is set on the calling thread before the
 * worker thread starts. It is cleared inside the posted completion, just before RunWorkerCompleted
 * is raised.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Zendavio.Common;

namespace Zendavio.Windows.Forms
{
    /// <summary>
    /// Background worker whose DoWork runs on its own single-threaded-apartment thread (WPF and XPS
    /// work need STA). Progress and completion are raised on the creator control's thread.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RSTABackgroundWorker : RBackgroundWorker, IRBackgroundWorker
    {
        private Control fCreatorControl;
        private AsyncOperation fOperation;
        private bool fBusy;

        public RSTABackgroundWorker(Control aCreatorControl)
        {
            fCreatorControl = aCreatorControl;
        }

        /// <summary>
        /// Hides the base property: true from RunWorkerAsync until just before RunWorkerCompleted
        /// is raised.
        /// </summary>
        public new bool IsBusy
        {
            get { return fBusy; }
        }

        public new void RunWorkerAsync()
        {
            RunWorkerAsync(null);
        }

        public new void RunWorkerAsync(object aArgument)
        {
            // fBusy is set before the thread starts, so a second call fails at once rather than
            // starting a second thread.
            if (fBusy)
                throw new InvalidOperationException("The worker is already running");
            fBusy = true;
            // Captures the caller's synchronization context; Post falls back to it when the
            // creator control has no handle.
            fOperation = AsyncOperationManager.CreateOperation(null);
            Thread lThread = new Thread(delegate()
            {
                DoWorkEventArgs lArgs = new DoWorkEventArgs(aArgument);
                Exception lError = null;
                try
                {
                    OnDoWork(lArgs);
                }
                catch (Exception ex)
                {
                    lError = ex;
                }
                // Result is passed only when DoWork neither threw nor set Cancel, so a thrown
                // exception gives (null, ex, Cancel) and a cancel gives (null, null, true).
                RunWorkerCompletedEventArgs lCompleted = new RunWorkerCompletedEventArgs(lError == null && !lArgs.Cancel ? lArgs.Result : null, lError, lArgs.Cancel);
                Post(delegate
                {
                    // Cleared before the event, so a RunWorkerCompleted handler may start the
                    // worker again.
                    fBusy = false;
                    OnRunWorkerCompleted(lCompleted);
                });
            });
            // The apartment state must be set before Start.
            lThread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the process alive after the last foreground thread
            // ends.
            lThread.IsBackground = true;
            lThread.Start();
        }

        public new void ReportProgress(int aPercentProgress)
        {
            ReportProgress(aPercentProgress, null);
        }

        public new void ReportProgress(int aPercentProgress, object aUserState)
        {
            if (!WorkerReportsProgress)
                throw new InvalidOperationException("The worker does not report progress");
            ProgressChangedEventArgs lArgs = new ProgressChangedEventArgs(aPercentProgress, aUserState);
            Post(delegate { OnProgressChanged(lArgs); });
        }

        private void Post(MethodInvoker aMethod)
        {
            // BeginInvoke needs a window handle; without a control, or before its handle exists,
            // the captured AsyncOperation is used instead.
            if (fCreatorControl != null && fCreatorControl.IsHandleCreated)
                fCreatorControl.BeginInvoke(aMethod);
            else
                fOperation.Post(delegate { aMethod(); }, null);
        }
    }
}
