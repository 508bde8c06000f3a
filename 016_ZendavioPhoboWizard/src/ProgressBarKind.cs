namespace Zendavio.Phobo.Wizard
{
	/// <summary>
	/// Progress shown while the sheet waits: one bar, a running marquee, or two bars (total and
	/// current item).
	/// </summary>
	public enum ProgressBarKind
	{
		Simple, Marquee, Detailed
	}
}
