/*
 * Static helpers shared across the editor. They cover a data version and base size unit, component
 * ID generation, and rotation arithmetic for thousandths of a degree and for the four-step
 * rotation enum. They also draw an image turned by one of those steps and map between variant
 * indices and bit-mask variant codes for page templates. GetVariantCode and GetVariantIndex map in
 * opposite directions for the same intelligence mode, and GetVariantIndex reuses GetVariantCode to
 * normalise the code it receives.
 */
using System;
using System.Drawing;

using Zendavio.Common.Data;
using Zendavio.SQL.Module;
using Zendavio.SQL.Calroren;

namespace Zendavio.BrimeRel
{
    public class EdCommon
	{
		public const int cEdEditorDataVersion = 11;

        public const int cEdBaseSizeUnit = 1000;
        
        /// <summary>
        /// When true, IDs are readable and sequential, taken from a shared static counter; when
        /// false, each ID is a fresh GUID.
        /// </summary>
        public static bool GenerateComponentIDSequence = false;
        private static int ComponentIDGenerator = 1;

        public static string CreateComponentID(string aClassName, string aComponentName)
        {
            if (GenerateComponentIDSequence)
            {
                // With the counter at 1, ("EdText", "Title") gives "EdText.Title|0000000001" and
                // the counter becomes 2. The GUID branch returns 32 hex digits with the dashes
                // removed.
                return string.Format("{0}.{1}|{2:0000000000}",
                    aClassName,
                    aComponentName,
                    ComponentIDGenerator++);
            }
            else
            {
                return Guid.NewGuid().ToString().Replace("-", "");
            }
        }

        /// <summary>
        /// Rotation is in thousandths of a degree: 90000 becomes 270000, and 0 is returned as 0
        /// rather than as a full turn of 360000.
        /// </summary>
        public static int MirroredRotation(int aRotation)
        {
            if (aRotation == 0)
                return 0;
            int vRes = 360000 - aRotation;
            int vDiv;
            Math.DivRem(vRes, 360000, out vDiv);
            return vRes;
        }

        /// <summary>
        /// Swaps the two quarter turns; irNone and ir180 look the same mirrored and are returned
        /// unchanged.
        /// </summary>
        public static enEdRotation MirroredRotation(enEdRotation aRotation)
        {
            if (aRotation == enEdRotation.ir90)
                return enEdRotation.ir270;
            else if (aRotation == enEdRotation.ir270)
                return enEdRotation.ir90;
            return aRotation;
        }

        /// <summary>
        /// Steps one quarter clockwise, wrapping from ir270 to irNone; RotateCCW below is its
        /// inverse. A value outside the four listed yields irNone in both.
        /// </summary>
        public static enEdRotation RotateCW(enEdRotation aRotation)
        {
            switch (aRotation)
            {
                case enEdRotation.irNone: return enEdRotation.ir90;
                case enEdRotation.ir90: return enEdRotation.ir180;
                case enEdRotation.ir180: return enEdRotation.ir270;
                case enEdRotation.ir270: return enEdRotation.irNone;
            }
            return enEdRotation.irNone;
        }

        public static enEdRotation RotateCCW(enEdRotation aRotation)
        {
            switch (aRotation)
            {
                case enEdRotation.irNone: return enEdRotation.ir270;
                case enEdRotation.ir90: return enEdRotation.irNone;
                case enEdRotation.ir180: return enEdRotation.ir90;
                case enEdRotation.ir270: return enEdRotation.ir180;
            }
            return enEdRotation.irNone;
        }

        /// <summary>
        /// Graphics.DrawImage with three points maps the image's top-left, top-right and
        /// bottom-left corners onto them, so the order of the points sets the turn. aImageRect is a
        /// struct copy, so the adjustments below never reach the caller. A null image draws
        /// nothing.
        /// </summary>
        public static void DrawImage(System.Drawing.Image aImage, enEdRotation aRotation, System.Drawing.RectangleF aImageRect, Graphics aGraphics)
        {
            if (aImage == null)
                return;

            switch (aRotation)
            {
                
                case enEdRotation.irNone:
                    aGraphics.DrawImage(aImage, aImageRect);
                    break;
                // Top-left goes to the right top and bottom-left to the left top, turning the
                // image a quarter clockwise. The left edge moves out by 1 while the right edge
                // moves by only 0.0001.
                case enEdRotation.ir90:
                    aImageRect.X -= 1;
                    aImageRect.Width = aImageRect.Width + 0.9999f;
                    PointF[] vDestPointsR = new PointF[3] { 
								new PointF(aImageRect.Right, aImageRect.Top), 
								new PointF(aImageRect.Right, aImageRect.Bottom), 
								new PointF(aImageRect.Left, aImageRect.Top) };
                    aGraphics.DrawImage(aImage, vDestPointsR);
                    break;

                // Top-left goes to the left bottom, turning the image a quarter counter-clockwise.
                // The top edge moves up by 1 while the bottom stays within 0.0001.
                case enEdRotation.ir270:
                    aImageRect.Y -= 1;
                    aImageRect.Height = aImageRect.Height + 0.9999f;
                    PointF[] vDestPointsL = new PointF[3] { 
								new PointF(aImageRect.Left, aImageRect.Bottom), 
								new PointF(aImageRect.Left, aImageRect.Top), 
								new PointF(aImageRect.Right, aImageRect.Bottom) };
                    aGraphics.DrawImage(aImage, vDestPointsL);
                    break;

                // Opposite corners are swapped for a half turn. Width grows by exactly 1, so the
                // right edge stays in place, while height grows by 0.9999.
                case enEdRotation.ir180:
                    aImageRect.X -= 1;
                    aImageRect.Width += 1;
                    aImageRect.Y -= 1;
                    aImageRect.Height = aImageRect.Height + 0.9999f;
                    PointF[] vDestPointsUD = new PointF[3] { 
								new PointF(aImageRect.Right, aImageRect.Bottom), 
								new PointF(aImageRect.Left, aImageRect.Bottom), 
								new PointF(aImageRect.Right, aImageRect.Top) };
                    aGraphics.DrawImage(aImage, vDestPointsUD);
                    break;
            }
        }

        /// <summary>
        /// In NumberPicturesInFrame mode, index n becomes a mask of the n lowest bits: 3 gives 2^3
        /// - 1 = 7 (binary 111). Rounding the Pow result before the cast avoids truncating a
        /// floating value just below the integer.
        /// </summary>
        public static int GetVariantCode(enPageTemplateInteligence aInteligence, int aVariantIndex)
        {
            switch (aInteligence)
            {
                case enPageTemplateInteligence.PageTemplateInteligence_AllVariants:
                    return aVariantIndex;
                case enPageTemplateInteligence.PageTemplateInteligence_NumberPicturesInFrame:
                    return (int)Math.Round(Math.Pow(2, aVariantIndex)) - 1;
                case enPageTemplateInteligence.PageTemplateInteligence_NoInteligence:
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Reverses the lowest aPicturesCount bits and drops the rest: code 3 (0011) with 4
        /// pictures gives 12 (1100). A count of 0 gives 0.
        /// </summary>
        public static int MirrorVariantCode(int aVariantCode, int aPicturesCount)
        {
            int vRes = 0;
            for (int f = 0; f < aPicturesCount; f++)
            {
                vRes <<= 1;
                vRes += (aVariantCode & 0x01);
                aVariantCode >>= 1;
            }
            return vRes;
        }

        /// <summary>
        /// In NumberPicturesInFrame mode, the index is the number of set bits, and through ref the
        /// caller's code is replaced by the canonical mask for that count. For example, 5 (101)
        /// gives index 2 and code 3 (011), while a zero or negative code gives index 0 and code 0.
        /// The other modes leave the code unchanged.
        /// </summary>
        public static int GetVariantIndex(enPageTemplateInteligence aInteligence, ref int aVariantCode)
        {
            switch (aInteligence)
            {
                case enPageTemplateInteligence.PageTemplateInteligence_NoInteligence:
                    return 0;

                case enPageTemplateInteligence.PageTemplateInteligence_AllVariants:
                    return aVariantCode;

                case enPageTemplateInteligence.PageTemplateInteligence_NumberPicturesInFrame:
                    int vRes = 0;
                    while (aVariantCode > 0)
                    {
                        vRes += (aVariantCode & 0x01);
                        aVariantCode = aVariantCode >> 1;
                    }
                    aVariantCode = GetVariantCode(aInteligence, vRes);
                    return vRes;
            }
            return 0;
        }

        /// <summary>
        /// With 3 pictures, AllVariants gives 2^3 - 1 = 7 and NumberPicturesInFrame gives 4; other
        /// modes give 0.
        /// </summary>
        public static int GetMaxVariantIndex(enPageTemplateInteligence aInteligence, int aPictureCount)
        {
            switch (aInteligence)
            {
                case enPageTemplateInteligence.PageTemplateInteligence_AllVariants:
                    return (int)Math.Round(Math.Pow(2, aPictureCount)) - 1;
                case enPageTemplateInteligence.PageTemplateInteligence_NumberPicturesInFrame:
                    return aPictureCount + 1;
                case enPageTemplateInteligence.PageTemplateInteligence_NoInteligence:
                default:
                    return 0;
            }
        }

	}
}
