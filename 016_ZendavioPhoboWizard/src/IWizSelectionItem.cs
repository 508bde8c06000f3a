/*
 * Contract for an item that can be selected by a page color or any color, and unselected.
 */
namespace Zendavio.Phobo.Wizard
{
	public interface IWizSelectionItem
	{
		void SelectItem(PageColor aPageColor);
		void SelectItem(System.Drawing.Color aColor);
		void UnselectItem();
	}
}
