namespace Zendavio.SQL.Module
{
	using System;
	using Zendavio.Common;	
	using VATUtils = Zendavio.Common.VATUtils;

	/// <summary>
	/// Works out the VAT contained in a gross amount. This is the reverse direction: the amount
	/// already includes VAT.
	/// </summary>
	public sealed class VATModule
	{		
		/// <summary>
		/// spVATGetReverseVAT modul
		/// 
		/// Calculates VAT reverse value.
		/// </summary>
		/// <param name="aTotal">00.00 INPUT: Amount with VAT</param>
		/// <param name="aVATRate">00.00 INPUT: VAT rate</param>
		/// <param name="aRoundDef">INPUT: Rounding, see spRoundNumber</param>
		/// <param name="aVATRevMode">INPUT: enVATReverseMode</param>
		/// <returns>VAT value</returns>
		public static decimal GetReverseVAT(decimal  aTotal, decimal  aVATRate,
			int  aRoundDef, int  aVATRevMode)
		{
			// Every path either assigns this value or throws, so it is always set when the method
			// returns.
			decimal  _GetReverseVAT;

			// Coefficient mode supports only the rates listed in the switch. Any other rate throws
			// instead of being computed by formula.
			if (aVATRevMode == Convert.ToInt32(enVATReverseMode.varmoCoefficient))
			{
				// Only whole rates are matched against the cases. A fractional rate such as 19.5
				// is mapped to -1, reaches the default case and throws instead of being matched
				// to a neighbouring coefficient.
				switch (aVATRate == decimal.Truncate(aVATRate) ? Convert.ToInt32(aVATRate) : -1)
				{
					// A zero rate yields zero VAT and skips rounding.
					case 0: 
						_GetReverseVAT = 0;
						break;
					// Each coefficient is rate / (100 + rate), expressed in ten-thousandths. For
					// 5: 5/105 = 0.0476, written as 476/10000. The other cases work the same way:
					// 9/109, 10/110, 19/119, 20/120 and 22/122.
					case 5:
						_GetReverseVAT = NumericUtils.CustomRound((aTotal * 476) / 10000, aRoundDef);
						break;
					case 9: 
						_GetReverseVAT = NumericUtils.CustomRound((aTotal * 826) / 10000, aRoundDef);
						break;
					case 10:
						// Example: a gross amount of 1210 at 10 gives 1210 * 909 / 10000 =
						// 109.989. The exact VAT is 110. The four-digit coefficient is slightly
						// off, and the final figure depends on the rounding that aRoundDef
						// selects.
						_GetReverseVAT = NumericUtils.CustomRound((aTotal * 909) / 10000, aRoundDef);
						break;
					case 19:
						_GetReverseVAT = NumericUtils.CustomRound((aTotal * 1597) / 10000, aRoundDef);
						break;
					case 20:
						_GetReverseVAT = NumericUtils.CustomRound((aTotal * 1667) / 10000, aRoundDef);
						break;
					case 22:
						_GetReverseVAT = NumericUtils.CustomRound(
							(aTotal * 1803) / 10000, aRoundDef);
						break;
					// Rates with no coefficient are rejected rather than treated as zero.
					default: 
						throw (new ArgumentException("Unsupported VATRate", "aVATRate"));
				}
			}
			else if (aVATRevMode == Convert.ToInt32(enVATReverseMode.varmoFormulaSK))
			{
				// This mode passes the rate through unrounded, so fractional rates reach the
				// national formula unchanged.
				_GetReverseVAT = VATUtils.CalcReverseVATSK(aTotal, aVATRate, aRoundDef);
			}
			else
			{
				// Any mode value other than the two handled above throws. No default mode is
				// applied.
				throw (new ArgumentException("Unsupported VATRevMode", "aVATRevMode"));
			}
			return _GetReverseVAT;
		}
	}
}
