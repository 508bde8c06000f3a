/*
 * A wizard page that shows product themes (designs) as tiles in an owner-drawn list and lets the
 * user pick one, or several when downloading designs. The constructor used sets one of three mode
 * fields: a new publication, an existing publication, or a download request. SetPageData loads
 * themes for that mode, sorts them by name, binds them, sorts tiles into ready and to-download
 * groups, and preselects the current theme IDs. GetPageData writes the choice back, and
 * ValidatePage checks the selection and calls DownloadDesignUtils.CheckDesigns. Mouse handlers
 * track one hovered theme in fHoverThemeID, redraw its tile, and open a designs URL when a tile's
 * link zone is clicked.
 */
using System;
using System.Windows.Forms;
using System.ServiceModel;
using System.Drawing;

using Zendavio.Common;

using Zendavio.Phobo.BusLa;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.Phobo.Properties;

using Zendavio.Controls;
using Zendavio.Common.BusLa;
using System.Collections.Generic;

namespace Zendavio.Phobo.NewPublicationWizardControls
{
	public class ucSelectDesign : ucWizardPage
	{
		private NewPublicationInfo fNewPublicationInfo;
		private DownloadDesignsInfo fDownloadDesignsInfo;
		private Publication fPublication;
		/// <summary>
		/// ID of the theme whose tile is drawn as hovered, or null when none is; MouseMove sets it
		/// and HideHover clears it.
		/// </summary>
		private int? fHoverThemeID = null;

		/// <summary>
		/// Installs the tile renderer and tile size; the other constructors chain here so every
		/// instance gets them. With only this constructor no mode field is set, and SetPageData
		/// returns early.
		/// </summary>
		public ucSelectDesign()
		{
			InitializeComponent();

			livDesigns.ListViewItemRenderer = new RendererDesignTile();
			livDesigns.TileSize = RendererDesignTile.TileSize();
		}
		/// <summary>
		/// Each of these constructors sets exactly one mode field; SetPageData and the other
		/// methods test them in the order new publication, existing publication, download.
		/// </summary>
		public ucSelectDesign(DownloadDesignsInfo aDownloadDesignsInfo, frmCommonWizard aWizardForm)
			: this()
		{
			fDownloadDesignsInfo = aDownloadDesignsInfo;
			WizardForm = aWizardForm;
		}
		public ucSelectDesign(NewPublicationInfo aNewPublicationInfo, frmCommonWizard aWizardForm)
			: this()
		{
			fNewPublicationInfo = aNewPublicationInfo;
			WizardForm = aWizardForm;
		}
		public ucSelectDesign(Publication aPublication, frmCommonWizard aWizardForm)
			: this()
		{
			fPublication = aPublication;
			WizardForm = aWizardForm;
		}
		/// <summary>
		/// Rebuilt on every SetPageData call and bound through bsoThemeList, so the list view
		/// always shows the themes of the current mode.
		/// </summary>
		public BindableListCollectionView sortedThemeList = null;
		List<ProductTheme> Themes;

		/// <summary>
		/// The first column gets the tile renderer when the binding context changes; the designer
		/// adds colID, so there is normally one column.
		/// </summary>
		private void livDesigns_BindingContextChanged(object sender, EventArgs e)
		{
			if (livDesigns.Columns.Count > 0)
			{
				((RListViewColumnHeader)livDesigns.Columns[0]).Renderer = new RendererDesignTile();
			}
		}
		public override void SetPageData()
		{
			base.SetPageData();

			// Reset so that the early return below leaves no list from an earlier call.
			sortedThemeList = null;
			if (fNewPublicationInfo != null || fPublication != null)
			{
				Publication vPublication;
				if (fNewPublicationInfo != null)
				{
					vPublication = fNewPublicationInfo.Publication;
				}
				else
				{
					vPublication = fPublication;
				}
				livDesigns.MultiSelect = false;
				// Without a product ID there are no themes to offer, so an empty list is bound and
				// no tile appears.
				if (vPublication.ProID != null)
				{
					Themes = ProductTheme.ReadThemes(vPublication.ProID.Value);
					sortedThemeList = new BindableListCollectionView(((System.Collections.IList)(Themes)));

					// These items are the ones bound before this call, because the new list is
					// bound only further down; the selection is cleared and rebuilt after binding.
					if (livDesigns.Items.Count > 0)
					{
						int vIndex = ProductTheme.GetIndex(vPublication.TheID, Themes);
						livDesigns.SelectedIndices.Clear();
						if (vIndex >= 0 && vIndex < livDesigns.Items.Count)
						{
							livDesigns.SelectedIndices.Add(vIndex);
							livDesigns.EnsureVisible(vIndex);
							livDesigns.FocusItem(vIndex);
						}
					}
				}
				else
				{
					sortedThemeList = new BindableListCollectionView(((System.Collections.IList)(new List<ProductTheme>())));
				}
			}
			else if (fDownloadDesignsInfo != null)
			{
				// Download mode lets several designs be selected at once and swaps in the
				// product-theme page title and description.
				livDesigns.MultiSelect = true;

				lblPageName.Text = Resources.ucSelectProductTheme_PageName;
				lblPageDescription.Text = Resources.ucSelectProductTheme_PageDescription;

				// Merges the themes of all enabled products into one list holding one entry per
				// theme ID. When an ID repeats and the repeat is not both actual and installed,
				// CopyRelease is called on the kept entry with the repeat. Example: theme 7
				// appears first for product A and again for product B, where it is not installed;
				// A's entry stays in the list and receives CopyRelease from B's copy.
				List<ProductTheme> vThemes = new List<ProductTheme>();
				BindableListCollectionView vProducts = ProductList.EnabledProducts;
				for (int vProductIndex = 0; vProductIndex < vProducts.Count; vProductIndex++)
				{
					Product vProduct = (Product)vProducts.GetItemAt(vProductIndex);
					List<ProductTheme> vProductThemes = ProductTheme.ReadThemes(vProduct.ID);

					for (int vThemeIndex = 0; vThemeIndex < vProductThemes.Count; vThemeIndex++)
					{
						// GetIndex returns -1 when the ID is not yet in vThemes.
						int vIndex = ProductTheme.GetIndex(vProductThemes[vThemeIndex].ID, vThemes);
						if (vIndex == -1)
						{
							vThemes.Add(vProductThemes[vThemeIndex]);
						}
						else if (!vProductThemes[vThemeIndex].DesignsActual || !vProductThemes[vThemeIndex].DesignsInstalled)
						{
							vThemes[vIndex].CopyRelease(vProductThemes[vThemeIndex]);
						}
					}
				}
				sortedThemeList = new BindableListCollectionView(((System.Collections.IList)(vThemes)));
			}
			else
			{
				// No mode field is set, so nothing is loaded or bound.
				return;
			}
			sortedThemeList.SortDescriptions.Add(new System.ComponentModel.SortDescription("Name", System.ComponentModel.ListSortDirection.Ascending));
			bsoThemeList.DataSource = sortedThemeList;

			//groups for grouping publications by installed designs
			livDesigns.Groups.Clear();
			// Group order depends on the mode: the to-download group comes first when downloading,
			// otherwise the ready group. These indexes record which group is which.
			int vDownloadGroupIndex, vReadyGroupIndex;
			if (fDownloadDesignsInfo == null)
			{
				livDesigns.Groups.Add("grpReady", Properties.Resources.ucSelectDesign_DownloadedDesigns);
				vReadyGroupIndex = 0;

				livDesigns.Groups.Add("grpDownload", Properties.Resources.ucSelectDesign_DesignsToDownload);
				vDownloadGroupIndex = 1;
			}
			else
			{
				livDesigns.Groups.Add("grpDownload", Properties.Resources.ucSelectDesign_DesignsToDownload);
				vDownloadGroupIndex = 0;

				livDesigns.Groups.Add("grpReady", Properties.Resources.ucSelectDesign_DownloadedDesigns);
				vReadyGroupIndex = 1;
			}

			int vReadyDesignsCount = 0;
			int vDownloadDesignsCount = 0;
			foreach (RListViewItem vItem in livDesigns.Items)
			{
				ProductTheme vTheme = (ProductTheme)vItem.Data;
				// A theme counts as ready only when its designs are both installed and actual;
				// anything else goes to the to-download group.
				if (!vTheme.DesignsInstalled || !vTheme.DesignsActual)
				{
					vItem.Group = livDesigns.Groups[vDownloadGroupIndex];
					vDownloadDesignsCount++;
				}
				else
				{
					vItem.Group = livDesigns.Groups[vReadyGroupIndex];
					vReadyDesignsCount++;
				}
			}

			// IDs to preselect: the publication's current theme, or every theme already held in
			// the download request.
			System.Collections.ObjectModel.Collection<int> vThemeIDArray = new System.Collections.ObjectModel.Collection<int>();
			if (fNewPublicationInfo != null && fNewPublicationInfo.Publication.TheID != null)
			{
				vThemeIDArray.Add(fNewPublicationInfo.Publication.TheID.Value);

			}
			else if (fPublication != null)
			{
				vThemeIDArray.Add(fPublication.TheID.Value);
			}
			else if (fDownloadDesignsInfo != null)
			{
				for (int i = 0; i < fDownloadDesignsInfo.Themes.Count;  i++)
				{
					vThemeIDArray.Add(fDownloadDesignsInfo.Themes[i].ID);
				}
			}
			// Selection and focus are cleared so the loop below can give focus to the first match
			// it finds.
			livDesigns.SelectedIndices.Clear();
			livDesigns.FocusedItem = null;

			// For each ID the first tile with that ID is selected; focus and scrolling go only to
			// the tile of the first ID that matched. Example: IDs [5, 9] with 5 at index 3 and 9
			// at index 0 select both tiles and focus index 3.
			for (int vThemeID = 0; vThemeID < vThemeIDArray.Count; vThemeID++)
			{
				int vID = vThemeIDArray[vThemeID];
				for (int vItemIndex = 0; vItemIndex < livDesigns.Items.Count; vItemIndex++)
				{
					RListViewItem vItem = (RListViewItem)livDesigns.Items[vItemIndex];
					if (((ProductTheme)vItem.Data).ID == vID)
					{
						livDesigns.SelectedIndices.Add(vItemIndex);
						if (livDesigns.FocusedItem == null)
						{
							livDesigns.FocusedItem = vItem;
							livDesigns.EnsureVisible(vItemIndex);
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Single-choice modes store the current bound theme's ID; download mode replaces the
		/// request's theme list with all selected tiles. Nothing is written when there is no
		/// current item.
		/// </summary>
		public override void GetPageData()
		{
			base.GetPageData();

			ProductTheme vTheme = (ProductTheme)bsoThemeList.Current;
			if (vTheme != null)
			{
				if (fNewPublicationInfo != null)
				{
					fNewPublicationInfo.Publication.TheID = vTheme.ID;
				}
				else if (fPublication != null)
				{
					fPublication.TheID = vTheme.ID;
				}
				else if (fDownloadDesignsInfo != null)
				{
					FillSelectedThemes(fDownloadDesignsInfo.Themes);
				}
			}
		}

		#region ---  Page Validation  ---

		public override bool ValidatePage()
		{
			// Both a current bound item and at least one selected tile are needed; otherwise the
			// user is told to pick a design and the page stays.
			if (bsoThemeList.Current == null || livDesigns.SelectedIndices.Count == 0)
			{
				MessageBox.Show(
					Program.MainForm,
					Resources.ucSelectProductTheme_msgMustSelectDesign,
					Zendavio.Controls.Properties.Resources.rsMessageBoxInformation,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
				return false;
			}
			ProductTheme vTheme = (ProductTheme)bsoThemeList.Current;
			if (fNewPublicationInfo != null)
			{
				return DownloadDesignUtils.CheckDesigns(fNewPublicationInfo.Publication.Product, vTheme.ID);
			}
			else if (fPublication != null)
			{
				return DownloadDesignUtils.CheckDesigns(fPublication.Product, vTheme.ID);
			}
			else if (fDownloadDesignsInfo != null)
			{
				// A scratch collection is used so validation does not change the download request;
				// GetPageData fills the real one.
				System.Collections.ObjectModel.Collection<ProductTheme> vThemes = new System.Collections.ObjectModel.Collection<ProductTheme>();
				FillSelectedThemes(vThemes);
				return DownloadDesignUtils.CheckDesigns(vThemes);
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Clears the target first, then adds the themes in the order of SelectedIndices.
		/// </summary>
		private void FillSelectedThemes(System.Collections.ObjectModel.Collection<ProductTheme> aThemes)
		{
			aThemes.Clear();
			for (int vSelIndex = 0; vSelIndex < livDesigns.SelectedIndices.Count; vSelIndex++)
			{
				RListViewItem vItem = (RListViewItem)livDesigns.Items[livDesigns.SelectedIndices[vSelIndex]];
				aThemes.Add((ProductTheme)vItem.Data);
			}
		}

		#endregion

		private void livDesigns_DoubleClick(object sender, EventArgs e)
		{
			// Acts only when exactly one tile is selected: a new publication moves to the next
			// page, the other modes finish the wizard.
			if (livDesigns.SelectedIndices.Count == 1)
			{
				if (fNewPublicationInfo != null)
				{
					WizardForm.NextPage();
				}
				else
				{
					WizardForm.Finish();
				}
			}
		}
		#region Hover

		private void livDesigns_MouseMove(object sender, MouseEventArgs e)
		{
			ProductTheme vHoverTheme = null;
			RListViewItem vHoverItem = (RListViewItem)livDesigns.GetItemAt(e.Location.X, e.Location.Y);
			if ((vHoverItem != null) && (vHoverItem.Data != null))
			{
				vHoverTheme = (ProductTheme)vHoverItem.Data;
			}

			if (vHoverTheme != null)
			{
				bool vChanged = false;

				// Moving onto a different theme clears the previous hover first, so at most one
				// theme carries the Hover flag.
				if (fHoverThemeID == null || fHoverThemeID != vHoverTheme.ID)
				{
					HideHover();
					fHoverThemeID = vHoverTheme.ID;
					vHoverTheme.Hover = true;
					vChanged = true;
				}

				bool vHoverLink;
				// The link-zone test measures with a font one unit smaller than the list font; the
				// font is disposed right after the test.
				using (Font vFont = new Font(livDesigns.Font.FontFamily, livDesigns.Font.Size - 1, FontStyle.Regular))
				{
					vHoverLink = RendererDesignTile.PointInLinkZone(livDesigns.GetItemRect(vHoverItem.Index), e.Location, vFont);
				}
				// The cursor and the flag change only when the link state flips, which avoids
				// redrawing on every mouse move.
				if (vHoverLink != vHoverTheme.HoverLink)
				{
					vHoverTheme.HoverLink = vHoverLink;
					vChanged = true;
					if (vHoverTheme.HoverLink)
					{
						livDesigns.Cursor = Cursors.Hand;
					}
					else
					{
						livDesigns.Cursor = Cursors.Default;
					}
				}

				if (vChanged)
				{
					// Redraws every tile bound to the hovered theme's ID.
					for (int i = 0; i < livDesigns.Items.Count; i++)
					{
						ProductTheme vTheme = (ProductTheme)((RListViewItem)livDesigns.Items[i]).Data;
						if (vTheme.ID == vHoverTheme.ID)
						{
							livDesigns.RedrawItems(i, i, true);
						}
					}
				}
			}
			else
			{
				// Over empty space the hover is cleared only if one exists, skipping a pass over
				// all items otherwise.
				if (fHoverThemeID != null)
				{
					HideHover();
				}
			}
		}

		/// <summary>
		/// Resets both hover flags on each theme still marked as hovered, redraws its tile and
		/// restores the default cursor.
		/// </summary>
		private void HideHover()
		{
			fHoverThemeID = null;
			for (int i = 0; i < livDesigns.Items.Count; i++)
			{
				ProductTheme vTheme = (ProductTheme)((RListViewItem)livDesigns.Items[i]).Data;
				if (vTheme.Hover)
				{
					vTheme.Hover = false;
					vTheme.HoverLink = false;
					livDesigns.RedrawItems(i, i, true);
					livDesigns.Cursor = Cursors.Default;
				}
			}
		}

		private void livDesigns_MouseLeave(object sender, EventArgs e)
		{
			HideHover();
		}

		private void livDesigns_MouseDown(object sender, MouseEventArgs e)
		{
			RListViewItem vItem = (RListViewItem)livDesigns.GetItemAt(e.Location.X, e.Location.Y);

			if ((vItem != null) && (vItem.Data != null))
			{
				ProductTheme vTheme = (ProductTheme)vItem.Data;

				// HoverLink was set by the last MouseMove, so a click opens the page only when the
				// pointer was over the link zone.
				if ((vTheme != null) && vTheme.HoverLink)
				{
					// The theme name is trimmed, spaces become hyphens and diacritics are removed
					// before it is put into the URL; " Blue Sky " gives "Blue-Sky".
					string vName = StringUtils.RemoveDiacritics(vTheme.Name.Trim().Replace(" ", "-"));
					string vHoverLink = string.Format(ApplicationConfig.Central_DesignsUrl, vName);

					WinFormsUtils.OpenUrl(vHoverLink);
				}
			}
		}

		#endregion Hover

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		private RListView livDesigns;
		private BindingSource bsoThemeList;
		private RListViewColumnHeader colID;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Binds livDesigns to bsoThemeList in owner-drawn tile view with one column on the ID
		/// property and wires the mouse, double-click and binding handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucSelectDesign));
			this.livDesigns = new Zendavio.Controls.RListView();
			this.colID = new Zendavio.Controls.RListViewColumnHeader();
			this.bsoThemeList = new System.Windows.Forms.BindingSource(this.components);
			this.pnlInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picHint)).BeginInit();
			this.pnlBanner.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bsoThemeList)).BeginInit();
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
			// pnlBanner
			// 
			resources.ApplyResources(this.pnlBanner, "pnlBanner");
			// 
			// livDesigns
			// 
			resources.ApplyResources(this.livDesigns, "livDesigns");
			this.livDesigns.AutoGenerateColumns = false;
			this.livDesigns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.colID});
			this.livDesigns.DataSource = this.bsoThemeList;
			this.livDesigns.DoubleBuffer = true;
			this.livDesigns.ListViewItemRenderer = null;
			this.livDesigns.MultiSelect = false;
			this.livDesigns.Name = "livDesigns";
			this.livDesigns.OwnerDraw = true;
			this.livDesigns.TileSize = new System.Drawing.Size(100, 100);
			this.livDesigns.UseCompatibleStateImageBehavior = false;
			this.livDesigns.View = System.Windows.Forms.View.Tile;
			this.livDesigns.BindingContextChanged += new System.EventHandler(this.livDesigns_BindingContextChanged);
			this.livDesigns.DoubleClick += new System.EventHandler(this.livDesigns_DoubleClick);
			this.livDesigns.MouseDown += new System.Windows.Forms.MouseEventHandler(this.livDesigns_MouseDown);
			this.livDesigns.MouseLeave += new System.EventHandler(this.livDesigns_MouseLeave);
			this.livDesigns.MouseMove += new System.Windows.Forms.MouseEventHandler(this.livDesigns_MouseMove);
			// 
			// colID
			// 
			this.colID.PropertyName = "ID";
			resources.ApplyResources(this.colID, "colID");
			// 
			// ucSelectDesign
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.livDesigns);
			this.Name = "ucSelectDesign";
			this.Controls.SetChildIndex(this.pnlBanner, 0);
			this.Controls.SetChildIndex(this.pnlInfo, 0);
			this.Controls.SetChildIndex(this.livDesigns, 0);
			this.pnlInfo.ResumeLayout(false);
			this.pnlInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picHint)).EndInit();
			this.pnlBanner.ResumeLayout(false);
			this.pnlBanner.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.bsoThemeList)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
