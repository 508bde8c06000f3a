/*
 * Color choices for a page, accepted by IWizSelectionItem.SelectItem; None counts as one choice.
 */
namespace Zendavio.Phobo.Wizard
{
	public enum PageColor
	{
		Starter, LightBlue, Green, Yellow, Orange, Red, Pink, Blue, None, WEB, RegistrationOrange, Color6
	}
}
