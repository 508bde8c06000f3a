/*
 * Runs a web download job on a database-aware background worker and turns the job's status and
 * progress events into ReportProgress calls. The constructor wires both job events. Each status
 * change maps the job state to display text, which is kept in fDownloadState. Each later progress
 * event re-sends that same text with the current Percentage. Subclasses supply Percentage and
 * DownloadProgress; the base versions give 0 and an empty string.
 */
using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Common.NetTransfer;
using Zendavio.Controls;
using Zendavio.Phobo.BusLa.Properties;
using Zendavio.Windows.Forms.Data;

namespace Zendavio.Phobo.BusLa.BackgroundWorkers
{
    using System;

    /// <summary>
    /// Download worker thread.
    /// </summary>
    public class RDownloadWorker : RSTADBBackgroundWorker, IWorkerURL
    {
        /// <summary>
        /// World Wide Web download job.
        /// </summary>
        private WebDownloadJob fDownloadJob;

        /// <summary>
        /// Download state.
        /// </summary>
        private string fDownloadState;

        /// <summary>
        /// Initializes a new instance of the RDownloadWorker class.
        /// </summary>
        public RDownloadWorker()
            : base(WinFormsUtils.MainForm, DatabaseAccess.GetConnectionParams(null))
        {
            // The job is created and its events wired only here, so DownloadJob is never null once
            // the object is built; WorkerURL still checks for null.
            this.fDownloadJob = new WebDownloadJob();
            this.fDownloadJob.DownloadStatusChanged += new EventHandler<DownloadStatusChangedArgs>(this.DownloadJob_DownloadStatusChanged);
            this.fDownloadJob.ProgressChanged += new EventHandler<TransferProgressChangedArgs>(this.DownloadJob_ProgressChanged);

            // Taken when the worker object is constructed, not when the job starts transferring.
            this.DownloadStartTime = DateTime.Now;

            // Needed because both job event handlers call ReportProgress.
            this.WorkerReportsProgress = true;
            this.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Gets or sets a date when downloading started
        /// </summary>
        protected DateTime DownloadStartTime { get; set; }

        #region IWorkerURL Members

        string IWorkerURL.WorkerURL()
        {
            if (this.fDownloadJob == null)
                return null;
            return this.fDownloadJob.LastURL;
        }

        #endregion

        /// <summary>
        /// World Wide Web download job.
        /// </summary>
        public WebDownloadJob DownloadJob
        {
            get
            {
                return this.fDownloadJob;
            }
        }

        /// <summary>
        /// Progress bar completed percentage.
        /// </summary>
        protected virtual int Percentage
        {
            get
            {
                // Base value used by every ReportProgress call in this class; a subclass that can
                // measure the download overrides it.
                return 0;
            }
        }

        /// <summary>
        /// Gets download progress info.
        /// </summary>
        protected virtual string DownloadProgress
        {
            get
            {
                // Text shown while in the Downloading state; without an override the status line
                // becomes empty during downloading.
                return string.Empty;
            }
        }

        private void DownloadJob_DownloadStatusChanged(object aSender, DownloadStatusChangedArgs aArgs)
        {
            switch (aArgs.State)
            {
                case DownloadState.AbortCausedByDownloadError:
                    this.fDownloadState = Resources.Updates_AbortingDownload;
                    break;
                case DownloadState.Downloading:
                    // Only a changed error is forwarded. It goes as the user state of its own
                    // report, ahead of the status text, so the same error is not sent on every
                    // Downloading notification.
                    if (Error != fDownloadJob.LastError)
                    {
                        Error = fDownloadJob.LastError; //to save it in the main thread
                        ReportProgress(Percentage, Error);
                    }
                    this.fDownloadState = this.DownloadProgress;
                    break;
                case DownloadState.Resuming:
                    this.fDownloadState = Resources.Updates_ResumingDownload;
                    break;
                case DownloadState.Stalled:
                    this.fDownloadState = Resources.Updates_StoppingStalledDownload;
                    break;
                case DownloadState.Stopping:
                    this.fDownloadState = Resources.Updates_StoppingDownload;
                    // Clearing Error here means that a LastError still present at the next
                    // Downloading notification differs from null and is reported again.
                    Error = null;
                    break;
                case DownloadState.WaitingToStop:
                    this.fDownloadState = Resources.Updates_WaitingForStop;
                    break;
                default:
                    // A state with no resource text of its own shows its enum member name.
                    this.fDownloadState = aArgs.State.ToString();
                    break;
            }

            this.ReportProgress(this.Percentage, this.fDownloadState);
        }

        private void DownloadJob_ProgressChanged(object aSender, TransferProgressChangedArgs aArgs)
        {
            // Transfer progress carries no new text, so the last status string is repeated with a
            // fresh Percentage.
            this.ReportProgress(this.Percentage, this.fDownloadState);
        }
    }
}
