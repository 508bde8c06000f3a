namespace Zendavio.Phobo.WebGalleryWizardControls
{
	partial class ucRajceSelectPictures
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
			this.lvPictures = new Zendavio.Controls.RListView();
			this.SuspendLayout();
			// 
			// lvPictures
			// 
			this.lvPictures.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvPictures.HideSelection = false;
			this.lvPictures.Location = new System.Drawing.Point(24, 60);
			this.lvPictures.Name = "lvPictures";
			this.lvPictures.Size = new System.Drawing.Size(432, 224);
			this.lvPictures.TabIndex = 0;
			this.lvPictures.TileSize = new System.Drawing.Size(120, 120);
			this.lvPictures.UseCompatibleStateImageBehavior = false;
			this.lvPictures.View = System.Windows.Forms.View.Tile;
			// 
			// ucRajceSelectPictures
			// 
			this.Controls.Add(this.lvPictures);
			this.Name = "ucRajceSelectPictures";
			this.ResumeLayout(false);
		}

		#endregion

		private Zendavio.Controls.RListView lvPictures;
	}
}
