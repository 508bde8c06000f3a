namespace Zendavio.Phobo.NewPublicationWizardControls
{
    partial class ucPublicationNameEditor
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucPublicationNameEditor));
            this.lblEnterPublicationName = new System.Windows.Forms.Label();
            this.edtPublicationName = new System.Windows.Forms.TextBox();
            this.pnlInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHint)).BeginInit();
            this.pnlBanner.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPageName
            // 
            resources.ApplyResources(this.lblPageName, "lblPageName");
            // 
            // lblPageDescription
            // 
            resources.ApplyResources(this.lblPageDescription, "lblPageDescription");
            // 
            // pnlInfo
            // 
            resources.ApplyResources(this.pnlInfo, "pnlInfo");
            // 
            // picHint
            // 
            this.picHint.Image = global::Zendavio.Phobo.Properties.Resources.tipIcon_tip;
            // 
            // lblHintDescription
            // 
            resources.ApplyResources(this.lblHintDescription, "lblHintDescription");
            // 
            // lblHint
            // 
            resources.ApplyResources(this.lblHint, "lblHint");
            // 
            // pnlBanner
            // 
            resources.ApplyResources(this.pnlBanner, "pnlBanner");
            // 
            // lblEnterPublicationName
            // 
            resources.ApplyResources(this.lblEnterPublicationName, "lblEnterPublicationName");
            this.lblEnterPublicationName.Name = "lblEnterPublicationName";
            // 
            // edtPublicationName
            // 
            resources.ApplyResources(this.edtPublicationName, "edtPublicationName");
            this.edtPublicationName.Name = "edtPublicationName";
            // 
            // ucPublicationNameEditor
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblEnterPublicationName);
            this.Controls.Add(this.edtPublicationName);
            this.Name = "ucPublicationNameEditor";
            this.Controls.SetChildIndex(this.pnlBanner, 0);
            this.Controls.SetChildIndex(this.pnlInfo, 0);
            this.Controls.SetChildIndex(this.edtPublicationName, 0);
            this.Controls.SetChildIndex(this.lblEnterPublicationName, 0);
            this.pnlInfo.ResumeLayout(false);
            this.pnlInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHint)).EndInit();
            this.pnlBanner.ResumeLayout(false);
            this.pnlBanner.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblEnterPublicationName;
        private System.Windows.Forms.TextBox edtPublicationName;
    }
}
