namespace Zendavio.Phobo.NewPublicationWizardControls
{
	partial class ucSelectProductSize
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
			this.livProducts = new Zendavio.Controls.RListView();
			this.pnlBanner.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblPageName
			// 
			this.lblPageName.Text = global::Zendavio.Phobo.Properties.Resources.ucSelectProductSize_PageName;
			// 
			// lblPageDescription
			// 
			this.lblPageDescription.Text = global::Zendavio.Phobo.Properties.Resources.ucSelectProductSize_PageDescription;
			// 
			// livProducts
			// 
			this.livProducts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.livProducts.DoubleBuffer = true;
			this.livProducts.HideSelection = false;
			this.livProducts.ListViewItemRenderer = null;
			this.livProducts.Location = new System.Drawing.Point(0, 48);
			this.livProducts.MultiSelect = false;
			this.livProducts.Name = "livProducts";
			this.livProducts.OwnerDraw = true;
			this.livProducts.Size = new System.Drawing.Size(480, 248);
			this.livProducts.TabIndex = 0;
			this.livProducts.TileSize = new System.Drawing.Size(220, 64);
			this.livProducts.UseCompatibleStateImageBehavior = false;
			this.livProducts.View = System.Windows.Forms.View.Tile;
			this.livProducts.DoubleClick += new System.EventHandler(this.livProducts_DoubleClick);
			// 
			// ucSelectProductSize
			// 
			this.Controls.Add(this.livProducts);
			this.Name = "ucSelectProductSize";
			this.Controls.SetChildIndex(this.pnlBanner, 0);
			this.Controls.SetChildIndex(this.pnlInfo, 0);
			this.Controls.SetChildIndex(this.livProducts, 0);
			this.pnlBanner.ResumeLayout(false);
			this.pnlBanner.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private Zendavio.Controls.RListView livProducts;
	}
}
