using System;

namespace Zendavio.Common
{
    /// <summary>
    /// Rounding by the enRoundConst codes and comparison of doubles.
    /// </summary>
    public sealed class NumericUtils
    {
        /// <summary>
        /// aRoundDef is an enRoundConst value: 5 rounds to halves; otherwise bits 16-23 give the
        /// unit (0xFE cents, 0xFF ten cents, 0 whole), 0x100 rounds up, 0x300 down and 0x1000
        /// rounds the absolute value, keeping the sign.
        /// </summary>
        public static decimal CustomRound(decimal aValue, int aRoundDef)
        {
            if (aRoundDef == 5)
                return Math.Round(aValue * 2, MidpointRounding.AwayFromZero) / 2;
            int unitCode = (aRoundDef >> 16) & 0xFF;
            decimal unit = unitCode == 0xFE ? 0.01m : unitCode == 0xFF ? 0.1m : 1m;
            decimal value = aValue / unit;
            bool absolute = (aRoundDef & 0x1000) != 0;
            int sign = Math.Sign(value);
            if (absolute)
                value = Math.Abs(value);
            switch ((aRoundDef >> 8) & 0x3)
            {
                case 1:
                    value = Math.Ceiling(value);
                    break;
                case 3:
                    value = Math.Floor(value);
                    break;
                default:
                    value = Math.Round(value, MidpointRounding.AwayFromZero);
                    break;
            }
            if (absolute)
                value *= sign;
            return value * unit;
        }

        public static bool IsNearlyEqual(double aValue1, double aValue2)
        {
            return Math.Abs(aValue1 - aValue2) < 1e-6;
        }
    }
}
