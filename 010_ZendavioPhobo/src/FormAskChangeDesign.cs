/*
 * Offers Yes (change), No (keep) and Cancel. The constructor sets the change button's text and the
 * checkbox state from its two flags, and GetDownload reads the choice after the dialog closes.
 */
using System.Drawing;
using System.Windows.Forms;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo
{
    /// <summary>
    /// Asked by Page3Design before the design of a saved publication is changed. Yes changes the
    /// design, No keeps the stored one and Cancel stays on the page. When the new design is not
    /// installed (aDownloadButton) Yes downloads it; when only a newer version is available
    /// (aDownloadEnabled) the user chooses whether to download it. GetDownload tells which.
    /// </summary>
    public class FormAskChangeDesign : Form
    {
        private bool fDownloadButton;

        private Label labelQuestion;
        private CheckBox chkDownload;
        private Button btnChange;
        private Button btnKeep;
        private Button btnCancel;

        public FormAskChangeDesign(bool aDownloadButton, bool aDownloadEnabled)
        {
            InitializeComponent();
            fDownloadButton = aDownloadButton;
            btnChange.Text = aDownloadButton ? Resources.FormAskChangeDesign_DownloadAndChange : Resources.FormAskChangeDesign_Change;
            // When Yes already downloads, the checkbox is hidden because there is nothing left to
            // choose.
            chkDownload.Visible = !aDownloadButton;
            chkDownload.Enabled = aDownloadEnabled;
        }

        public bool GetDownload()
        {
            // Example: with aDownloadButton false, aDownloadEnabled true and the box checked, this
            // gives true; a checked but disabled box gives false.
            return fDownloadButton || (chkDownload.Enabled && chkDownload.Checked);
        }

        private void InitializeComponent()
        {
            this.labelQuestion = new Label();
            this.chkDownload = new CheckBox();
            this.btnChange = new Button();
            this.btnKeep = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // labelQuestion
            // 
            this.labelQuestion.Location = new Point(12, 12);
            this.labelQuestion.Name = "labelQuestion";
            this.labelQuestion.Size = new Size(396, 60);
            this.labelQuestion.Text = Resources.FormAskChangeDesign_Question;
            // 
            // chkDownload
            // 
            this.chkDownload.Location = new Point(12, 76);
            this.chkDownload.Name = "chkDownload";
            this.chkDownload.Size = new Size(396, 20);
            this.chkDownload.TabIndex = 3;
            this.chkDownload.Text = Resources.FormAskChangeDesign_Download;
            // 
            // btnChange
            // 
            this.btnChange.DialogResult = DialogResult.Yes;
            this.btnChange.Location = new Point(12, 108);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new Size(150, 23);
            this.btnChange.TabIndex = 0;
            // 
            // btnKeep
            // 
            this.btnKeep.DialogResult = DialogResult.No;
            this.btnKeep.Location = new Point(168, 108);
            this.btnKeep.Name = "btnKeep";
            this.btnKeep.Size = new Size(150, 23);
            this.btnKeep.TabIndex = 1;
            this.btnKeep.Text = Resources.FormAskChangeDesign_Keep;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(324, 108);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(84, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = Resources.FormAskChangeDesign_Cancel;
            // 
            // FormAskChangeDesign
            // 
            this.AcceptButton = this.btnChange;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(420, 143);
            this.Controls.Add(this.labelQuestion);
            this.Controls.Add(this.chkDownload);
            this.Controls.Add(this.btnChange);
            this.Controls.Add(this.btnKeep);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAskChangeDesign";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.FormAskChangeDesign_Title;
            this.ResumeLayout(false);
        }
    }
}
