namespace Zendavio.Phobo.NewPublicationWizardControls
{
	partial class ucSelectCoverType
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
			this.livCoverTypes = new Zendavio.Controls.RListView();
			this.pnlBanner.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblPageName
			// 
			this.lblPageName.Text = global::Zendavio.Phobo.Properties.Resources.ucSelectCoverType_PageName;
			// 
			// lblPageDescription
			// 
			this.lblPageDescription.Text = global::Zendavio.Phobo.Properties.Resources.ucSelectCoverType_PageDescription;
			// 
			// livCoverTypes
			// 
			this.livCoverTypes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.livCoverTypes.DoubleBuffer = true;
			this.livCoverTypes.HideSelection = false;
			this.livCoverTypes.ListViewItemRenderer = null;
			this.livCoverTypes.Location = new System.Drawing.Point(0, 48);
			this.livCoverTypes.MultiSelect = false;
			this.livCoverTypes.Name = "livCoverTypes";
			this.livCoverTypes.OwnerDraw = true;
			this.livCoverTypes.Size = new System.Drawing.Size(480, 248);
			this.livCoverTypes.TabIndex = 0;
			this.livCoverTypes.TileSize = new System.Drawing.Size(100, 100);
			this.livCoverTypes.UseCompatibleStateImageBehavior = false;
			this.livCoverTypes.View = System.Windows.Forms.View.Tile;
			this.livCoverTypes.DoubleClick += new System.EventHandler(this.livCoverTypes_DoubleClick);
			// 
			// ucSelectCoverType
			// 
			this.Controls.Add(this.livCoverTypes);
			this.Name = "ucSelectCoverType";
			this.Controls.SetChildIndex(this.pnlBanner, 0);
			this.Controls.SetChildIndex(this.pnlInfo, 0);
			this.Controls.SetChildIndex(this.livCoverTypes, 0);
			this.pnlBanner.ResumeLayout(false);
			this.pnlBanner.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private Zendavio.Controls.RListView livCoverTypes;
	}
}
