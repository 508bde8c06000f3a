/*
 * Modal list dialog. The two static helpers differ only in the message resource: each builds the
 * form around the given file names, shows it over the owner and disposes it once it closes. The
 * button pressed comes back as Yes or No, and Escape also gives No, because btnNo is the
 * CancelButton.
 */
using System.Drawing;
using System.Windows.Forms;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo
{
    /// <summary>
    /// Lists the picture files of an ordered publication that are missing or were changed since
    /// the order, before its pictures are uploaded. Yes gives up the upload of that order, No
    /// leaves it pending.
    /// </summary>
    public class FormMissingFiles : Form
    {
        private Label labelMessage;
        private ListBox lstFiles;
        private Button btnYes;
        private Button btnNo;

        /// <summary>
        /// aFiles must not be null; AddRange puts each name on its own list line, in the given
        /// order.
        /// </summary>
        public FormMissingFiles(string aMessage, string[] aFiles)
        {
            InitializeComponent();
            labelMessage.Text = aMessage;
            lstFiles.Items.AddRange(aFiles);
        }

        public static DialogResult ShowMissing(IWin32Window aOwner, string[] aFiles)
        {
            using (FormMissingFiles lForm = new FormMissingFiles(Resources.FormMissingFiles_Missing, aFiles))
            {
                return lForm.ShowDialog(aOwner);
            }
        }

        public static DialogResult ShowModified(IWin32Window aOwner, string[] aFiles)
        {
            using (FormMissingFiles lForm = new FormMissingFiles(Resources.FormMissingFiles_Modified, aFiles))
            {
                return lForm.ShowDialog(aOwner);
            }
        }

        private void InitializeComponent()
        {
            this.labelMessage = new Label();
            this.lstFiles = new ListBox();
            this.btnYes = new Button();
            this.btnNo = new Button();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelMessage.Location = new Point(12, 12);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new Size(476, 48);
            // 
            // lstFiles
            // 
            this.lstFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstFiles.HorizontalScrollbar = true;
            this.lstFiles.IntegralHeight = false;
            this.lstFiles.Location = new Point(12, 64);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Size = new Size(476, 160);
            this.lstFiles.TabIndex = 2;
            // 
            // btnYes
            // 
            this.btnYes.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnYes.DialogResult = DialogResult.Yes;
            this.btnYes.Location = new Point(332, 234);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(75, 23);
            this.btnYes.TabIndex = 0;
            this.btnYes.Text = Resources.FormMissingFiles_Yes;
            // 
            // btnNo
            // 
            this.btnNo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnNo.DialogResult = DialogResult.No;
            this.btnNo.Location = new Point(413, 234);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new Size(75, 23);
            this.btnNo.TabIndex = 1;
            this.btnNo.Text = Resources.FormMissingFiles_No;
            // 
            // FormMissingFiles
            // 
            this.CancelButton = this.btnNo;
            this.ClientSize = new Size(500, 269);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.lstFiles);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.MinimizeBox = false;
            this.Name = "FormMissingFiles";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Application.ProductName;
            this.ResumeLayout(false);
        }
    }
}
