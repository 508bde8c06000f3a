/*
 * Computes VAT amounts and rounds each result through NumericUtils.CustomRound with aRoundDef:
 * CalcVAT applies a percentage to a net base, and the reverse methods extract the VAT contained in
 * a gross total.
 */
namespace Zendavio.Common
{
    #region VATUtils

    public sealed class VATUtils
    {
        public static decimal CalcVAT(decimal aVATBase, decimal aVATRate, int aRoundDef)
        {
            decimal vat = NumericUtils.CustomRound(aVATBase * aVATRate / 100, aRoundDef);
        	  return vat;
        }

        public static decimal CalcReverseVATCZ(decimal aTotal, decimal aVATRateCoef, int aRoundDef)
        {
            decimal vat = NumericUtils.CustomRound(aTotal * aVATRateCoef / 10000, aRoundDef);
            return vat;
        }

        /// <summary>
        /// Example: a total of 121 at rate 21 gives 121 × 21 / 121 = 21 before rounding.
        /// </summary>
        public static decimal CalcReverseVATSK(decimal aTotal, decimal aVATRate, int aRoundDef)
        {
            decimal vat = NumericUtils.CustomRound(aTotal * aVATRate / (100 + aVATRate), aRoundDef);
            return vat;
        }
    }

    #endregion
}
