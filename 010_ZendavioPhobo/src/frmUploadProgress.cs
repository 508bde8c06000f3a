using System;
using System.ComponentModel;
using System.IO;
using Zendavio.Common;
using Zendavio.Phobo.BusLa;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo
{
    /// <summary>
    /// Progress dialog of the publication upload (PublicationUploadWorker). Besides the status
    /// texts the base dialog shows, it shows the upload figures the worker reports as
    /// UploadProgressChangedEventArgs: the book being sent, the file, and the pictures, data,
    /// time and speed so far.
    /// </summary>
    public partial class frmUploadProgress : frmProgress
    {
        public frmUploadProgress()
            : base()
        {
            InitializeComponent();
        }

        public frmUploadProgress(string aCaptionText, IRBackgroundWorker aWorker)
            : base(aCaptionText, aWorker)
        {
            InitializeComponent();
        }

        protected override void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            PublicationUploadWorker.UploadProgressChangedEventArgs lArgs = e.UserState as PublicationUploadWorker.UploadProgressChangedEventArgs;
            if (lArgs == null)
            {
                base.Worker_ProgressChanged(sender, e);
                return;
            }

            // The start notice of the next book carries only the book fields, and the name of the
            // previous book; the figures of the last book are cleared until the next report.
            if (lArgs.StartTask)
            {
                lblPublication.Text = "";
                lblFile.Text = "";
                lblTransfer.Text = "";
                return;
            }

            prbProgress.Value = e.ProgressPercentage;
            lblPublication.Text = String.Format(Resources.frmUploadProgress_Publication, lArgs.PublicationIndex, lArgs.PublicationCount, lArgs.PublicationName);
            lblFile.Text = Path.GetFileName(lArgs.FileName);
            lblTransfer.Text = String.Format(Resources.frmUploadProgress_Transfer,
                lArgs.SendCount, lArgs.TotalCount,
                ConvertUtils.SizeToHumanReadable(lArgs.SendSize), ConvertUtils.SizeToHumanReadable(lArgs.TotalSize),
                String.Format("{0:00}:{1:00}:{2:00}", (int)lArgs.Duration.TotalHours, lArgs.Duration.Minutes, lArgs.Duration.Seconds),
                ConvertUtils.SizeToHumanReadable(lArgs.Speed) + "/s");
        }
    }
}
