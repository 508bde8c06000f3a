/*
 * Maps each PageColor value to display colors. GetColor, an extension method, gives the fill color
 * for a page, and GetTextColor, a plain static method, gives the color for text drawn on it. Most
 * values get fixed RGB colors from Color.FromArgb, which makes them fully opaque.
 */
using System.Drawing;

namespace Zendavio.Phobo.Wizard
{
    public static class EnumExt
    {
        /// <summary>
        /// Called as value.GetColor(). A value with no case, such as an integer cast to PageColor
        /// that matches no member, falls through the switch to the fallback below.
        /// </summary>
        public static Color GetColor(this PageColor value)
        {
            switch (value)
            {
                case PageColor.Starter:
                    return Color.CadetBlue;
                case PageColor.LightBlue:
                    return Color.FromArgb(95, 156, 249);
                case PageColor.Green:
                    return Color.FromArgb(162, 239, 41);
                case PageColor.Yellow:
                    return Color.FromArgb(255, 194, 0);
                case PageColor.Orange:
                    return Color.FromArgb(255, 121, 0);
                case PageColor.Red:
                    return Color.FromArgb(255, 0, 0);
                case PageColor.Pink:
                    return Color.FromArgb(255, 0, 170);
                case PageColor.Blue:
                    return Color.FromArgb(21, 90, 173);
                // None and RegistrationOrange reuse shared WizColor values instead of literal RGB,
                // so editing those shared colors also changes these page colors.
                case PageColor.None:
                    return WizColor.TextLightGray;
                case PageColor.WEB:
                    return Color.FromArgb(0, 174, 239);
                case PageColor.RegistrationOrange:
                    return WizColor.TextOrange;
                case PageColor.Color6:
                    return Color.FromArgb(170, 85, 255);
            }
            // Fallback for any value not matched above.
            return Color.White;
        }
        /// <summary>
        /// This is not an extension method, so it is called as EnumExt.GetTextColor(value). Every
        /// case and the fallback return black, so the result never depends on the value.
        /// </summary>
        public static Color GetTextColor(PageColor value)
        {
            switch (value)
            {
                case PageColor.Starter:
                    return Color.Black;
                case PageColor.LightBlue:
                    return Color.Black;
                case PageColor.Green:
                    return Color.Black;
                case PageColor.Yellow:
                    return Color.Black;
                case PageColor.Orange:
                    return Color.Black;
                case PageColor.Red:
                    return Color.Black;
                case PageColor.Pink:
                    return Color.Black;
                case PageColor.Blue:
                    return Color.Black;
                case PageColor.None:
                case PageColor.WEB:
                case PageColor.RegistrationOrange:
                case PageColor.Color6:
                    return Color.Black;
            }
            return Color.Black;
        }

    }
}
