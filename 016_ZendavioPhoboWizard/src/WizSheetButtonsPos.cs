namespace Zendavio.Phobo.Wizard
{
	/// <summary>
	/// Where WizSheetButtons.AddPageButton places a page button: after Back or Next, before
	/// Finish, at the left edge (BtnNone), right of the navigation buttons (Right), in the middle
	/// of the bar (Center) or next to the logo (Top).
	/// </summary>
	public enum WizSheetButtonsPos
	{
		BtnNone, BtnBack, BtnNext, BtnFinish, Center, Right, Top
	}
}
