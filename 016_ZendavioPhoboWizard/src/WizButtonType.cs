namespace Zendavio.Phobo.Wizard
{
	using System;
	
	/// <summary>
	/// Each member is a separate bit, so buttons combine, e.g. Back | Next = 3.
	/// </summary>
	[System.Flags]
	public enum WizButtonType : int
	{
		/// <summary>
		/// No member is zero, so a value of 0 means no buttons shown.
		/// </summary>
		Back    = 0x0001,
		Next    = 0x0002,
		Finish	= 0x0004,
		/// <summary>
		/// The name newer callers use for Back.
		/// </summary>
		Prev    = Back,
		/// <summary>
		/// The page buttons placed right of Next.
		/// </summary>
		Right   = 0x0008
	}
}
