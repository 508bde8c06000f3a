using System;
using System.ComponentModel;
using System.Windows.Forms;
using Zendavio.Common;
using Zendavio.Controls;

namespace Zendavio.Phobo
{
    /// <summary>
    /// Splash window that runs a worker: the main window's start-up and closing steps. The worker
    /// starts when the window is shown, each text it reports is shown below the logo, and the
    /// window closes when the worker ends. The caller reads the worker's Error and Result
    /// afterwards.
    /// </summary>
    public partial class frmSplash : Form
    {
        private IRBackgroundWorker fWorker;

        public frmSplash(IRBackgroundWorker aWorker)
        {
            InitializeComponent();
            fWorker = aWorker;
            if (fWorker.WorkerReportsProgress)
                fWorker.ProgressChanged += new ProgressChangedEventHandler(Worker_ProgressChanged);
            fWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_Completed);
        }

        /// <summary>
        /// Shows the splash modally until the worker ends. At start-up it is owned by the main
        /// window, which is already shown; when the main window is closing (aClosing) it stands on
        /// its own.
        /// </summary>
        public void ShowSplash(bool aClosing)
        {
            if (aClosing)
                ShowDialog();
            else
                ShowDialog(WinFormsUtils.MainForm);
        }

        private void frmSplash_Shown(object sender, EventArgs e)
        {
            fWorker.RunWorkerAsync();
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
                lblStatus.Text = e.UserState.ToString();
        }

        private void Worker_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The window stays until the worker has ended, so the caller finds it finished.
        /// </summary>
        private void frmSplash_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = fWorker.IsBusy;
        }
    }
}
