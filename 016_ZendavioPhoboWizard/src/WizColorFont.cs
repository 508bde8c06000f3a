/*
 * Holds the wizard's shared palette of RGB colors and Tahoma fonts, each created once in a static
 * constructor and exposed through read-only properties. Font sizes pass through
 * ConvertUtils.PostScriptPointToPoint before use, and all fonts use the same GdiCharSet byte.
 */
using System.Drawing;
using Zendavio.Common;

namespace Zendavio.Phobo.Wizard
{
    public static class WizColor
    {
        private static Color fLightGray;
        public static Color LightGray { get { return fLightGray; } }

        private static Color fDarkGray;
        public static Color DarkGray { get { return fDarkGray; } }

        private static Color fBlack;
        public static Color Black { get { return fBlack; } }

        private static Color fWhite;
        public static Color White { get { return fWhite; } }

        private static Color fShadow;
        public static Color Shadow { get { return fShadow; } }

        private static Color fTextLightGray;
        public static Color TextLightGray { get { return fTextLightGray; } }

        private static Color fTextDarkGray;
        public static Color TextDarkGray { get { return fTextDarkGray; } }

        private static Color fTextOrange;
        public static Color TextOrange { get { return fTextOrange; } }

        private static Color fTextGreen;
        public static Color TextGreen { get { return fTextGreen; } }
        
        /// <summary>
        /// Runs once, before the first access to any WizColor property, so every caller sees the
        /// same fixed values from then on.
        /// </summary>
        static WizColor()
        {
            // FromArgb with three arguments gives full opacity, so every color here is opaque.
            fLightGray = Color.FromArgb(53,53,53);
            fDarkGray = Color.FromArgb(39,39,39);
            fBlack = Color.FromArgb(0,0,0);
            fWhite = Color.FromArgb(255,255,255);
            fShadow = Color.FromArgb(202,202,202);
            fTextLightGray = Color.FromArgb(192,192,192);
            fTextDarkGray = Color.FromArgb(168,168,168);
            fTextOrange = Color.FromArgb(255,140,36);
            fTextGreen = Color.FromArgb(162,239,41);
        }
    }

    public static class WizFont
    {
        private static Font fRegular11;
        public static Font Regular11 { get { return fRegular11; } }

        private static Font fRegular12;
        public static Font Regular12 { get { return fRegular12; } }

        private static Font fBold11;
        public static Font Bold11 { get { return fBold11; } }

        private static Font fBold16;
        public static Font Bold16 { get { return fBold16; } }

        private static Font fBold18;
        public static Font Bold18 { get { return fBold18; } }
        
        /// <summary>
        /// Each property returns the same Font instance to every caller, so disposing it in one
        /// place would break every other user of that font.
        /// </summary>
        static WizFont()
        {
            // Each size in PostScript points goes through ConvertUtils.PostScriptPointToPoint, and
            // the result is read in GraphicsUnit.Point.
            fRegular11 = new Font("Tahoma", ConvertUtils.PostScriptPointToPoint(11.0f), FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            fRegular12 = new Font("Tahoma", ConvertUtils.PostScriptPointToPoint(12.0f), FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            fBold11 = new Font("Tahoma", ConvertUtils.PostScriptPointToPoint(11.0f), FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            fBold16 = new Font("Tahoma", ConvertUtils.PostScriptPointToPoint(16.0f), FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            fBold18 = new Font("Tahoma", ConvertUtils.PostScriptPointToPoint(18.0f), FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
        }
    }
}
