/*
 * Shows a modal progress dialog tied to a background worker and turns the worker's outcome into
 * true or false. ShowProgress creates the dialog. SetWorker subscribes the dialog to the worker,
 * and the Shown handler starts the worker unless it is already backgrounded. Progress reports
 * update the bar and labels, and completion closes the dialog. Closing while the worker is busy is
 * refused and cancellation is requested instead, unless the user chose to let the worker run in
 * the background.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Windows.Forms;
using Zendavio.Common;
using Zendavio.Phobo.Properties;
using Zendavio.Controls;
using System.ComponentModel;

namespace Zendavio.Phobo
{
    public partial class frmProgress : frmCommon
    {
        /// <summary>
        /// Whether Shown starts the worker; it is false when the worker is already backgrounded, so
        /// reopening the dialog only reattaches to it.
        /// </summary>
        private bool fAutoStart;
        private IRBackgroundWorker fWorker;

        public static bool ShowProgress(string aCaption, IRBackgroundWorker aWorker)
        {
            return ShowProgress(aCaption, aWorker, false);
        }

        public static bool ShowProgress(string aCaption, IRBackgroundWorker aWorker, bool aAllowBackground)
        {
            return ShowProgress(aCaption, aWorker, aAllowBackground, typeof(frmProgress));
        }

        public static bool ShowProgress(string aCaption, IRBackgroundWorker aWorker, bool aAllowBackground, Type aProgressType)
        {
            object customResult = null;
            return ShowProgress(aCaption,aWorker,aAllowBackground,aProgressType, ref customResult);
        }

        /// <summary>
        /// aProgressType must derive from frmProgress and have a (string, IRBackgroundWorker)
        /// constructor, because Activator passes exactly those two arguments. Returns true when a
        /// still-running worker was sent to the background, or when it finished with no error and a
        /// true Result.
        /// </summary>
        public static bool ShowProgress(string aCaption, IRBackgroundWorker aWorker, bool aAllowBackground, Type aProgressType, ref object aCustomResult)
        {
            frmProgress dlg = (frmProgress)Activator.CreateInstance(aProgressType, aCaption, aWorker);
            DialogResult res;

            try
            {
                if (!aAllowBackground)
                {
                    dlg.btnBackground.Enabled = false;
                    dlg.btnBackground.Visible = false;
                }
                res = dlg.ShowDialog(WinFormsUtils.MainForm);
                aCustomResult = dlg.CustomResult;

                // OK with a busy worker means the user chose Background. Setting the flag makes
                // later dialogs for this worker skip auto-start. If the worker already finished,
                // the checks below apply instead.
                if (res == DialogResult.OK && aWorker.IsBusy)
                {
                    aWorker.Backgrounded = true;
                    return true;
                }
            }
            finally
            {
                if (dlg != null)
                {
                    dlg.Dispose();
                }
            }

            if (aWorker.Error != null)
            {
                Exception ex = WrapperException.GetWrappedException(aWorker.Error);
                if (ex is System.ServiceModel.EndpointNotFoundException || ex is ProtocolException || ex is SocketException || ex is CommunicationException
                    || ex is TimeoutException || ex is WebException)
                {
                    Exception e = ex;
                    string msg = "";
                    // Every message in the inner-exception chain is joined, each on a new line:
                    // outer "A" with inner "B" gives "\r\nA\r\nB". That text is placed into a
                    // connect-error resource, together with the worker's URL when it gives a
                    // non-empty one.
                    while (e != null)
                    {
                        msg = msg + "\r\n" + e.Message;
                        e = e.InnerException;
                    }
                    string url = null;
                    if (aWorker is IWorkerURL)
                        url = (aWorker as IWorkerURL).WorkerURL();
                    if (string.IsNullOrEmpty(url))
                        msg = string.Format(Resources.WebSvcIntefrace_CannotConnectGeneral, msg);
                    else
                        msg = string.Format(Resources.WebSvcInterface_CannotConnect, url, msg);
                    ApplicationLog.Log(msg);

                    frmConnectivityError.ShowConnectivityError(msg);
                }
                else
                {
                    WinFormsUtils.LogAndShowException(ex);
                }
                return false;
            }
            else if (!aWorker.Result)
            {
                return false;
            }
            return true;
        }

        public frmProgress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="frmProgress"/> class.
        /// </summary>
        /// <param name="aCaptionText">The a caption text.</param>
        /// <param name="aWorker">The a worker.</param>
        public frmProgress(string aCaptionText, IRBackgroundWorker aWorker)
        {
            InitializeComponent();
            // Setting Worker configures the bar and the Cancel button, so InitializeComponent must
            // run first.
            Worker = aWorker;
            this.Text = aCaptionText;
            fAutoStart = !Worker.Backgrounded;
        }

        public frmProgress(string aCaptionText, IRBackgroundWorker aWorker, bool aAutostart)
            : this(aCaptionText, aWorker)
        {
            fAutoStart = aAutostart;
        }

        public IRBackgroundWorker Worker
        {
            get
            {
                return fWorker;
            }
            set
            {
                SetWorker(value);
            }
        }

        public object CustomResult { get; set; }

        /// <summary>
        /// Handlers are detached from the previous worker before the new one is attached, so the
        /// form never hears from two workers; null only detaches. A worker that reports real
        /// progress gets a block bar reset to 0, while a status-only or silent worker gets a
        /// marquee.
        /// </summary>
        protected void SetWorker(IRBackgroundWorker aWorker)
        {
            if (fWorker != null)
            {
                fWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(Worker_Completed);
                if (fWorker.WorkerReportsProgress)
                {
                    fWorker.ProgressChanged -= new ProgressChangedEventHandler(Worker_ProgressChanged);
                }
            }

            fWorker = aWorker;
            if (fWorker == null)
                return;

            bool progress = (fWorker != null && fWorker.WorkerReportsStatusOnly);
            if (fWorker.WorkerReportsProgress)
                fWorker.ProgressChanged += new ProgressChangedEventHandler(Worker_ProgressChanged);

            if (fWorker.WorkerReportsProgress && !progress)
            {
                prbProgress.Style = ProgressBarStyle.Blocks;
                prbProgress.Value = 0;
            }
            else
            {
                prbProgress.Style = ProgressBarStyle.Marquee;
            }

            btnCancel.Enabled = fWorker.WorkerSupportsCancellation;
            fWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_Completed);
        }

        private void Worker_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// EventArgs payloads are left to overriding forms. Otherwise the percentage moves the bar,
        /// and it must lie within Minimum..Maximum or the setter throws. An Exception shows in the
        /// error label, any other object's text goes to the status label, and null clears both
        /// labels.
        /// </summary>
        protected virtual void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is EventArgs)
                return;

            prbProgress.Value = e.ProgressPercentage;
            if (e.UserState is Exception)
            {
                lblError.Text = (e.UserState as Exception).Message;
            }
            else if (e.UserState != null)
            {
                lblStatus.Text = e.UserState.ToString();
            }
            else
            {
                lblStatus.Text = "";
                lblError.Text = "";
            }
        }

        /// <summary>
        /// Detaching here keeps a worker that runs on in the background from raising events into
        /// this disposed form.
        /// </summary>
        private void frmProgress_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (fWorker != null)
            {
                SetWorker(null);
            }
        }

        private void frmProgress_Shown(object sender, EventArgs e)
        {
            if (fAutoStart && fWorker != null)
            {
                fWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// The OK path closes at once and leaves the worker running. Any other close while the
        /// worker is busy is refused, cancellation is requested once, and the form closes later
        /// when Worker_Completed fires.
        /// </summary>
        private void frmProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
                return;
            e.Cancel = fWorker != null && fWorker.IsBusy;
            if (e.Cancel && fWorker != null && !fWorker.CancellationPending)
            {
                if (fWorker.WorkerSupportsCancellation)
                {
                    fWorker.CancelAsync();
                }
                btnBackground.Enabled = false;
                btnCancel.Enabled = false;
            }
        }

        /// <summary>
        /// The dialog stays open until the worker completes.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (fWorker != null && !fWorker.CancellationPending)
            {
                fWorker.CancelAsync();
                btnCancel.Enabled = false;
            }
        }

        private void frmProgress_Load(object sender, EventArgs e)
        {
            lblError.Text = "";
        }

    }
}
