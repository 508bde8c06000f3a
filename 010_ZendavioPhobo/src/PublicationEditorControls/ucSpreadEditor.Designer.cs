namespace Zendavio.Phobo.PublicationEditorControls
{
    partial class ucSpreadEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent ()
        {
            this.components = new System.ComponentModel.Container ();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (ucSpreadEditor));
            this.tlbImage = new System.Windows.Forms.ToolStrip ();
            this.btnZoomIn = new System.Windows.Forms.ToolStripButton ();
            this.btnZoomOut = new System.Windows.Forms.ToolStripButton ();
            this.btnHand = new System.Windows.Forms.ToolStripButton ();
            this.btnZoom2Fit = new System.Windows.Forms.ToolStripButton ();
            this.btnRotateCCW = new System.Windows.Forms.ToolStripButton ();
            this.btnRotateCW = new System.Windows.Forms.ToolStripButton ();
            this.btnRemovePic = new System.Windows.Forms.ToolStripButton ();
            this.tlbCheckPlacement = new System.Windows.Forms.ToolStrip ();
            this.btnResetPlacement = new System.Windows.Forms.ToolStripButton ();
            this.btnKeepPlacement = new System.Windows.Forms.ToolStripButton ();
            this.pumPage = new System.Windows.Forms.ContextMenuStrip (this.components);
            this.mniPicFindMissing = new System.Windows.Forms.ToolStripMenuItem ();
            this.mniPicCheckPlacement = new System.Windows.Forms.ToolStripMenuItem ();
            this.mniEditText = new System.Windows.Forms.ToolStripMenuItem ();
            this.mniPicOpen = new System.Windows.Forms.ToolStripMenuItem ();
            this.mniPicOpenFolder = new System.Windows.Forms.ToolStripMenuItem ();
            this.mniPicProperties = new System.Windows.Forms.ToolStripMenuItem ();
            this.mniSeparator1 = new System.Windows.Forms.ToolStripSeparator ();
            this.mniSetPageTemplate = new System.Windows.Forms.ToolStripMenuItem ();
            this.ucoCanvas = new Zendavio.Controls.RUserControl ();
            this.tlbImage.SuspendLayout ();
            this.tlbCheckPlacement.SuspendLayout ();
            this.pumPage.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // tlbImage
            // 
            resources.ApplyResources (this.tlbImage, "tlbImage");
            this.tlbImage.GripMargin = new System.Windows.Forms.Padding (0);
            this.tlbImage.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tlbImage.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
            this.btnZoomIn,
            this.btnZoomOut,
            this.btnHand,
            this.btnZoom2Fit,
            this.btnRotateCCW,
            this.btnRotateCW,
            this.btnRemovePic});
            this.tlbImage.Name = "tlbImage";
            this.tlbImage.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomIn.Image = Zendavio.Phobo.Properties.Resources.buttonZoomInNormal;
            resources.ApplyResources (this.btnZoomIn, "btnZoomIn");
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Click += new System.EventHandler (this.btnZoomIn_Click);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomOut.Image = Zendavio.Phobo.Properties.Resources.buttonZoomOutNormal;
            resources.ApplyResources (this.btnZoomOut, "btnZoomOut");
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Click += new System.EventHandler (this.btnZoomOut_Click);
            // 
            // btnHand
            // 
            this.btnHand.BackColor = System.Drawing.SystemColors.Control;
            this.btnHand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnHand.Image = Zendavio.Phobo.Properties.Resources.buttonHandNormal;
            resources.ApplyResources (this.btnHand, "btnHand");
            this.btnHand.Name = "btnHand";
            this.btnHand.Click += new System.EventHandler (this.btnHand_Click);
            // 
            // btnZoom2Fit
            // 
            this.btnZoom2Fit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoom2Fit.Image = Zendavio.Phobo.Properties.Resources.buttonFit2FrmNormal;
            resources.ApplyResources (this.btnZoom2Fit, "btnZoom2Fit");
            this.btnZoom2Fit.Name = "btnZoom2Fit";
            this.btnZoom2Fit.Click += new System.EventHandler (this.btnZoom2Fit_Click);
            // 
            // btnRotateCCW
            // 
            this.btnRotateCCW.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRotateCCW.Image = Zendavio.Phobo.Properties.Resources.buttonRotCCWNormal;
            resources.ApplyResources (this.btnRotateCCW, "btnRotateCCW");
            this.btnRotateCCW.Name = "btnRotateCCW";
            this.btnRotateCCW.Click += new System.EventHandler (this.btnRotateCCW_Click);
            // 
            // btnRotateCW
            // 
            this.btnRotateCW.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRotateCW.Image = Zendavio.Phobo.Properties.Resources.buttonRotCWNormal;
            resources.ApplyResources (this.btnRotateCW, "btnRotateCW");
            this.btnRotateCW.Name = "btnRotateCW";
            this.btnRotateCW.Click += new System.EventHandler (this.btnRotateCW_Click);
            // 
            // btnRemovePic
            // 
            this.btnRemovePic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemovePic.Image = Zendavio.Phobo.Properties.Resources.buttonRemovePict;
            resources.ApplyResources (this.btnRemovePic, "btnRemovePic");
            this.btnRemovePic.Name = "btnRemovePic";
            this.btnRemovePic.Click += new System.EventHandler (this.btnRemovePic_Click);
            // 
            // tlbCheckPlacement
            // 
            resources.ApplyResources (this.tlbCheckPlacement, "tlbCheckPlacement");
            this.tlbCheckPlacement.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tlbCheckPlacement.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
            this.btnResetPlacement,
            this.btnKeepPlacement});
            this.tlbCheckPlacement.Name = "tlbCheckPlacement";
            this.tlbCheckPlacement.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // btnResetPlacement
            // 
            resources.ApplyResources (this.btnResetPlacement, "btnResetPlacement");
            this.btnResetPlacement.Name = "btnResetPlacement";
            this.btnResetPlacement.Click += new System.EventHandler (this.btnResetPlacement_Click);
            // 
            // btnKeepPlacement
            // 
            resources.ApplyResources (this.btnKeepPlacement, "btnKeepPlacement");
            this.btnKeepPlacement.Name = "btnKeepPlacement";
            this.btnKeepPlacement.Click += new System.EventHandler (this.btnKeepPlacement_Click);
            // 
            // pumPage
            // 
            this.pumPage.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
            this.mniPicFindMissing,
            this.mniPicCheckPlacement,
            this.mniEditText,
            this.mniPicOpen,
            this.mniPicOpenFolder,
            this.mniPicProperties,
            this.mniSeparator1,
            this.mniSetPageTemplate});
            this.pumPage.Name = "pumPage";
            resources.ApplyResources (this.pumPage, "pumPage");
            // 
            // mniPicFindMissing
            // 
            resources.ApplyResources (this.mniPicFindMissing, "mniPicFindMissing");
            this.mniPicFindMissing.Name = "mniPicFindMissing";
            this.mniPicFindMissing.Click += new System.EventHandler (this.mniPicFindMissing_Click);
            // 
            // mniPicCheckPlacement
            // 
            resources.ApplyResources (this.mniPicCheckPlacement, "mniPicCheckPlacement");
            this.mniPicCheckPlacement.Name = "mniPicCheckPlacement";
            this.mniPicCheckPlacement.Click += new System.EventHandler (this.mniPicCheckPlacement_Click);
            // 
            // mniEditText
            // 
            this.mniEditText.Name = "mniEditText";
            resources.ApplyResources (this.mniEditText, "mniEditText");
            this.mniEditText.Click += new System.EventHandler (this.mniEditText_Click);
            // 
            // mniPicOpen
            // 
            this.mniPicOpen.Name = "mniPicOpen";
            resources.ApplyResources (this.mniPicOpen, "mniPicOpen");
            this.mniPicOpen.Click += new System.EventHandler (this.mniPicOpen_Click);
            // 
            // mniPicOpenFolder
            // 
            this.mniPicOpenFolder.Name = "mniPicOpenFolder";
            resources.ApplyResources (this.mniPicOpenFolder, "mniPicOpenFolder");
            this.mniPicOpenFolder.Click += new System.EventHandler (this.mniPicOpenFolder_Click);
            // 
            // mniPicProperties
            // 
            this.mniPicProperties.Name = "mniPicProperties";
            resources.ApplyResources (this.mniPicProperties, "mniPicProperties");
            this.mniPicProperties.Click += new System.EventHandler (this.mniPicProperties_Click);
            // 
            // mniSeparator1
            // 
            this.mniSeparator1.Name = "mniSeparator1";
            resources.ApplyResources (this.mniSeparator1, "mniSeparator1");
            // 
            // mniSetPageTemplate
            // 
            this.mniSetPageTemplate.Name = "mniSetPageTemplate";
            resources.ApplyResources (this.mniSetPageTemplate, "mniSetPageTemplate");
            this.mniSetPageTemplate.Click += new System.EventHandler (this.mniSetPageTemplate_Click);
            // 
            // ucoCanvas
            // 
            this.ucoCanvas.BackColor = System.Drawing.Color.White;
            this.ucoCanvas.DoubleBuffered = true;
            resources.ApplyResources (this.ucoCanvas, "ucoCanvas");
            this.ucoCanvas.Name = "ucoCanvas";
            this.ucoCanvas.Paint += new System.Windows.Forms.PaintEventHandler (this.ucoCanvas_Paint);
            // 
            // ucSpreadEditor
            // 
            resources.ApplyResources (this, "$this");
            this.Controls.Add (this.tlbCheckPlacement);
            this.Controls.Add (this.ucoCanvas);
            this.Controls.Add (this.tlbImage);
            this.Name = "ucSpreadEditor";
            this.Resize += new System.EventHandler (this.ucSpreadEditor_Resize);
            this.tlbImage.ResumeLayout (false);
            this.tlbImage.PerformLayout ();
            this.tlbCheckPlacement.ResumeLayout (false);
            this.tlbCheckPlacement.PerformLayout ();
            this.pumPage.ResumeLayout (false);
            this.ResumeLayout (false);
            this.PerformLayout ();
        }

        #endregion

        private System.Windows.Forms.ToolStrip tlbImage;
        private System.Windows.Forms.ToolStripButton btnZoomIn;
        private System.Windows.Forms.ToolStripButton btnZoomOut;
        private System.Windows.Forms.ToolStripButton btnHand;
        private System.Windows.Forms.ToolStripButton btnZoom2Fit;
        private System.Windows.Forms.ToolStripButton btnRotateCCW;
        private System.Windows.Forms.ToolStripButton btnRotateCW;
        private System.Windows.Forms.ToolStrip tlbCheckPlacement;
        private System.Windows.Forms.ToolStripButton btnResetPlacement;
        private System.Windows.Forms.ToolStripButton btnKeepPlacement;
        private System.Windows.Forms.ContextMenuStrip pumPage;
        private System.Windows.Forms.ToolStripMenuItem mniSetPageTemplate;
        private System.Windows.Forms.ToolStripButton btnRemovePic;
        private System.Windows.Forms.ToolStripSeparator mniSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mniEditText;
        private System.Windows.Forms.ToolStripMenuItem mniPicOpen;
        private System.Windows.Forms.ToolStripMenuItem mniPicOpenFolder;
        private System.Windows.Forms.ToolStripMenuItem mniPicProperties;
        private Zendavio.Controls.RUserControl ucoCanvas;
        private System.Windows.Forms.ToolStripMenuItem mniPicFindMissing;
        private System.Windows.Forms.ToolStripMenuItem mniPicCheckPlacement;
    }
}
