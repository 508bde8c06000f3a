using Zendavio.Phobo.Properties;

namespace Zendavio.Phobo
{
	/// <summary>
	/// Wizard that brings pictures from the web gallery, on a RajceInfo: ucRajceLogin signs in,
	/// ucRajceSelectAlbum chooses an album, ucRajceSelectPictures chooses its pictures. On OK the
	/// caller downloads the selected pictures into the publication (RajceDownloadWorker).
	/// </summary>
	public partial class frmWebGallery : frmCommonWizard
	{
		public frmWebGallery()
		{
			InitializeComponent();
			Text = Resources.frmWebGallery_Caption;
		}
	}
}
