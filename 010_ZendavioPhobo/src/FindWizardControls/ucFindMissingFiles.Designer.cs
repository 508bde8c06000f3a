namespace Zendavio.Phobo.FindWizardControls {

  partial class ucFindMissingFiles {

    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucFindMissingFiles));
      this.btnSelectFolder = new System.Windows.Forms.Button();
      this.edtPath = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.chkRecursive = new System.Windows.Forms.CheckBox();
      this.lstMissingFiles = new System.Windows.Forms.ListBox();
      this.lblMissingFilesList = new System.Windows.Forms.Label();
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
      // btnSelectFolder
      // 
      resources.ApplyResources(this.btnSelectFolder, "btnSelectFolder");
      this.btnSelectFolder.Name = "btnSelectFolder";
      this.btnSelectFolder.UseVisualStyleBackColor = true;
      this.btnSelectFolder.Click += new System.EventHandler(this.btnSelectFolder_Click);
      // 
      // edtPath
      // 
      resources.ApplyResources(this.edtPath, "edtPath");
      this.edtPath.Name = "edtPath";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // chkRecursive
      // 
      resources.ApplyResources(this.chkRecursive, "chkRecursive");
      this.chkRecursive.Checked = true;
      this.chkRecursive.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkRecursive.Name = "chkRecursive";
      this.chkRecursive.UseVisualStyleBackColor = true;
      // 
      // lstMissingFiles
      // 
      this.lstMissingFiles.BackColor = System.Drawing.SystemColors.Control;
      this.lstMissingFiles.FormattingEnabled = true;
      resources.ApplyResources(this.lstMissingFiles, "lstMissingFiles");
      this.lstMissingFiles.Name = "lstMissingFiles";
      // 
      // lblMissingFilesList
      // 
      resources.ApplyResources(this.lblMissingFilesList, "lblMissingFilesList");
      this.lblMissingFilesList.Name = "lblMissingFilesList";
      // 
      // ucFindMissingFiles
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.lblMissingFilesList);
      this.Controls.Add(this.lstMissingFiles);
      this.Controls.Add(this.chkRecursive);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.edtPath);
      this.Controls.Add(this.btnSelectFolder);
      this.Name = "ucFindMissingFiles";
      this.Controls.SetChildIndex(this.pnlBanner, 0);
      this.Controls.SetChildIndex(this.pnlInfo, 0);
      this.Controls.SetChildIndex(this.btnSelectFolder, 0);
      this.Controls.SetChildIndex(this.edtPath, 0);
      this.Controls.SetChildIndex(this.label1, 0);
      this.Controls.SetChildIndex(this.chkRecursive, 0);
      this.Controls.SetChildIndex(this.lstMissingFiles, 0);
      this.Controls.SetChildIndex(this.lblMissingFilesList, 0);
      this.pnlInfo.ResumeLayout(false);
      this.pnlInfo.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picHint)).EndInit();
      this.pnlBanner.ResumeLayout(false);
      this.pnlBanner.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Button btnSelectFolder;
    private System.Windows.Forms.TextBox edtPath;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.CheckBox chkRecursive;
    private System.Windows.Forms.ListBox lstMissingFiles;
    private System.Windows.Forms.Label lblMissingFilesList;
  }

}
