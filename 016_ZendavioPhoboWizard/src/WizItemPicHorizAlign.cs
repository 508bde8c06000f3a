/*
 * Alignment choices; None comes first, so it is the enum's default zero value.
 */
namespace Zendavio.Phobo.Wizard
{
	public enum WizItemPicHorizAlign
	{
		None, Left, Right, Center
	}
}
