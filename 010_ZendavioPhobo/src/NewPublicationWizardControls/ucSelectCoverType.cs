using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Zendavio.Common.BusLa;
using Zendavio.Controls;
using Zendavio.Phobo.BusLa;
using Zendavio.Phobo.Properties;
using Zendavio.SQL.Calroren;

namespace Zendavio.Phobo.NewPublicationWizardControls
{
	/// <summary>
	/// Wizard page for choosing the cover type of the book: one tile (RendererCoverType) for each
	/// cover type the enabled products come in. The choice goes to NewPublicationInfo.CoverType,
	/// from which the size page (ucSelectProductSize) lists the products.
	/// </summary>
	public partial class ucSelectCoverType : ucWizardPage
	{
		private NewPublicationInfo fNewPublicationInfo;

		public ucSelectCoverType()
		{
			InitializeComponent();

			// After InitializeComponent, which leaves the renderer unset.
			livCoverTypes.ListViewItemRenderer = new RendererCoverType();
			livCoverTypes.TileSize = RendererCoverType.TileSize();
		}

		public ucSelectCoverType(NewPublicationInfo aNewPublicationInfo, frmCommonWizard aWizardForm)
			: this()
		{
			fNewPublicationInfo = aNewPublicationInfo;
			WizardForm = aWizardForm;
		}

		public override void SetPageData()
		{
			base.SetPageData();

			// Each cover type once, in the order of the enum values.
			List<enCoverType> lCoverTypes = new List<enCoverType>();
			BindableListCollectionView lProducts = ProductList.EnabledProducts;
			for (int i = 0; i < lProducts.Count; i++)
			{
				Product lProduct = (Product)lProducts.GetItemAt(i);
				if (!lCoverTypes.Contains(lProduct.CoverType))
				{
					lCoverTypes.Add(lProduct.CoverType);
				}
			}
			lCoverTypes.Sort();

			livCoverTypes.BeginUpdate();
			try
			{
				livCoverTypes.Items.Clear();
				foreach (enCoverType lCoverType in lCoverTypes)
				{
					RListViewItem lItem = new RListViewItem(lCoverType);
					livCoverTypes.Items.Add(lItem);
					// The cover type already chosen (for a product change, the book's) is selected.
					if (lCoverType == fNewPublicationInfo.CoverType)
					{
						lItem.Selected = true;
						lItem.Focused = true;
					}
				}
			}
			finally
			{
				livCoverTypes.EndUpdate();
			}
			if (livCoverTypes.SelectedIndices.Count > 0)
			{
				livCoverTypes.EnsureVisible(livCoverTypes.SelectedIndices[0]);
			}
		}

		public override void GetPageData()
		{
			base.GetPageData();
			if (livCoverTypes.SelectedItems.Count > 0)
			{
				fNewPublicationInfo.CoverType = (enCoverType)((RListViewItem)livCoverTypes.SelectedItems[0]).Data;
			}
		}

		public override bool ValidatePage()
		{
			if (livCoverTypes.SelectedItems.Count == 0)
			{
				MessageBox.Show(WinFormsUtils.MainForm, Resources.ucSelectCoverType_msgMustSelectCoverType,
					Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			return true;
		}

		/// <summary>
		/// The size page always follows, so a double-click moves on to it.
		/// </summary>
		private void livCoverTypes_DoubleClick(object sender, EventArgs e)
		{
			if (livCoverTypes.SelectedItems.Count == 1)
			{
				WizardForm.NextPage();
			}
		}
	}
}
