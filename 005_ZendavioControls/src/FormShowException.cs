/*
 * Shows a modal dialog with a read-only error report and Abort and Ignore buttons, whose
 * DialogResult is what the caller gets back. Static switches, read in the Load handler, decide
 * whether the send-report and update buttons appear and which hint text is used. Those two buttons
 * do no work themselves but raise static events for the host to handle. A host that has sent the
 * report can call ReportSuccessfullySent on the form passed as sender.
 */
namespace Zendavio.Controls
{
    using Zendavio.Controls.Properties;
    using System;
    using System.Windows.Forms;

    public partial class FormShowException : Form
    {
        /// <summary>
        /// Shared by every instance and read only at Load, so they must be set before the dialog is
        /// shown.
        /// </summary>
        public static bool AllowUpdate = false;
        public static bool AllowSendReport = false;
        public static event EventHandler UpdateClick;
        public static event EventHandler SendReportClick;

        /// <summary>
        /// Owner is the main form; the form is disposed once ShowDialog returns the result set by
        /// the button pressed.
        /// </summary>
        public static DialogResult ShowExceptionDialog(string aReport)
        {
            using (var form = new FormShowException(aReport))
            {
                return form.ShowDialog(WinFormsUtils.MainForm);
            }
        }

        public FormShowException()
        {
            InitializeComponent();
        }

        public FormShowException(string aReport)
        {
            InitializeComponent();
            this.txtReport.Text = aReport;
        }

        private void FormShowException_Load(object sender, EventArgs e)
        {
            string hintTemplate;
            if (AllowSendReport)
            {
                hintTemplate = Resources.FormShowException_lblHintText;
            }
            else
            {
                hintTemplate = Resources.FormShowException_lblHintTextEmail;
                this.btnSendReport.Visible = false;
                this.AcceptButton = this.btnAbort;
            }

            if(!AllowUpdate)
            {
                this.btnUpdate.Visible = false;
            }

            // The link covers the address put in at the first "{0" placeholder; for example "Write
            // to {0}." gives pos 9, so the link starts at 9 and runs for the address length.
            int pos = hintTemplate.IndexOf("{0");
            if (pos == -1)
            {
                this.lblHint.Text = "";
            }
            else
            {
                this.lblHint.Text = string.Format(hintTemplate, Resources.rsEmailAddress);
                this.lblHint.LinkArea = new LinkArea(pos, Resources.rsEmailAddress.Length);
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            if (UpdateClick != null)
                UpdateClick(this, e);
        }

        private void btnSendReport_Click(object sender, EventArgs e)
        {
            if (SendReportClick != null)
                SendReportClick(this, e);
        }

        public void ReportSuccessfullySent()
        {
            this.btnSendReport.Text = Resources.FormShowException_ReportSent;
            this.btnSendReport.Enabled = false;
            this.AcceptButton = this.btnAbort;
        }

        private void lblHint_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(
                "mailto:" + Resources.rsEmailAddress +
                "?subject=" + Resources.rsEmailSubject +
                "&body=" + Resources.rsEmailBody);
        }
    }
}
