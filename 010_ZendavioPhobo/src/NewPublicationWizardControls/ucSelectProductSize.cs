using System;
using System.Windows.Forms;

using Zendavio.Common.BusLa;
using Zendavio.Controls;
using Zendavio.Phobo.BusLa;
using Zendavio.Phobo.Properties;
using Zendavio.SQL.Calroren;

namespace Zendavio.Phobo.NewPublicationWizardControls
{
	/// <summary>
	/// Wizard page for choosing the size of the book: the enabled products of the chosen cover
	/// type, one tile each (RendererProductTile). The choice sets the publication's product.
	/// <para>For a new publication (NewPublicationInfo without OrigPageCount) the cover type is
	/// NewPublicationInfo.CoverType and nothing more is checked here; the variant is set when the
	/// publication is created. For an existing book (a Publication: format change; a
	/// NewPublicationInfo with OrigPageCount: product change) the book keeps its page count and
	/// design: the product must have a variant with that page count and the design
	/// (DownloadDesignUtils.CheckSize, which downloads missing designs), and the publication's
	/// variant becomes the new product's variant of that page count.</para>
	/// </summary>
	public partial class ucSelectProductSize : ucWizardPage
	{
		private NewPublicationInfo fNewPublicationInfo;
		private Publication fPublication;
		private int? fPageCount;

		public ucSelectProductSize()
		{
			InitializeComponent();

			// After InitializeComponent, which leaves the renderer unset.
			livProducts.ListViewItemRenderer = new RendererProductTile();
		}

		public ucSelectProductSize(NewPublicationInfo aNewPublicationInfo, frmCommonWizard aWizardForm)
			: this()
		{
			fNewPublicationInfo = aNewPublicationInfo;
			WizardForm = aWizardForm;
		}

		public ucSelectProductSize(Publication aPublication, frmCommonWizard aWizardForm)
			: this()
		{
			fPublication = aPublication;
			WizardForm = aWizardForm;
		}

		private Publication Publication
		{
			get
			{
				return fNewPublicationInfo != null ? fNewPublicationInfo.Publication : fPublication;
			}
		}

		/// <summary>
		/// The page count of the publication's product variant.
		/// </summary>
		public static int GetPageCount(Publication aPublication)
		{
			BusLa.DataProductVariants lVariants = new BusLa.DataProductVariants();
			lVariants.ReRead(aPublication.ProID.Value);
			return lVariants[lVariants.GetIndexByID(aPublication.PvaID.Value)].PvaPageCount;
		}

		public override void SetPageData()
		{
			base.SetPageData();

			enCoverType lCoverType;
			if (fNewPublicationInfo != null)
			{
				lCoverType = fNewPublicationInfo.CoverType;
				fPageCount = fNewPublicationInfo.OrigPageCount;
			}
			else
			{
				lCoverType = fPublication.Product.CoverType;
				fPageCount = GetPageCount(fPublication);
			}

			livProducts.BeginUpdate();
			try
			{
				livProducts.Items.Clear();
				BindableListCollectionView lProducts = ProductList.EnabledProducts;
				for (int i = 0; i < lProducts.Count; i++)
				{
					Product lProduct = (Product)lProducts.GetItemAt(i);
					if (lProduct.CoverType != lCoverType)
					{
						continue;
					}
					RListViewItem lItem = new RListViewItem(lProduct);
					livProducts.Items.Add(lItem);
					// The publication's product is selected when it has this cover type.
					if (lProduct.ID == Publication.ProID)
					{
						lItem.Selected = true;
						lItem.Focused = true;
					}
				}
			}
			finally
			{
				livProducts.EndUpdate();
			}
			if (livProducts.SelectedIndices.Count > 0)
			{
				livProducts.EnsureVisible(livProducts.SelectedIndices[0]);
			}
		}

		private Product SelectedProduct
		{
			get
			{
				if (livProducts.SelectedItems.Count == 0)
				{
					return null;
				}
				return (Product)((RListViewItem)livProducts.SelectedItems[0]).Data;
			}
		}

		public override void GetPageData()
		{
			base.GetPageData();
			Product lProduct = SelectedProduct;
			if (lProduct == null)
			{
				return;
			}
			Publication.ProID = lProduct.ID;
			if (fPageCount.HasValue)
			{
				// Also runs when going back, before the page is validated, so a product without
				// such a variant leaves the variant as it is.
				BusLa.DataProductVariants lVariants = new BusLa.DataProductVariants();
				lVariants.ReRead(lProduct.ID);
				int lIndex = lVariants.GetIndexByPageCount(fPageCount.Value);
				if (lIndex != -1)
				{
					Publication.PvaID = lVariants[lIndex].PvaID;
				}
			}
		}

		public override bool ValidatePage()
		{
			Product lProduct = SelectedProduct;
			if (lProduct == null)
			{
				MessageBox.Show(WinFormsUtils.MainForm, Resources.ucSelectProductSize_msgMustSelectSize,
					Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			if (fPageCount.HasValue)
			{
				return DownloadDesignUtils.CheckSize(lProduct, Publication.TheID, fPageCount.Value);
			}
			return true;
		}

		/// <summary>
		/// A double-click moves to the design page of a new publication; for an existing book
		/// this page is the last one, so it finishes the wizard.
		/// </summary>
		private void livProducts_DoubleClick(object sender, EventArgs e)
		{
			if (livProducts.SelectedItems.Count == 1)
			{
				if (fPageCount.HasValue)
				{
					WizardForm.Finish();
				}
				else
				{
					WizardForm.NextPage();
				}
			}
		}
	}
}
