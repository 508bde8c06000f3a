namespace Zendavio.Phobo.NewPublicationWizardControls
{
	partial class ucSelectPictures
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucSelectPictures));
			this.btnSelectPictures = new System.Windows.Forms.Button();
			this.btnSelectFolder = new System.Windows.Forms.Button();
			this.dlgSelectPictures = new System.Windows.Forms.OpenFileDialog();
			this.dlgSelectFolder = new System.Windows.Forms.FolderBrowserDialog();
			this.bvlSelectPictures = new Zendavio.Controls.RBevel();
			this.lblSelectFolder = new System.Windows.Forms.Label();
			this.lblSelectPictures = new System.Windows.Forms.Label();
			this.lblAddedPictures = new System.Windows.Forms.Label();
			this.imgAddedPictures = new System.Windows.Forms.PictureBox();
			this.pnlSelectPictures = new System.Windows.Forms.Panel();
			this.pnlInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picHint)).BeginInit();
			this.pnlBanner.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imgAddedPictures)).BeginInit();
			this.pnlSelectPictures.SuspendLayout();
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
			this.lblHint.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(117)))), ((int)(((byte)(117)))), ((int)(((byte)(117)))));
			resources.ApplyResources(this.lblHint, "lblHint");
			// 
			// pnlBanner
			// 
			resources.ApplyResources(this.pnlBanner, "pnlBanner");
			// 
			// btnSelectPictures
			// 
			resources.ApplyResources(this.btnSelectPictures, "btnSelectPictures");
			this.btnSelectPictures.Image = global::Zendavio.Phobo.Properties.Resources.button_insertFiles;
			this.btnSelectPictures.Name = "btnSelectPictures";
			this.btnSelectPictures.UseVisualStyleBackColor = true;
			this.btnSelectPictures.Click += new System.EventHandler(this.btnSelectPictures_Click);
			// 
			// btnSelectFolder
			// 
			resources.ApplyResources(this.btnSelectFolder, "btnSelectFolder");
			this.btnSelectFolder.Image = global::Zendavio.Phobo.Properties.Resources.button_insertDir;
			this.btnSelectFolder.Name = "btnSelectFolder";
			this.btnSelectFolder.UseVisualStyleBackColor = true;
			this.btnSelectFolder.Click += new System.EventHandler(this.btnSelectFolder_Click);
			// 
			// dlgSelectPictures
			// 
			this.dlgSelectPictures.DefaultExt = "jpg";
			resources.ApplyResources(this.dlgSelectPictures, "dlgSelectPictures");
			this.dlgSelectPictures.Multiselect = true;
			// 
			// dlgSelectFolder
			// 
			resources.ApplyResources(this.dlgSelectFolder, "dlgSelectFolder");
			this.dlgSelectFolder.ShowNewFolderButton = false;
			// 
			// bvlSelectPictures
			// 
			this.bvlSelectPictures.BevelStyle = Zendavio.Controls.BevelStyle.Lowered;
			this.bvlSelectPictures.BevelType = Zendavio.Controls.BevelType.Left;
			this.bvlSelectPictures.Fade = Zendavio.Controls.FadeType.None;
			this.bvlSelectPictures.HighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(254)))), ((int)(((byte)(254)))));
			resources.ApplyResources(this.bvlSelectPictures, "bvlSelectPictures");
			this.bvlSelectPictures.Name = "bvlSelectPictures";
			this.bvlSelectPictures.ShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
			this.bvlSelectPictures.TabStop = false;
			// 
			// lblSelectFolder
			// 
			resources.ApplyResources(this.lblSelectFolder, "lblSelectFolder");
			this.lblSelectFolder.Name = "lblSelectFolder";
			// 
			// lblSelectPictures
			// 
			resources.ApplyResources(this.lblSelectPictures, "lblSelectPictures");
			this.lblSelectPictures.Name = "lblSelectPictures";
			// 
			// lblAddedPictures
			// 
			resources.ApplyResources(this.lblAddedPictures, "lblAddedPictures");
			this.lblAddedPictures.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(143)))), ((int)(((byte)(244)))));
			this.lblAddedPictures.Name = "lblAddedPictures";
			// 
			// imgAddedPictures
			// 
			this.imgAddedPictures.Image = global::Zendavio.Phobo.Properties.Resources.tipIcon_check;
			resources.ApplyResources(this.imgAddedPictures, "imgAddedPictures");
			this.imgAddedPictures.Name = "imgAddedPictures";
			this.imgAddedPictures.TabStop = false;
			// 
			// pnlSelectPictures
			// 
			this.pnlSelectPictures.Controls.Add(this.btnSelectPictures);
			resources.ApplyResources(this.pnlSelectPictures, "pnlSelectPictures");
			this.pnlSelectPictures.Name = "pnlSelectPictures";
			// 
			// ucSelectPictures
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.pnlSelectPictures);
			this.Controls.Add(this.imgAddedPictures);
			this.Controls.Add(this.lblAddedPictures);
			this.Controls.Add(this.lblSelectPictures);
			this.Controls.Add(this.lblSelectFolder);
			this.Controls.Add(this.bvlSelectPictures);
			this.Controls.Add(this.btnSelectFolder);
			this.Name = "ucSelectPictures";
			this.Load += new System.EventHandler(this.ucSelectPictures_Load);
			this.Controls.SetChildIndex(this.pnlBanner, 0);
			this.Controls.SetChildIndex(this.pnlInfo, 0);
			this.Controls.SetChildIndex(this.btnSelectFolder, 0);
			this.Controls.SetChildIndex(this.bvlSelectPictures, 0);
			this.Controls.SetChildIndex(this.lblSelectFolder, 0);
			this.Controls.SetChildIndex(this.lblSelectPictures, 0);
			this.Controls.SetChildIndex(this.lblAddedPictures, 0);
			this.Controls.SetChildIndex(this.imgAddedPictures, 0);
			this.Controls.SetChildIndex(this.pnlSelectPictures, 0);
			this.pnlInfo.ResumeLayout(false);
			this.pnlInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picHint)).EndInit();
			this.pnlBanner.ResumeLayout(false);
			this.pnlBanner.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.imgAddedPictures)).EndInit();
			this.pnlSelectPictures.ResumeLayout(false);
			this.pnlSelectPictures.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private NewPublicationInfo fNewPublicationInfo;
		private System.Windows.Forms.Button btnSelectPictures;
		private System.Windows.Forms.Button btnSelectFolder;
		private System.Windows.Forms.OpenFileDialog dlgSelectPictures;
		private System.Windows.Forms.FolderBrowserDialog dlgSelectFolder;
		private Zendavio.Controls.RBevel bvlSelectPictures;
		private System.Windows.Forms.Label lblSelectFolder;
		private System.Windows.Forms.Label lblSelectPictures;
		private System.Windows.Forms.Label lblAddedPictures;
		protected System.Windows.Forms.PictureBox imgAddedPictures;
		private System.Windows.Forms.Panel pnlSelectPictures;
	}
}
