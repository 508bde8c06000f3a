using System;
using System.Drawing;
using System.Windows.Forms;
using Zendavio.Phobo.Properties;
using Zendavio.Phobo.Serialization;

namespace Zendavio.Phobo
{
    /// <summary>
    /// The Options dialog of the first page: the web credentials and the transfer block size of
    /// Local.cfg. OK saves them to Local.cfg and applies the block size; Cancel leaves them.
    /// </summary>
    public class FormConfiguration : Form
    {
        private const int cMinBlockSize = 1;
        private const int cMaxBlockSize = 2000;

        private Label lblEmail;
        private TextBox edtEmail;
        private CheckBox chkStorePassword;
        private Label lblPassword;
        private TextBox edtPassword;
        private Label lblTransferBlockSize;
        private TextBox edtTransferBlockSize;
        private Button btnOK;
        private Button btnCancel;

        public FormConfiguration()
        {
            InitializeComponent();
            LocalConfigWebCredentials lCredentials = Config.Local.WebCredentials;
            if (lCredentials != null)
            {
                edtEmail.Text = lCredentials.Email;
                chkStorePassword.Checked = lCredentials.StorePassword;
                if (lCredentials.StorePassword)
                    edtPassword.Text = lCredentials.Password;
            }
            edtTransferBlockSize.Text = Config.GetTransferBlockSize().ToString();
        }

        /// <summary>
        /// The block size must be a whole number of KB in the range the upload accepts.
        /// </summary>
        public bool ValidatePage()
        {
            int lBlockSize;
            if (!int.TryParse(edtTransferBlockSize.Text, out lBlockSize) || lBlockSize < cMinBlockSize || lBlockSize > cMaxBlockSize)
            {
                MessageBox.Show(this, String.Format(Resources.FormConfiguration_InvalidTransferBlockSize, cMinBlockSize, cMaxBlockSize),
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                edtTransferBlockSize.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the dialog's values into Local.cfg and applies the block size to the uploads.
        /// </summary>
        public void SavePageData()
        {
            if (Config.Local.WebCredentials == null)
                Config.Local.WebCredentials = new LocalConfigWebCredentials();
            Config.Local.WebCredentials.Email = edtEmail.Text;
            Config.Local.WebCredentials.StorePassword = chkStorePassword.Checked;
            Config.Local.WebCredentials.StorePasswordSpecified = chkStorePassword.Checked;
            Config.Local.WebCredentials.Password = chkStorePassword.Checked ? edtPassword.Text : null;

            if (Config.Local.WebConnection == null)
                Config.Local.WebConnection = new LocalConfigWebConnection();
            Config.Local.WebConnection.TrasferBlockSize = int.Parse(edtTransferBlockSize.Text);
            Config.Local.WebConnection.TrasferBlockSizeSpecified = true;

            Config.LocalUpdate();
            Config.UpdateConfiguration();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!ValidatePage())
                return;
            SavePageData();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblEmail = new Label();
            this.edtEmail = new TextBox();
            this.chkStorePassword = new CheckBox();
            this.lblPassword = new Label();
            this.edtPassword = new TextBox();
            this.lblTransferBlockSize = new Label();
            this.edtTransferBlockSize = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.lblEmail.Location = new Point(12, 15);
            this.lblEmail.Size = new Size(140, 20);
            this.lblEmail.Text = Resources.FormConfiguration_Email;
            this.edtEmail.Location = new Point(160, 12);
            this.edtEmail.Name = "edtEmail";
            this.edtEmail.Size = new Size(200, 20);

            this.lblPassword.Location = new Point(12, 43);
            this.lblPassword.Size = new Size(140, 20);
            this.lblPassword.Text = Resources.FormConfiguration_Password;
            this.edtPassword.Location = new Point(160, 40);
            this.edtPassword.Name = "edtPassword";
            this.edtPassword.PasswordChar = '*';
            this.edtPassword.Size = new Size(200, 20);

            this.chkStorePassword.Location = new Point(160, 66);
            this.chkStorePassword.Name = "chkStorePassword";
            this.chkStorePassword.Size = new Size(200, 20);
            this.chkStorePassword.Text = Resources.FormConfiguration_StorePassword;

            this.lblTransferBlockSize.Location = new Point(12, 99);
            this.lblTransferBlockSize.Size = new Size(140, 20);
            this.lblTransferBlockSize.Text = Resources.FormConfiguration_TransferBlockSize;
            this.edtTransferBlockSize.Location = new Point(160, 96);
            this.edtTransferBlockSize.Name = "edtTransferBlockSize";
            this.edtTransferBlockSize.Size = new Size(80, 20);

            this.btnOK.Location = new Point(204, 132);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = Resources.FormConfiguration_OK;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(285, 132);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = Resources.FormConfiguration_Cancel;

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(374, 170);
            this.Controls.AddRange(new Control[] { this.lblEmail, this.edtEmail, this.lblPassword, this.edtPassword,
                this.chkStorePassword, this.lblTransferBlockSize, this.edtTransferBlockSize, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConfiguration";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.FormConfiguration_Title;
            this.ResumeLayout(false);
        }
    }
}
