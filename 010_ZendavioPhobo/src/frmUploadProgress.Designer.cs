namespace Zendavio.Phobo
{
    partial class frmUploadProgress
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlUpload = new System.Windows.Forms.Panel();
            this.lblTransfer = new System.Windows.Forms.Label();
            this.lblFile = new System.Windows.Forms.Label();
            this.lblPublication = new System.Windows.Forms.Label();
            this.pnlUpload.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlUpload
            // 
            this.pnlUpload.Controls.Add(this.lblTransfer);
            this.pnlUpload.Controls.Add(this.lblFile);
            this.pnlUpload.Controls.Add(this.lblPublication);
            this.pnlUpload.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlUpload.Location = new System.Drawing.Point(0, 0);
            this.pnlUpload.Name = "pnlUpload";
            this.pnlUpload.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
            this.pnlUpload.Size = new System.Drawing.Size(400, 62);
            this.pnlUpload.TabIndex = 5;
            // 
            // lblTransfer
            // 
            this.lblTransfer.AutoEllipsis = true;
            this.lblTransfer.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTransfer.Location = new System.Drawing.Point(8, 40);
            this.lblTransfer.Name = "lblTransfer";
            this.lblTransfer.Size = new System.Drawing.Size(384, 18);
            this.lblTransfer.TabIndex = 2;
            // 
            // lblFile
            // 
            this.lblFile.AutoEllipsis = true;
            this.lblFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblFile.Location = new System.Drawing.Point(8, 22);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(384, 18);
            this.lblFile.TabIndex = 1;
            // 
            // lblPublication
            // 
            this.lblPublication.AutoEllipsis = true;
            this.lblPublication.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPublication.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.lblPublication.Location = new System.Drawing.Point(8, 4);
            this.lblPublication.Name = "lblPublication";
            this.lblPublication.Size = new System.Drawing.Size(384, 18);
            this.lblPublication.TabIndex = 0;
            // 
            // frmUploadProgress
            // 
            this.Controls.Add(this.pnlUpload);
            this.Name = "frmUploadProgress";
            this.Controls.SetChildIndex(this.btnBackground, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.prbProgress, 0);
            this.Controls.SetChildIndex(this.lblStatus, 0);
            this.Controls.SetChildIndex(this.lblError, 0);
            this.Controls.SetChildIndex(this.pnlUpload, 0);
            this.pnlUpload.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlUpload;
        private System.Windows.Forms.Label lblPublication;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.Label lblTransfer;
    }
}
