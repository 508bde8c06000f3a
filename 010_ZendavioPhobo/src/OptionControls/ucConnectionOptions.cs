/*
 * Edits the transfer block size held in a shared OptionContext: SetPageData copies it into a spin
 * box limited to 1 through 2000, and GetPageData copies the box value back.
 */
using System;
using Zendavio.LorsaVan;
using System.Windows.Forms;
using Zendavio.Phobo.Properties;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.Controls;


namespace Zendavio.Phobo.OptionControls
{
  public class ucConnectionOptions : ucOptionPage
  {
    private OptionContext fContext;

    public ucConnectionOptions(OptionContext aContext)
    {
      InitializeComponent();
      fContext = aContext;
    }

    /// <summary>
    /// Leaves fContext null, so SetPageData and GetPageData need the constructor that takes a
    /// context.
    /// </summary>
    public ucConnectionOptions()
    {
      InitializeComponent();
    }

    public override void SetPageData()
    {
      edtTransferBlockSize.Value = fContext.TransferBlockSize;
    }

    public override void GetPageData()
    {
      // The spin box holds a decimal; within its 1 to 2000 range the converted value always fits
      // in an int.
      fContext.TransferBlockSize = Convert.ToInt32(edtTransferBlockSize.Value);
    }

    #region Component Designer generated code

    private System.ComponentModel.IContainer components = null;
    private Label lblTransferBlockSize;
    private NumericUpDown edtTransferBlockSize;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucConnectionOptions));
      this.lblTransferBlockSize = new System.Windows.Forms.Label();
      this.edtTransferBlockSize = new System.Windows.Forms.NumericUpDown();
      ((System.ComponentModel.ISupportInitialize)(this.edtTransferBlockSize)).BeginInit();
      this.SuspendLayout();
      // 
      // lblTransferBlockSize
      // 
      resources.ApplyResources(this.lblTransferBlockSize, "lblTransferBlockSize");
      this.lblTransferBlockSize.Name = "lblTransferBlockSize";
      // 
      // edtTransferBlockSize
      // 
      resources.ApplyResources(this.edtTransferBlockSize, "edtTransferBlockSize");
      this.edtTransferBlockSize.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
      this.edtTransferBlockSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.edtTransferBlockSize.Name = "edtTransferBlockSize";
      this.tipToolTip.SetToolTip(this.edtTransferBlockSize, resources.GetString("edtTransferBlockSize.ToolTip"));
      this.edtTransferBlockSize.Value = new decimal(new int[] {
            48,
            0,
            0,
            0});
      // 
      // ucConnectionOptions
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.lblTransferBlockSize);
      this.Controls.Add(this.edtTransferBlockSize);
      this.Name = "ucConnectionOptions";
      ((System.ComponentModel.ISupportInitialize)(this.edtTransferBlockSize)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
