/*
 * Two template page positions, Left as 0 and Right as 1.
 */
namespace Zendavio.Phobo
{
	public enum ChangeTemplatePagePosition
	{
		Left  = 0,
		Right = 1
	}
}
