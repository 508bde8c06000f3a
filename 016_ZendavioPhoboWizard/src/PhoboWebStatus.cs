namespace Zendavio.Phobo.Wizard
{
	public enum PhoboWebStatus
	{
		/// <summary>
		/// Offline is zero, so it is the default status until changed.
		/// </summary>
		Offline,
		Online,
		Upload,
		/// <summary>
		/// The name newer callers use for Upload.
		/// </summary>
		Uploading = Upload
	}
}
