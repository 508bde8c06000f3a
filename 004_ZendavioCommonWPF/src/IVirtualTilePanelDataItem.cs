/*
 * Declares a contract with one method, ResetPainted, that takes and returns nothing.
 */
namespace Zendavio.Common.WPF
{
	public interface IVirtualTilePanelDataItem
	{
		void ResetPainted();
	}
}
