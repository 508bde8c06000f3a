/*
 * Fixed dialog holding one multiline text box and OK and Cancel buttons, whose DialogResult values
 * close it; MemoText passes the text in and out directly through the box.
 */
using System.Drawing;
using System.Windows.Forms;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo
{
    /// <summary>
    /// Edits the text of a page's text box; opened by PublicationPageEditor on a click on the text.
    /// The caller reads MemoText after OK.
    /// </summary>
    public class FormEditTextBox : Form
    {
        private TextBox edtMemo;
        private Button btnOK;
        private Button btnCancel;

        public FormEditTextBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting this before ShowDialog fills the box; reading it after OK gives the edited text.
        /// </summary>
        public string MemoText
        {
            get { return edtMemo.Text; }
            set { edtMemo.Text = value; }
        }

        private void InitializeComponent()
        {
            this.edtMemo = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // edtMemo
            // 
            this.edtMemo.AcceptsReturn = true;
            this.edtMemo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.edtMemo.Location = new Point(12, 12);
            this.edtMemo.Multiline = true;
            this.edtMemo.Name = "edtMemo";
            this.edtMemo.ScrollBars = ScrollBars.Vertical;
            this.edtMemo.Size = new Size(376, 170);
            this.edtMemo.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(232, 192);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = Resources.FormEditTextBox_OK;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(313, 192);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = Resources.FormEditTextBox_Cancel;
            // 
            // FormEditTextBox
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(400, 227);
            this.Controls.Add(this.edtMemo);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.Name = "FormEditTextBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.FormEditTextBox_Title;
            this.ResumeLayout(false);
        }
    }
}
