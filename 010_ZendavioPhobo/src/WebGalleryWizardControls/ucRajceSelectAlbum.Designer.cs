namespace Zendavio.Phobo.WebGalleryWizardControls
{
	partial class ucRajceSelectAlbum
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
			this.lstAlbums = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// lstAlbums
			// 
			this.lstAlbums.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lstAlbums.DisplayMember = "Name";
			this.lstAlbums.IntegralHeight = false;
			this.lstAlbums.Location = new System.Drawing.Point(24, 60);
			this.lstAlbums.Name = "lstAlbums";
			this.lstAlbums.Size = new System.Drawing.Size(432, 224);
			this.lstAlbums.TabIndex = 0;
			this.lstAlbums.SelectedIndexChanged += new System.EventHandler(this.lstAlbums_SelectedIndexChanged);
			// 
			// ucRajceSelectAlbum
			// 
			this.Controls.Add(this.lstAlbums);
			this.Name = "ucRajceSelectAlbum";
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ListBox lstAlbums;
	}
}
