/*
 * Loads colour definitions from the database into a per-thread cache keyed by ID, and turns one
 * definition into a System.Drawing or WPF colour. ReadFromReader fills one instance from a row,
 * and ReReadCache runs the query and adds one instance per row. The static GetColor and
 * GetWPFColor look up an ID; if it is absent they reload the whole cache, and if it is still
 * absent they return pink. The instance versions take the colour from a fixed ID, from a packed
 * RGB preview, or from the stored channel values according to the colour space.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows;
using System.Windows.Markup;
using System.Data;
using Zendavio.Common.Data;
using static Zendavio.Common.Data.DBClient;
using static Zendavio.Common.Data.DBQuery;
using Zendavio.SQL.Module;
using Zendavio.SQL.Calroren;
using Zendavio.Common;
using Zendavio.Common.WPF;
using System.Windows.Media;
using Image = System.Drawing.Image;


namespace Zendavio.BrimeRel
{
    public class EdColor
    {
        /// <summary>
        /// Scale of the stored RGB channels: a stored channel of 128000 becomes 128 after dividing
        /// by this.
        /// </summary>
        public const int CColorPrecision = 1000;

        private int fID;
        private string fName;


        private int fColorValue0;
        private int fColorValue1;
        private int fColorValue2;
        private int fColorValue3;
        private byte fAlpha;


        private enColorsModel fModel;
        private enColorsSpace fSpace;
        /// <summary>
        /// Packed RGB value from an optional column; when present it is used instead of the channel
        /// values.
        /// </summary>
        private int? fRGBPreview;

        #region ID property
        public int ID
        {
            get
            {
                return fID;
            }
        }
        #endregion

        /// <summary>
        /// ThreadStatic gives each thread its own dictionary, starting as null. Each thread
        /// therefore loads its own copy through ThreadDBClient, and a reload on one thread leaves
        /// the others untouched.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<int, EdColor> fColorsCache = null;

        #region Preview
        /// <summary>
        /// Splits the int with BitConverter.GetBytes and takes bytes 0, 1 and 2 as red, green and
        /// blue. On a little-endian machine 0x00FF8040 gives bytes 40, 80, FF, so red is 0x40,
        /// green 0x80 and blue 0xFF. The top byte is ignored and alpha comes from the caller.
        /// </summary>
        public System.Windows.Media.Color FromRGBPreviewWPF(byte aAlpha, int aInt32Value)
        {
            byte[] bjtArrayOfColor = BitConverter.GetBytes(aInt32Value); // System.Drawing.Color.FromArgb(int preview) does color conversion
            return System.Windows.Media.Color.FromArgb(aAlpha, bjtArrayOfColor[0], bjtArrayOfColor[1], bjtArrayOfColor[2]);
        }

        public System.Drawing.Color FromRGBPreview(Byte aAlpha,int aInt32Value)
        {
            byte[] bjtArrayOfColor = BitConverter.GetBytes(aInt32Value);// System.Drawing.Color.FromArgb(int preview) does color conversion
            return System.Drawing.Color.FromArgb((int)aAlpha, (int)bjtArrayOfColor[0], (int)bjtArrayOfColor[1], (int)bjtArrayOfColor[2] );
        }
        #endregion

        #region Convert Between color spaces
        /// <summary>
        /// C, M, Y and K arrive in thousandths of a percent (100000 is 100%) and are scaled to
        /// 0..255 with integer division. Black is then combined as v - v*k/255 + k, with the
        /// product taken in long, and the result is subtracted from 255. For C = 50000 and K = 0:
        /// vR = 127, so red = 255 - 127 = 128. With K = 100000: vBK = 255, so red = 255 - (127 -
        /// 127 + 255) = 0.
        /// </summary>
        public System.Drawing.Color FromCMYK(Byte aAlpha,Int32 aC, Int32 aM, Int32 aY, Int32 aK)
        {   // CMYK hodnoty ve 100% ulozene do integeru
            Int32 vR = 255 * aC / 100000;
            Int32 vG = 255 * aM / 100000;
            Int32 vB = 255 * aY / 100000;
            Int32 vBK = 255 * aK / 100000;

            Int32 vRR = (255 - (vR - (int)((long)vR * (long)vBK / 255L) + vBK));
            Int32 vGR = (255 - (vG - (int)((long)vG * (long)vBK / 255L) + vBK));
            Int32 vBR = (255 - (vB - (int)((long)vB * (long)vBK / 255L) + vBK));
            return System.Drawing.Color.FromArgb((int)aAlpha, vRR, vGR, vBR);
        }

        /// <summary>
        /// Same arithmetic as FromCMYK, with the results cast to Byte for the WPF colour.
        /// </summary>
        public System.Windows.Media.Color FromCMYKWPF(Byte aAlpha, Int32 aC, Int32 aM, Int32 aY, Int32 aK)
        {
            Int32 vR = 255 * aC / 100000;
            Int32 vG = 255 * aM / 100000;
            Int32 vB = 255 * aY / 100000;
            Int32 vBK = 255 * aK / 100000;

            Int32 vRR = (255 - (vR - (int)((long)vR * (long)vBK / 255L) + vBK));
            Int32 vGR = (255 - (vG - (int)((long)vG * (long)vBK / 255L) + vBK));
            Int32 vBR = (255 - (vB - (int)((long)vB * (long)vBK / 255L) + vBK));
            return System.Windows.Media.Color.FromArgb(aAlpha, (Byte)vRR, (Byte)vGR, (Byte)vBR);
        }
        #endregion

        #region GetColorFunction
        /// <summary>
        /// IDs -1, -2 and -3 are fixed as transparent, black and white and need no stored values.
        /// For other IDs a preview value wins over the colour space, and RGB channels are divided
        /// by CColorPrecision. Any space other than RGB or CMYK throws ApplicationException.
        /// </summary>
        internal System.Drawing.Color GetColor()
        {
            switch (ID )
            {
                case -1: return System.Drawing.Color.Transparent;
                case -2: return System.Drawing.Color.Black ;
                case -3: return System.Drawing.Color.White;
                default:
                    if (fRGBPreview.HasValue)
                    {
                        return FromRGBPreview(fAlpha,fRGBPreview.Value);
                    }
                    switch (fSpace)
                    {
                        case enColorsSpace.cosRGB:
                            return System.Drawing.Color.FromArgb((int)fAlpha, (int)(fColorValue0 / CColorPrecision), (int)(fColorValue1 / CColorPrecision), (int)(fColorValue2 / CColorPrecision));

                        case enColorsSpace.cosCMYK:
                            return FromCMYK(fAlpha, fColorValue0, fColorValue1, fColorValue2, fColorValue3);


                        default:
                            throw new ApplicationException(String.Format("Unsupported colorspace {0}", fSpace.ToString()));

                    }



            }
        }


        /// <summary>
        /// Follows GetColor step for step but builds a System.Windows.Media colour.
        /// </summary>
        internal System.Windows.Media.Color GetWPFColor()
        {
            switch (ID)
            {
                case -1: return Colors.Transparent;
                case -2: return Colors.Black;
                case -3: return Colors.White;
                default:
                    if (fRGBPreview.HasValue)
                    {
                        return FromRGBPreviewWPF(fAlpha, fRGBPreview.Value);
                    }
                    switch (fSpace)
                    {
                        case enColorsSpace.cosRGB:
                            return System.Windows.Media.Color.FromArgb(fAlpha, (Byte)(fColorValue0 / CColorPrecision), (Byte)(fColorValue1 / CColorPrecision), (Byte)(fColorValue2 / CColorPrecision));

                        case enColorsSpace.cosCMYK:
                            return FromCMYKWPF(fAlpha, fColorValue0, fColorValue1, fColorValue2, fColorValue3);


                        default:
                            throw new ApplicationException(String.Format("Unsupported colorspace {0}", fSpace.ToString()));

                    }



            }
        }
        #endregion

        #region Read
        /// <summary>
        /// Each column is cast directly, so colID and the value columns must hold ints. colAlpha
        /// goes through Convert.ToByte, which throws for values above 255. A DBNull in
        /// colRGBPreview leaves the preview empty, so the channel values are used instead.
        /// </summary>
        public void ReadFromReader(IDataReader aReader)
        {
            fID = (int) aReader["colID"];
            fName = aReader["colName"].ToString();
            fColorValue0 = (int) aReader["colColorValue0"];
            fColorValue1 = (int) aReader["colColorValue1"];
            fColorValue2 = (int) aReader["colColorValue2"];
            fColorValue3 = (int) aReader["colColorValue3"];
            fAlpha = Convert.ToByte ( aReader["colAlpha"]);
            fModel = (enColorsModel)Enum.ToObject(typeof(enColorsModel), aReader["colModel"]);
            fSpace=(enColorsSpace) Enum.ToObject(typeof(enColorsSpace), aReader["colSpace"]);
            fRGBPreview = aReader["colRGBPreview"] != System.DBNull.Value ? (int?)aReader["colRGBPreview"] : (int?)null;
        }
        #endregion

        #region Ctenai cache barev
        #region ReReadCache
        /// <summary>
        /// Creates the thread's dictionary on first use and otherwise empties it, then fills it
        /// from the query's reader. Dictionary.Add throws if two rows share a colID. The reader is
        /// closed in the finally block even when reading a row fails.
        /// </summary>
        public static void ReReadCache()
        {
            if (fColorsCache == null) fColorsCache = new System.Collections.Generic.Dictionary<int, EdColor>();
            else fColorsCache.Clear();

            fColorsCache.Clear();

            ThreadDBClient.AssignQueryCommandText("Read Colors");
            ThreadDBClient.Query.Execute(
                delegate()
                {
                    using (IDataReader vReader = ThreadDBClient.Query.ExecuteReader())
                    {
                        try
                        {
                            while (vReader.Read())
                            {
                                EdColor vNewColor = new EdColor();
                                vNewColor.ReadFromReader(vReader);
                                fColorsCache.Add(vNewColor.ID, vNewColor);
                            }
                        }
                        finally
                        {
                            vReader.Close();
                        }
                    }
                }
            );
        }
        #endregion

        #region GetColor
        /// <summary>
        /// A miss reloads every colour, not just the requested one. An ID the query never returns
        /// triggers that reload on each call and yields Pink.
        /// </summary>
        public static System.Drawing.Color GetColor(int aID)
        {
            if ((fColorsCache == null) || (!fColorsCache.ContainsKey(aID)))
                ReReadCache();

            EdColor vColor;
            if (fColorsCache.TryGetValue(aID, out vColor))
                return vColor.GetColor();
            else
                return System.Drawing.Color.Pink;
        }

        public static System.Windows.Media.Color GetWPFColor(int aID)
        {
            if ((fColorsCache == null) || (!fColorsCache.ContainsKey(aID)))
                ReReadCache();

            EdColor vColor;
            if (fColorsCache.TryGetValue(aID, out vColor))
                return vColor.GetWPFColor();
            else
                return System.Windows.Media.Colors.Pink;
        }

        /// <summary>
        /// A non-empty direct colour string bypasses the ID and the cache entirely; null or empty
        /// falls back to the cached lookup by ID.
        /// </summary>
        public static System.Windows.Media.Color GetWPFColor(int aID, string aDirectColor)
        {
            if (!string.IsNullOrEmpty(aDirectColor))
            {
                return DesignerWPFUtils.WPFDirectColorToColor(aDirectColor);
            }
            else
            {
                return GetWPFColor(aID);
            }
        }
        #endregion
        #endregion

    }
}
