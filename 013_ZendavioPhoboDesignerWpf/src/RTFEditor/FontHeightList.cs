using System;
using System.Collections.Generic;

namespace Zendavio.Phobo.DesignerWpf.RTFEditor
{
	/// <summary>
	/// The font sizes [pt] the size box of the text editor offers, in the text form it shows them.
	/// </summary>
	public static class FontHeightList
	{
		public static readonly List<String> CFontHeightList = new List<String> {
			"6", "7", "8", "9", "10", "11", "12", "14", "16", "18", "20", "22", "24", "26", "28", "32", "36", "40", "48", "56", "64", "72" };
	}
}
