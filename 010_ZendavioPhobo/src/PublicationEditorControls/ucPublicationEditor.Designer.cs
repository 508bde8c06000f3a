namespace Zendavio.Phobo.PublicationEditorControls
{
    partial class ucPublicationEditor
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
            this.ucSpreadEditor = new Zendavio.Phobo.PublicationEditorControls.ucSpreadEditor ();
            this.ucoAlbumPictureList = new Zendavio.Phobo.ucAlbumPictureList ();
            this.tlbBottom = new System.Windows.Forms.ToolStrip ();
            this.lblProgress = new System.Windows.Forms.ToolStripLabel ();
            this.prbProgress = new Zendavio.Phobo.ToolStripControls.RToolStripRProgressBar ();
            this.btnProgress = new global::RToolStripButton ();
            this.sepDown2 = new global::RToolStripSeparator ();
            this.lblThumbProgress = new System.Windows.Forms.ToolStripLabel ();
            this.sepDown3 = new global::RToolStripSeparator ();
            this.tlbBottom.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // ucSpreadEditor
            // 
            this.ucSpreadEditor.AutoScroll = true;
            this.ucSpreadEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucSpreadEditor.Location = new System.Drawing.Point (300, 0);
            this.ucSpreadEditor.Name = "ucSpreadEditor";
            this.ucSpreadEditor.Size = new System.Drawing.Size (500, 569);
            this.ucSpreadEditor.TabIndex = 0;
            this.ucSpreadEditor.SaveImageChanges += new Zendavio.Phobo.PublicationEditorControls.SaveImageChangesEvent (this.ucSpreadEditor_SaveImageChanges);
            this.ucSpreadEditor.PlaceImage += new Zendavio.Phobo.PublicationEditorControls.PlaceImageEvent (this.ucSpreadEditor_PlaceImage);
            this.ucSpreadEditor.ChangeImagePlacement += new Zendavio.Phobo.PublicationEditorControls.ChangeImagePlacementEvent (this.ucSpreadEditor_ChangeImagePlacement);
            this.ucSpreadEditor.UnplaceImage += new Zendavio.Phobo.PublicationEditorControls.UnplaceImageEvent (this.ucSpreadEditor_UnplaceImage);
            this.ucSpreadEditor.InvalidateSpreadCard += new Zendavio.Phobo.PublicationEditorControls.InvalidateSpreadCardEvent (this.ucSpreadEditor_InvalidateSpreadCard);
            this.ucSpreadEditor.CanChangeTemplate += new Zendavio.Phobo.PublicationEditorControls.CanChangeTemplateEvent (this.ucSpreadEditor_CanChangeTemplate);
            this.ucSpreadEditor.ChangeTemplate += new Zendavio.Phobo.PublicationEditorControls.ChangeTemplateEvent (this.ucSpreadEditor_ChangeTemplate);
            // 
            // ucoAlbumPictureList
            // 
            this.ucoAlbumPictureList.BackColor = System.Drawing.SystemColors.Window;
            this.ucoAlbumPictureList.Dock = System.Windows.Forms.DockStyle.Left;
            this.ucoAlbumPictureList.Location = new System.Drawing.Point (0, 0);
            this.ucoAlbumPictureList.Name = "ucoAlbumPictureList";
            this.ucoAlbumPictureList.Publication = null;
            this.ucoAlbumPictureList.Size = new System.Drawing.Size (300, 569);
            this.ucoAlbumPictureList.TabIndex = 1;
            // 
            // tlbBottom
            // 
            this.tlbBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlbBottom.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tlbBottom.ImageScalingSize = new System.Drawing.Size (28, 28);
            this.tlbBottom.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
            this.lblProgress,
            this.prbProgress,
            this.btnProgress,
            this.sepDown2,
            this.lblThumbProgress,
            this.sepDown3});
            this.tlbBottom.Location = new System.Drawing.Point (0, 569);
            this.tlbBottom.Name = "tlbBottom";
            this.tlbBottom.ShowItemToolTips = false;
            this.tlbBottom.Size = new System.Drawing.Size (800, 31);
            this.tlbBottom.TabIndex = 2;
            // 
            // lblProgress
            // 
            this.lblProgress.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblProgress.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.lblProgress.Margin = new System.Windows.Forms.Padding (5, 1, 5, 2);
            this.lblProgress.Name = "lblProgress";
            // 
            // prbProgress
            // 
            this.prbProgress.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.prbProgress.BackColor = System.Drawing.Color.Transparent;
            this.prbProgress.Name = "prbProgress";
            // 
            // btnProgress
            // 
            this.btnProgress.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnProgress.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnProgress.Image = Zendavio.Phobo.Properties.Resources.progressbar_mini_arrow;
            this.btnProgress.Margin = new System.Windows.Forms.Padding (0, 6, 0, 6);
            this.btnProgress.Name = "btnProgress";
            this.btnProgress.Padding = new System.Windows.Forms.Padding (0, 4, 0, 4);
            this.btnProgress.PreferredWidth = 15;
            this.btnProgress.Click += new System.EventHandler (this.btnProgress_Click);
            // 
            // sepDown2
            // 
            this.sepDown2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.sepDown2.Margin = new System.Windows.Forms.Padding (0, 0, 2, 0);
            this.sepDown2.Name = "sepDown2";
            // 
            // lblThumbProgress
            // 
            this.lblThumbProgress.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblThumbProgress.Image = Zendavio.Phobo.Properties.Resources.worker;
            this.lblThumbProgress.Name = "lblThumbProgress";
            // 
            // sepDown3
            // 
            this.sepDown3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.sepDown3.Margin = new System.Windows.Forms.Padding (0, 0, 5, 0);
            this.sepDown3.Name = "sepDown3";
            // 
            // ucPublicationEditor
            // 
            this.Controls.Add (this.ucSpreadEditor);
            this.Controls.Add (this.ucoAlbumPictureList);
            this.Controls.Add (this.tlbBottom);
            this.Name = "ucPublicationEditor";
            this.Size = new System.Drawing.Size (800, 600);
            this.Load += new System.EventHandler (this.ucPublicationEditor_Load);
            this.tlbBottom.ResumeLayout (false);
            this.tlbBottom.PerformLayout ();
            this.ResumeLayout (false);
            this.PerformLayout ();
        }

        #endregion

        private Zendavio.Phobo.PublicationEditorControls.ucSpreadEditor ucSpreadEditor;
        private Zendavio.Phobo.ucAlbumPictureList ucoAlbumPictureList;
        private System.Windows.Forms.ToolStrip tlbBottom;
        private System.Windows.Forms.ToolStripLabel lblProgress;
        private Zendavio.Phobo.ToolStripControls.RToolStripRProgressBar prbProgress;
        private global::RToolStripButton btnProgress;
        private global::RToolStripSeparator sepDown2;
        private System.Windows.Forms.ToolStripLabel lblThumbProgress;
        private global::RToolStripSeparator sepDown3;
    }
}
