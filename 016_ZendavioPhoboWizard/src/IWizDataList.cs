namespace Zendavio.Phobo.Wizard
{
	/// <summary>
	/// Marks a list of WizDataCommonObject items that WizItemList.FillList can show.
	/// </summary>
	public interface IWizDataList
	{
	}
}
