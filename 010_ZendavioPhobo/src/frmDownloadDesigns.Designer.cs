namespace Zendavio.Phobo
{
  partial class frmDownloadDesigns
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDownloadDesigns));
      this.SuspendLayout();
      // 
      // btnOK
      // 
      resources.ApplyResources(this.btnOK, "btnOK");
      // 
      // frmDownloadDesigns
      // 
      resources.ApplyResources(this, "$this");
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
      this.Name = "frmDownloadDesigns";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmDownloadDesigns_FormClosed);
      this.Load += new System.EventHandler(this.frmDownloadDesigns_Load);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
