/*
 * Alignment choices Top, Bottom and Center; None comes first, so it is the default zero value.
 */
namespace Zendavio.Phobo.Wizard
{
	public enum WizItemPicVertAlign
	{
		None, Top, Bottom, Center
	}
}
