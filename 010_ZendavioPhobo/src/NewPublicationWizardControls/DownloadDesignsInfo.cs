/*
 * Carries a public, replaceable collection of product themes that starts out empty.
 */
namespace Zendavio.Phobo.NewPublicationWizardControls
{
	using System.Collections.ObjectModel;

	using Zendavio.Phobo.BusLa;

	public class DownloadDesignsInfo
	{
		public Collection<ProductTheme> Themes;

		public DownloadDesignsInfo()
		{
			// Starts empty rather than null, so callers can add themes straight away.
			this.Themes = new Collection<ProductTheme>();
		}
	}
}
