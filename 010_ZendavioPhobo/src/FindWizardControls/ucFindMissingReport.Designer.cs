namespace Zendavio.Phobo.FindWizardControls {

  partial class ucFindMissingReport {

    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucFindMissingReport));
      this.lblMissingFilesList = new System.Windows.Forms.Label();
      this.lstFoundFiles = new System.Windows.Forms.ListBox();
      this.label2 = new System.Windows.Forms.Label();
      this.lstMissingFiles = new System.Windows.Forms.ListBox();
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
      // lblMissingFilesList
      // 
      resources.ApplyResources(this.lblMissingFilesList, "lblMissingFilesList");
      this.lblMissingFilesList.Name = "lblMissingFilesList";
      // 
      // lstFoundFiles
      // 
      this.lstFoundFiles.BackColor = System.Drawing.SystemColors.Control;
      this.lstFoundFiles.FormattingEnabled = true;
      resources.ApplyResources(this.lstFoundFiles, "lstFoundFiles");
      this.lstFoundFiles.Name = "lstFoundFiles";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // lstMissingFiles
      // 
      this.lstMissingFiles.BackColor = System.Drawing.SystemColors.Control;
      this.lstMissingFiles.FormattingEnabled = true;
      resources.ApplyResources(this.lstMissingFiles, "lstMissingFiles");
      this.lstMissingFiles.Name = "lstMissingFiles";
      // 
      // ucFindMissingReport
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.label2);
      this.Controls.Add(this.lstMissingFiles);
      this.Controls.Add(this.lblMissingFilesList);
      this.Controls.Add(this.lstFoundFiles);
      this.Name = "ucFindMissingReport";
      this.Controls.SetChildIndex(this.pnlBanner, 0);
      this.Controls.SetChildIndex(this.pnlInfo, 0);
      this.Controls.SetChildIndex(this.lstFoundFiles, 0);
      this.Controls.SetChildIndex(this.lblMissingFilesList, 0);
      this.Controls.SetChildIndex(this.lstMissingFiles, 0);
      this.Controls.SetChildIndex(this.label2, 0);
      this.pnlInfo.ResumeLayout(false);
      this.pnlInfo.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picHint)).EndInit();
      this.pnlBanner.ResumeLayout(false);
      this.pnlBanner.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label lblMissingFilesList;
    private System.Windows.Forms.ListBox lstFoundFiles;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.ListBox lstMissingFiles;
  }

}
