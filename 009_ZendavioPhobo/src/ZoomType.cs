namespace Zendavio.Phobo
{
	/// <summary>
	/// The values are not consecutive: 1 and 32.
	/// </summary>
	public enum ZoomType
	{
		FixedZoom   = 1,
		FitToPage   = 32,
		// The later version's name of the fit-to-page zoom.
		Fit         = FitToPage
	}
}
