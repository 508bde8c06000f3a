/*
 * Shows the application's product name and version in a fixed dialog with a logo and a single
 * close button, which is both the accept and the cancel button. The constructor fills in the texts
 * after InitializeComponent has built the controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo
{
    /// <summary>
    /// The About dialog of the first page: the program's name and version.
    /// </summary>
    public class FormAbout : Form
    {
        private PictureBox pictureLogo;
        private Label labelProduct;
        private Label labelVersion;
        private Button btnClose;

        public FormAbout()
        {
            // Must run first, since it creates the labels that the following lines fill.
            InitializeComponent();
            Text = String.Format(Resources.FormAbout_Title, Application.ProductName);
            labelProduct.Text = Application.ProductName;
            labelVersion.Text = String.Format(Resources.FormAbout_Version, Application.ProductVersion);
        }

        private void InitializeComponent()
        {
            this.pictureLogo = new PictureBox();
            this.labelProduct = new Label();
            this.labelVersion = new Label();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureLogo
            // 
            this.pictureLogo.Image = Resources.HeySmileTransparent;
            this.pictureLogo.Location = new Point(12, 12);
            this.pictureLogo.Name = "pictureLogo";
            this.pictureLogo.Size = new Size(96, 96);
            this.pictureLogo.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureLogo.TabStop = false;
            // 
            // labelProduct
            // 
            this.labelProduct.Font = new Font(this.Font.FontFamily, 14F, FontStyle.Bold);
            this.labelProduct.Location = new Point(120, 24);
            this.labelProduct.Name = "labelProduct";
            this.labelProduct.Size = new Size(220, 28);
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new Point(120, 60);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new Size(220, 20);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(265, 120);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = Resources.FormAbout_Close;
            // 
            // FormAbout
            // 
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(352, 155);
            this.Controls.Add(this.pictureLogo);
            this.Controls.Add(this.labelProduct);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
