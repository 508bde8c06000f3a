/*
 * The page shares one RajceInfo with the other wizard pages. SetPageData fills the list from
 * Albums and preselects the stored AlbumID, and GetPageData writes the choice back. ValidatePage
 * uses Ticket to fetch the chosen album's media in a progress-dialog worker. Next is enabled only
 * while an album is selected.
 */
using System;

using Zendavio.Phobo.Properties;
using Zendavio.Phobo.Rajce;
using Zendavio.Phobo.Rajce.Net;

namespace Zendavio.Phobo.WebGalleryWizardControls
{
	/// <summary>
	/// Second page of the web-gallery wizard: lists the albums the sign-in read and reads the
	/// chosen album's pictures for the next page.
	/// </summary>
	public partial class ucRajceSelectAlbum : ucWizardPage
	{
		private RajceInfo fRajceInfo;

		public ucRajceSelectAlbum()
		{
			InitializeComponent();
		}

		public ucRajceSelectAlbum(RajceInfo aRajceInfo, frmCommonWizard aWizardForm)
		{
			InitializeComponent();
			fRajceInfo = aRajceInfo;
			WizardForm = aWizardForm;
			lblPageName.Text = Resources.ucRajceSelectAlbum_PageName;
			lblPageDescription.Text = String.Format(Resources.ucRajceSelectAlbum_PageDescription, aRajceInfo.LoginFullname);
		}

		public override void SetPageData()
		{
			base.SetPageData();
			foreach (ApiAlbum lAlbum in fRajceInfo.Albums)
			{
				lstAlbums.Items.Add(lAlbum);
				// AlbumID is nullable, and GetPageData stores null when nothing is chosen; null
				// equals no album, so nothing is then preselected.
				if (lAlbum.AlbumID == fRajceInfo.AlbumID)
					lstAlbums.SelectedItem = lAlbum;
			}
		}

		public override void GetPageData()
		{
			base.GetPageData();
			ApiAlbum lAlbum = (ApiAlbum)lstAlbums.SelectedItem;
			fRajceInfo.AlbumID = lAlbum == null ? (ulong?)null : lAlbum.AlbumID;
		}

		/// <summary>
		/// Reads the chosen album's pictures into Thumbs, one entry per picture, none selected.
		/// </summary>
		public override bool ValidatePage()
		{
			ApiAlbum lAlbum = (ApiAlbum)lstAlbums.SelectedItem;
			RajceDelegateWorker lWorker = new RajceDelegateWorker(
				delegate(RajceDelegateWorker aWorker, RajceAPIPortTypeClient aServer)
				{
					ApiMedium[] lMedia = aServer.GetMedia(fRajceInfo.Ticket, lAlbum.AlbumID);
					// Entries follow the media order and get only Medium, so Thumb and
					// TempFilename start null; three media give three bare entries.
					RajceThumb[] lThumbs = new RajceThumb[lMedia.Length];
					for (int i = 0; i < lMedia.Length; i++)
					{
						lThumbs[i] = new RajceThumb();
						lThumbs[i].Medium = lMedia[i];
					}
					// Thumbs is replaced only after every entry exists, so a GetMedia call that
					// throws leaves the earlier Thumbs in place.
					fRajceInfo.Thumbs = lThumbs;
					return true;
				});
			return frmProgress.ShowProgress(Resources.ucRajceSelectAlbum_ReadingPictures, lWorker);
		}

		public override void UpdateButtons()
		{
			base.UpdateButtons();
			// SelectedIndex is -1 with nothing selected, which disables Next.
			WizardForm.btnNext.Enabled = lstAlbums.SelectedIndex >= 0;
		}

		private void lstAlbums_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}
	}
}
