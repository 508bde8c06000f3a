namespace Zendavio.Phobo
{
  partial class Page3Design
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      if ( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( Page3Design ) );
      this.wizPictureList = new Zendavio.Phobo.Wizard.WizPictureList();
      this.livThemes = new Zendavio.Controls.RListView();
      this.lstLargeImages = new System.Windows.Forms.ImageList( this.components );
      this.sbarThemes = new DevExpress.XtraEditors.HScrollBar();
      this.backgroundWorkerInstallDesign = new System.ComponentModel.BackgroundWorker();
      this.mnuAction = new Zendavio.Controls.RContextMenuStrip( this.components );
      this.mniGoTo = new System.Windows.Forms.ToolStripMenuItem();
      this.mniSetPage0 = new System.Windows.Forms.ToolStripMenuItem();
      this.mniSetPage7 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.mniPrevPage = new System.Windows.Forms.ToolStripMenuItem();
      this.mniNextPage = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuAction.SuspendLayout();
      this.SuspendLayout();
      // 
      // wizPictureList
      // 
      resources.ApplyResources( this.wizPictureList, "wizPictureList" );
      this.wizPictureList.BackColor = System.Drawing.Color.Transparent;
      this.wizPictureList.Name = "wizPictureList";
      // 
      // livThemes
      // 
      resources.ApplyResources( this.livThemes, "livThemes" );
      this.livThemes.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.livThemes.DoubleBuffer = true;
      this.livThemes.LargeImageList = this.lstLargeImages;
      this.livThemes.MultiSelect = false;
      this.livThemes.Name = "livThemes";
      this.livThemes.OwnerDraw = true;
      this.livThemes.UseCompatibleStateImageBehavior = false;
      this.livThemes.VirtualMode = true;
      this.livThemes.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler( this.livThemes_MouseDoubleClick );
      this.livThemes.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler( this.livThemes_DrawItem );
      this.livThemes.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler( this.livThemes_RetrieveVirtualItem );
      this.livThemes.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler( this.livThemes_ItemSelectionChanged );
      this.livThemes.ScrollBarThumbUpdate += new System.EventHandler( this.livThemes_ScrollBarThumbUpdate );
      // 
      // lstLargeImages
      // 
      this.lstLargeImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
      resources.ApplyResources( this.lstLargeImages, "lstLargeImages" );
      this.lstLargeImages.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // sbarThemes
      // 
      resources.ApplyResources( this.sbarThemes, "sbarThemes" );
      this.sbarThemes.Name = "sbarThemes";
      this.sbarThemes.Scroll += new System.Windows.Forms.ScrollEventHandler( this.sbarThemes_Scroll );
      // 
      // backgroundWorkerInstallDesign
      // 
      this.backgroundWorkerInstallDesign.DoWork += new System.ComponentModel.DoWorkEventHandler( this.backgroundWorkerInstallDesign_DoWork );
      this.backgroundWorkerInstallDesign.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler( this.backgroundWorkerInstallDesign_RunWorkerCompleted );
      // 
      // mnuAction
      // 
      this.mnuAction.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.mniGoTo} );
      this.mnuAction.Name = "actionMenuStrip";
      resources.ApplyResources( this.mnuAction, "mnuAction" );
      this.mnuAction.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler( this.mnuAction_Closed );
      this.mnuAction.Opening += new System.ComponentModel.CancelEventHandler( this.mnuAction_Opening );
      // 
      // mniGoTo
      // 
      this.mniGoTo.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.mniSetPage0,
            this.mniSetPage7,
            this.toolStripSeparator1,
            this.mniPrevPage,
            this.mniNextPage} );
      this.mniGoTo.Name = "mniGoTo";
      resources.ApplyResources( this.mniGoTo, "mniGoTo" );
      // 
      // mniSetPage0
      // 
      this.mniSetPage0.Name = "mniSetPage0";
      resources.ApplyResources( this.mniSetPage0, "mniSetPage0" );
      this.mniSetPage0.Click += new System.EventHandler( this.mniSetPage0_Click );
      // 
      // mniSetPage7
      // 
      this.mniSetPage7.Name = "mniSetPage7";
      resources.ApplyResources( this.mniSetPage7, "mniSetPage7" );
      this.mniSetPage7.Click += new System.EventHandler( this.mniSetPage7_Click );
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      resources.ApplyResources( this.toolStripSeparator1, "toolStripSeparator1" );
      // 
      // mniPrevPage
      // 
      this.mniPrevPage.Name = "mniPrevPage";
      resources.ApplyResources( this.mniPrevPage, "mniPrevPage" );
      this.mniPrevPage.Click += new System.EventHandler( this.mniPrevPage_Click );
      // 
      // mniNextPage
      // 
      this.mniNextPage.Name = "mniNextPage";
      resources.ApplyResources( this.mniNextPage, "mniNextPage" );
      this.mniNextPage.Click += new System.EventHandler( this.mniNextPage_Click );
      // 
      // Page3Design
      // 
      this.Controls.Add( this.sbarThemes );
      this.Controls.Add( this.wizPictureList );
      this.Controls.Add( this.livThemes );
      this.Name = "Page3Design";
      resources.ApplyResources( this, "$this" );
      this.mnuAction.ResumeLayout( false );
      this.ResumeLayout( false );
      this.PerformLayout();
    }

    #endregion

    private Zendavio.Phobo.Wizard.WizPictureList wizPictureList;
    private Zendavio.Controls.RListView livThemes;
    private DevExpress.XtraEditors.HScrollBar sbarThemes;
    private System.Windows.Forms.ImageList lstLargeImages;
    private System.ComponentModel.BackgroundWorker backgroundWorkerInstallDesign;
    private Zendavio.Controls.RContextMenuStrip mnuAction;
    private System.Windows.Forms.ToolStripMenuItem mniGoTo;
    private System.Windows.Forms.ToolStripMenuItem mniSetPage0;
    private System.Windows.Forms.ToolStripMenuItem mniSetPage7;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem mniPrevPage;
    private System.Windows.Forms.ToolStripMenuItem mniNextPage;
  }
}
