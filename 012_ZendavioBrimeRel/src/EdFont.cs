/*
 * Turns font rows from the database into WPF and System.Drawing font values and keeps them in a
 * per-thread cache keyed by font ID. ReReadCache runs the "Read Fonts" query and fills the cache
 * through ReadFromReader. GetFont(int) reloads the cache whenever an ID is missing, while
 * FindFontID only searches what is already loaded, so a load must happen first on the same thread.
 * Each WPF property uses its stored WPF string and falls back to a value derived from the InDesign
 * family and style names when that string is empty.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Data;
using Zendavio.Common.Data;
using static Zendavio.Common.Data.DBClient;
using Zendavio.SQL.Module;
using Zendavio.SQL.Calroren;
using Zendavio.BrimeRel;

namespace Zendavio.BrimeRel
{
    public class EdFont
    {
        private int fID;
        private String fWPFFamily;
        private String fWPFStyle;
        private String fWPFWeight;
        private String fWPFStretch;
        private String fInDesignFamilyName;
        private String fInDesignStyleName;
        private enFontPack fFontPack;
        private String fDisplayName;

        /// <summary>
        /// As a ThreadStatic field, the cache starts as null on each thread and is filled
        /// separately there, so ReReadCache on one thread leaves the other threads' caches
        /// unchanged.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<int, EdFont> fFontsCache;

        #region Public members

        public int ID
        {
            get { return fID; }
        }

        public FontFamily WPFFamily
        {
            get 
            {
                if (!string.IsNullOrEmpty(fWPFFamily))
                {
                    // Fonts of no pack (fonpNone) are looked up among the installed system fonts
                    // first. Otherwise a FontFamily is built from the name.
                    if (fFontPack == enFontPack.fonpNone)
                    {
                        var xFontFamily = RFontFamily.FindFontFamily(RFontFamily.SystemFonts, fWPFFamily);
                        if (xFontFamily != null)
                            return xFontFamily;
                    }
                    return new FontFamily(fWPFFamily);
                }
                // An empty WPF family falls back to the InDesign family name. A DBNull column also
                // reaches this branch, because DBNull.ToString() returns an empty string.
                return GetOldWPFFontFamily();
            }
        }

        public FontStyle WPFStyle
        {
            get 
            {
                if (!string.IsNullOrEmpty(fWPFStyle))
                {
                    return RFontFamily.FontStyleParse(fWPFStyle);
                }
                return GetOldWPFFontStyle();
            }
        }

        public FontWeight WPFWeight
        {
            get
            {
                if (!string.IsNullOrEmpty(fWPFWeight))
                {
                    return RFontFamily.FontWeightParse(fWPFWeight);
                }
                return GetOldWPFFontWeight();
            }
        }

        public FontStretch WPFStretch
        {
            get {
                if (!string.IsNullOrEmpty(fWPFStretch))
                {
                    return RFontFamily.FontStretchParse(fWPFStretch);
                }
                // Stretch has no InDesign fallback, so an empty value gives Normal.
                return FontStretches.Normal;
            }
        }

        public FontFamily GetOldWPFFontFamily()
        {
            return new FontFamily(fInDesignFamilyName);
        }
        /// <summary>
        /// InDesign styles map to WPF style and weight separately: "Bold" is Normal style here and
        /// Bold weight in GetOldWPFFontWeight, and "Bold Italic" is Italic with Bold weight. Any
        /// other name, an empty one included, throws ApplicationException.
        /// </summary>
        public FontStyle GetOldWPFFontStyle()
        {
            switch(fInDesignStyleName)
            {
                case "Regular":
                case "Roman": return FontStyles.Normal;
                case "Italic": return FontStyles.Italic;
                case "Bold": return FontStyles.Normal;
                case "Bold Italic": return FontStyles.Italic;
                default: throw new ApplicationException(String.Format("Unsupported FontStyle {0}.", fInDesignStyleName));
            }
        }
        public FontWeight GetOldWPFFontWeight()
        {
            switch(fInDesignStyleName)
            {
                case "Regular":
                case "Roman": return FontWeights.Normal;
                case "Italic": return FontWeights.Normal;
                case "Bold": return FontWeights.Bold;
                case "Bold Italic": return FontWeights.Bold;
                default: throw new ApplicationException(String.Format("Unsupported FontStyle {0}.", fInDesignStyleName));
            }
        }

        /// <summary>
        /// Builds a GDI+ font from the InDesign names only and ignores the WPF fields. Bold and
        /// italic combine as flags here, so "Bold Italic" gives Bold|Italic.
        /// </summary>
        public System.Drawing.Font GetFont(float aSize)
        {
            System.Drawing.FontStyle xStyle;
            switch(fInDesignStyleName)
            {
                case "Regular":
                case "Roman": xStyle = System.Drawing.FontStyle.Regular;
                    break;
                case "Italic": xStyle = System.Drawing.FontStyle.Italic;
                    break;
                case "Bold": xStyle = System.Drawing.FontStyle.Bold;
                    break;
                case "Bold Italic": xStyle = System.Drawing.FontStyle.Bold|System.Drawing.FontStyle.Italic;
                    break;
                default: throw new ApplicationException(String.Format("Unsupported FontStyle {0}.", fInDesignStyleName));
            }
            return new System.Drawing.Font(fInDesignFamilyName, aSize, xStyle);
        }

        public bool FindFont()
        {
            // Passes the stored WPF strings as they are, empty ones included, without the InDesign
            // fallback that the properties apply.
            return RFontFamily.FindFont(RFontFamily.SystemFonts, fWPFFamily, fWPFStyle, fWPFWeight, fWPFStretch);
        }

        public EdFontInfo GetEdFontInfo()
        {
            return new EdFontInfo()
            {
                DisplayName = fDisplayName,
                WPFFamily = fWPFFamily,
                WPFStyle = fWPFStyle,
                WPFWeight = fWPFWeight,
                WPFStretch = fWPFStretch,
                FontPack = fFontPack
            };
        }

        /// <summary>
        /// Reads the row at the reader's current position. The fonID value is unboxed straight to
        /// int, so that column must hold an int. Enum.ToObject converts any numeric fonFontPack,
        /// even one with no named member.
        /// </summary>
        public void ReadFromReader(IDataReader aReader)
        {
            fID = (int)aReader["fonID"];
            fWPFFamily = aReader["fonWPFFamily"].ToString();
            fWPFStyle = aReader["fonWPFStyle"].ToString();
            fWPFWeight = aReader["fonWPFWeight"].ToString();
            fWPFStretch = aReader["fonWPFStretch"].ToString();
            fInDesignFamilyName = aReader["fonFamilyName"].ToString();
            fInDesignStyleName = aReader["fonStyleName"].ToString();
            fFontPack = (enFontPack)Enum.ToObject(typeof(enFontPack), aReader["fonFontPack"]);
            fDisplayName = aReader["fonDisplayName"].ToString();
        }

        /// <summary>
        /// An existing dictionary is cleared and reused rather than replaced. Add throws on a
        /// duplicate fonID, which leaves the cache only partly filled.
        /// </summary>
        public static void ReReadCache()  
        {
            if (fFontsCache == null)
                fFontsCache = new Dictionary<int, EdFont>();
            else
                fFontsCache.Clear();

            ThreadDBClient.AssignQueryCommandText("Read Fonts");
            ThreadDBClient.Query.Execute(delegate()
                {
                    using (IDataReader xReader = ThreadDBClient.Query.ExecuteReader())
                    {
                        try
                        {
                            while(xReader.Read())
                            {
                                EdFont xFont = new EdFont();
                                xFont.ReadFromReader(xReader);
                                fFontsCache.Add(xFont.ID, xFont);
                            }
                        }
                        finally
                        {
                            xReader.Close();
                        }
                    }
                }
            );
        }

        public static EdFont GetFont(int aID)
        {
            if ((fFontsCache == null) || (!fFontsCache.ContainsKey(aID)))
                ReReadCache();

            // If the ID is still absent after the reload, the indexer throws KeyNotFoundException.
            // For example, GetFont(7) with 7 not cached triggers one full reload, and a later
            // GetFont(7) is served from the cache.
            return fFontsCache[aID];
        }

        /// <summary>
        /// The family is compared as a raw string, but style, weight and stretch go through the
        /// properties. So a font with an empty WPF style and InDesign style "Bold" matches aStyle
        /// Normal with aWeight Bold. Returns the first match in dictionary order, or null when none
        /// matches.
        /// </summary>
        public static int? FindFontID(String AFamily, FontStyle aStyle, FontWeight aWeight, FontStretch aStretch)
        {
            foreach (var xID in fFontsCache.Keys)
            {
                var xFont = fFontsCache[xID];
                if ((xFont.fWPFFamily == AFamily)
                    && xFont.WPFStyle == aStyle
                    && xFont.WPFWeight == aWeight
                    && xFont.WPFStretch == aStretch) return xFont.ID;
            }
            return null;
        }
        #endregion
    }

    public class EdFontInfo
    {
        public String DisplayName;
        public String WPFFamily;
        public String WPFStyle;
        public String WPFWeight;
        public String WPFStretch;
        public enFontPack FontPack;
    }

}
