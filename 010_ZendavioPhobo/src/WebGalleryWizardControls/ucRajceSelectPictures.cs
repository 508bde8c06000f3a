using System.Windows.Forms;

using Zendavio.Controls;
using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo.WebGalleryWizardControls
{
	/// <summary>
	/// Last page of the web-gallery wizard: lists the album's pictures (one item per RajceThumb);
	/// the selected items are the thumbs marked Selected, which the caller downloads after OK.
	/// </summary>
	public partial class ucRajceSelectPictures : ucWizardPage
	{
		private RajceInfo fRajceInfo;

		public ucRajceSelectPictures()
		{
			InitializeComponent();
		}

		public ucRajceSelectPictures(RajceInfo aRajceInfo, frmCommonWizard aWizardForm)
		{
			InitializeComponent();
			fRajceInfo = aRajceInfo;
			WizardForm = aWizardForm;
			lblPageName.Text = Resources.ucRajceSelectPictures_PageName;
			lblPageDescription.Text = Resources.ucRajceSelectPictures_PageDescription;
		}

		public override void SetPageData()
		{
			base.SetPageData();
			lvPictures.BeginUpdate();
			foreach (RajceThumb lThumb in fRajceInfo.Thumbs)
			{
				RListViewItem lItem = new RListViewItem(lThumb);
				lItem.Text = lThumb.Medium.Name;
				lvPictures.Items.Add(lItem);
				lItem.Selected = lThumb.Selected;
			}
			lvPictures.EndUpdate();
		}

		public override void GetPageData()
		{
			base.GetPageData();
			foreach (RListViewItem lItem in lvPictures.Items)
			{
				((RajceThumb)lItem.Data).Selected = lItem.Selected;
			}
		}
	}
}
