/*
 * Builds a list of font entries, each pairing a family with one representative typeface, plus
 * helpers for looking them up. GetFontFamilies reduces each family's faces to real faces that are
 * not bold or italic counterparts of a regular face, and wraps each kept face in an entry.
 * Initialize gathers the valid entries from the system fonts and from each subfolder of an
 * optional custom folder into the static SystemFonts list, sorted by display name. FindFont and
 * FindFontFamily search such a list by normalized source name. DisabledFonts and SymbolFonts must
 * be assigned before Initialize for them to affect the entries it creates.
 */
namespace Zendavio.BrimeRel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Text.RegularExpressions;
    using System.Globalization;

    /// <summary>
    /// Entries order by display name, ignoring case, under the current UI culture. List.Sort in
    /// GetFontFamilies and Initialize relies on this.
    /// </summary>
    public class RFontFamily : IComparable
    {
        public FontFamily FontFamily { get; private set; }
        public Typeface Typeface { get; private set; }
        /// <summary>
        /// True when the family kept more than one face. GetDisplayName then appends the face name
        /// to non-regular faces.
        /// </summary>
        public bool IsSplitted { get; private set; }

        /// <summary>
        /// Compared with NormalizedSource of each family. A family listed here becomes a single
        /// invalid entry, which Initialize drops.
        /// </summary>
        public static string[] DisabledFonts;
        /// <summary>
        /// A family listed here counts as a symbol font without checking its glyphs.
        /// </summary>
        public static string[] SymbolFonts;

        bool fIsSymbol;
        bool fIsValid;
        string fDisplayName;

        public bool IsValid
        {
            get { return fIsValid; }
        }
        public bool IsSymbol
        {
            get { return fIsSymbol; }
        }
        public string DisplayName
        {
            get { return fDisplayName; }
        }

        /// <summary>
        /// Null until Initialize runs. Each Initialize call replaces the list instead of adding to
        /// it.
        /// </summary>
        public static List<RFontFamily> SystemFonts;

        public FontFamily DisplayFontFamily
        {
            get
            {
                // For symbol fonts this returns the system message font instead of the family
                // itself.
                if (this.IsSymbol)
                    return System.Windows.SystemFonts.MessageFontFamily;
                return this.FontFamily;
            }
        }

        /// <summary>
        /// Works out the display name first. If that throws RFontFamilyException, the entry keeps
        /// the normalized source name and is marked invalid and non-symbol.
        /// </summary>
        public RFontFamily(FontFamily aFontFamily, Typeface aTypeface, bool aValid, bool aIsSplitted)
        {
            FontFamily = aFontFamily;
            Typeface = aTypeface;
            fIsValid = aValid;
            IsSplitted = aIsSplitted;
            try
            {
                fDisplayName = GetDisplayName(FontFamily, Typeface, aIsSplitted);
            }
            catch (RFontFamilyException)
            {
                // Fallback name used when the display name lookup fails.
                fDisplayName = NormalizedSource(FontFamily);
                fIsSymbol = false;
                fIsValid = false;
                return;
            }
            // The typeface lookup here only serves as a check, and its result is not kept. Any
            // exception from it or from the symbol test marks the entry invalid. A null Typeface
            // makes the lookup throw, so an entry without a face always ends up invalid.
            try
            {
                fIsSymbol = GetIsSymbolFont(FontFamily);
                GetFamilyTypefaces(this);
            }
            catch
            {
                fIsSymbol = false;
                fIsValid = false;
            }
        }

        /// <summary>
        /// Linear, case-insensitive search that returns the first entry whose normalized source
        /// equals aFontFamily, or null when none does. The name is compared as given, so it must
        /// already be in normalized form, without a '#' prefix.
        /// </summary>
        public static FontFamily FindFontFamily(List<RFontFamily> aFonts, String aFontFamily)
        {
            foreach (RFontFamily fnt in aFonts)
            {
                if (String.Compare(NormalizedSource(fnt.FontFamily), aFontFamily, true) == 0)
                {
                    return fnt.FontFamily;
                }
            }
            return null;
        }
        /// <summary>
        /// Text that cannot be parsed falls back to Normal style, weight or stretch before the
        /// search.
        /// </summary>
        public static Boolean FindFont(List<RFontFamily> aFonts, String aFontFamily, String aFontStyle, String aFontWeight, String aFontStretch)
        {
            return FindFont(aFonts, aFontFamily, FontStyleParse(aFontStyle), FontWeightParse(aFontWeight), FontStretchParse(aFontStretch));
        }
        /// <summary>
        /// Returns true when any entry of the named family has, in its group of real
        /// (non-simulated) faces, one with the exact style, weight and stretch. Because the group
        /// of a regular entry also holds its bold and italic counterparts, a search for Bold can
        /// match through the Regular entry.
        /// </summary>
        public static Boolean FindFont(List<RFontFamily> aFonts, String aFontFamily, FontStyle aFontStyle, FontWeight aFontWeight, FontStretch aFontStretch)
        {
            foreach (RFontFamily fnt in aFonts)
            {
                if (String.Compare(NormalizedSource(fnt.FontFamily), aFontFamily, true) == 0)
                {
                    foreach (Typeface tf in RFontFamily.GetFamilyTypefaces(fnt, false))
                    {
                        if (tf.Style == aFontStyle && tf.Weight == aFontWeight && tf.Stretch == aFontStretch)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The SymbolFonts override wins. Otherwise the answer comes from the first face that
        /// yields a glyph typeface, and is false when no face does.
        /// </summary>
        static Boolean GetIsSymbolFont(FontFamily fontFamily)
        {
            if (SymbolFonts != null && SymbolFonts.Contains(NormalizedSource(fontFamily)))
                return true;

            foreach (Typeface typeface in fontFamily.GetTypefaces())
            {
                GlyphTypeface glyphTypeface;
                if (typeface.TryGetGlyphTypeface(out glyphTypeface))
                    return glyphTypeface.Symbol;
            }
            return false;
        }

        public static String GetDisplayName(FontFamily aFamily, Typeface aTypeface, Boolean aIsSplitted)
        {
            return GetDisplayName(aFamily, aTypeface, aIsSplitted, CultureInfo.CurrentUICulture);
        }
        /// <summary>
        /// Appends the localized face name to the family name except in three cases. The face is
        /// null; the face is Normal weight, style and stretch and its English name is "Regular"; or
        /// the face is non-regular and the family was not split. For example, the Bold face of a
        /// split family becomes "Family Bold". Its "Regular" face stays "Family", but a Normal face
        /// with any other English name keeps that name even when the family is not split.
        /// </summary>
        public static String GetDisplayName(FontFamily aFamily, Typeface aTypeface, Boolean aIsSplitted, CultureInfo aCulture)
        {
            String lResult = GetFontFamilyDisplayName(aFamily, aCulture);
            if (aTypeface == null)
                return lResult;

            String lTypefaceName = GetTypefaceDisplayName(aTypeface, aCulture);
            // The English face name is used only for the "Regular" test, so the test does not
            // depend on the UI language.
            String lOriginalTypefaceName = GetTypefaceDisplayName(aTypeface, new CultureInfo("en-US"));
            if (aTypeface.Weight == FontWeights.Normal && aTypeface.Style == FontStyles.Normal && aTypeface.Stretch == FontStretches.Normal)
            {
                if (lOriginalTypefaceName == "Regular")
                    return lResult;
            }
            else
            if (!aIsSplitted)
                return lResult;

            lResult += " " + lTypefaceName;
            return lResult;
        }
        public override string ToString()
        {
            return fDisplayName;
        }

        /// <summary>
        /// Case-insensitive comparison of display names under the current UI culture.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            return String.Compare(this.DisplayName, (obj as RFontFamily).DisplayName, true, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Keeps only the part after the last '#' in the family's Source, then removes control
        /// characters below U+0020. For example, "a#b#Name" becomes "Name". A source without '#' is
        /// kept whole.
        /// </summary>
        public static String NormalizedSource(FontFamily aFamily)
        {
            String lResult = aFamily.Source;
            int i1 = lResult.LastIndexOf('#');
            if (i1 != -1)
            {
                lResult = lResult.Substring(i1 + 1);
            }
            lResult = Regex.Replace(lResult, @"[^\u0020-\uFFFF]", "");
            return lResult;
        }

        public static String GetFontFamilyDisplayName(FontFamily aFamily)
        {
            return GetFontFamilyDisplayName(aFamily, CultureInfo.CurrentUICulture);
        }
        /// <summary>
        /// An ArgumentException from the name lookup falls back to the normalized source. Any other
        /// exception goes to the caller.
        /// </summary>
        public static String GetFontFamilyDisplayName(FontFamily aFamily, CultureInfo aCulture)
        {
            try
            {
                return NameDictionaryHelper.GetDisplayName(aFamily.FamilyNames, aCulture);
            }
            catch (ArgumentException)
            {
                return NormalizedSource(aFamily);
            }
        }

        public static String GetTypefaceDisplayName(Typeface aTypeface)
        {
            return GetTypefaceDisplayName(aTypeface, CultureInfo.CurrentUICulture);
        }
        /// <summary>
        /// No fallback here: any exception from the lookup goes to the caller, such as the entry
        /// constructor.
        /// </summary>
        public static String GetTypefaceDisplayName(Typeface aTypeface, CultureInfo aCulture)
        {
            return NameDictionaryHelper.GetDisplayName(aTypeface.FaceNames, aCulture);
        }

        /// <summary>
        /// Returns null for a null collection. Otherwise it returns one entry per kept face of each
        /// family, sorted by display name. A disabled family gives one invalid entry with no face.
        /// A family whose faces are all filtered out gives no entry.
        /// </summary>
        public static List<RFontFamily> GetFontFamilies(ICollection<FontFamily> aFamilies)
        {
            if (aFamilies != null)
            {
                List<RFontFamily> lResult = new List<RFontFamily>(aFamilies.Count);
                List<Typeface> lList;
                ICollection<Typeface> lTypefaces;
                RFontFamily lNewRFontFamily;
                bool lSkip;
                Boolean lIsSplitted;

                foreach (var lFont in aFamilies)
                {
                    lList = new List<Typeface>(10);
                    // Created for every family, disabled or not, and reset so that kept faces
                    // never carry over between families.
                    if (DisabledFonts != null && DisabledFonts.Contains(NormalizedSource(lFont)))
                    {
                        lResult.Add(new RFontFamily(lFont, null, false, false));
                        continue;
                    }
                    lTypefaces = lFont.GetTypefaces();
                    foreach (Typeface tf in lTypefaces)
                    {
                        try
                        {
                            // Faces that WPF makes by simulating bold or oblique are never listed
                            // as entries.
                            if (tf.IsBoldSimulated)
                                continue;
                            if (tf.IsObliqueSimulated)
                                continue;
                        }
                        catch
                        {
                            // If reading the simulation flags throws, the family gets one invalid
                            // entry and its remaining faces are skipped. Faces kept before the
                            // failure are still added after the loop.
                            lResult.Add(new RFontFamily(lFont, null, false, false));
                            break;
                        }
                        // Bold, Italic and Bold Italic are dropped when a Normal-weight,
                        // Normal-style face of the same stretch exists, because that regular entry
                        // already covers them.
                        if (((tf.Weight == FontWeights.Bold && (tf.Style == FontStyles.Normal))
                                || (tf.Weight == FontWeights.Normal && tf.Style == FontStyles.Italic)
                                || (tf.Weight == FontWeights.Bold && tf.Style == FontStyles.Italic)))
                        {
                            lSkip = false;
                            foreach (Typeface tf1 in lTypefaces)
                            {
                                if (tf1.Stretch == tf.Stretch && tf1.Style == FontStyles.Normal && tf1.Weight == FontWeights.Normal)
                                {
                                    lSkip = true;
                                    break;
                                }
                            }
                            if (lSkip)
                                continue;
                        }
                        // Any italic face is dropped when a Normal-style face of the same weight
                        // and stretch exists. For example, with Regular, Bold, Italic, Bold
                        // Italic, Light and Light Italic, only Regular and Light are kept. Oblique
                        // faces do not count as italic and are kept.
                        if ((tf.Style == FontStyles.Italic))
                        {
                            lSkip = false;
                            foreach (Typeface tf1 in lTypefaces)
                            {
                                if ((tf1.Stretch == tf.Stretch && tf1.Weight == tf.Weight && tf1.Style == FontStyles.Normal))
                                {
                                    lSkip = true;
                                    break;
                                }
                            }
                            if (lSkip)
                                continue;
                        }
                        lList.Add(tf);
                    }

                    // With the six-face example above, two faces are kept, so both entries are
                    // split and read "Family" and "Family Light".
                    lIsSplitted = lList.Count > 1;
                    foreach (Typeface lTypeface in lList)
                    {
                        lNewRFontFamily = new RFontFamily(lFont, lTypeface, true, lIsSplitted);
                        lResult.Add(lNewRFontFamily);
                    }
                }
                lResult.Sort();
                return lResult;
            }
            return null;
        }

        /// <summary>
        /// The entry's Typeface must be non-null, because its stretch, style and weight select the
        /// group.
        /// </summary>
        public static List<Typeface> GetFamilyTypefaces(RFontFamily aFamily)
        {
            return GetFamilyTypefaces(aFamily.FontFamily, aFamily.Typeface.Stretch, aFamily.Typeface.Style, aFamily.Typeface.Weight, true);
        }
        public static List<Typeface> GetFamilyTypefaces(RFontFamily aFamily, bool aIncludeSimulations)
        {
            return GetFamilyTypefaces(aFamily.FontFamily, aFamily.Typeface.Stretch, aFamily.Typeface.Style, aFamily.Typeface.Weight, aIncludeSimulations);
        }
        public static List<Typeface> GetFamilyTypefaces(FontFamily aFamily, FontStretch aStretch, FontStyle aStyle, FontWeight aWeight)
        {
            return GetFamilyTypefaces(aFamily, aStretch, aStyle, aWeight, true);
        }
        /// <summary>
        /// Collects faces of the same stretch that belong with the requested style and weight.
        /// These are the exact face, and faces simulated from it or near it (added only when
        /// aIncludeSimulations is true). For a Normal/Normal request they also include the real
        /// bold, italic and bold-italic counterparts, and for a Normal-style request the italic
        /// face of the same weight. With simulations off, a Normal/Normal request returns the real
        /// regular, bold, italic and bold-italic faces of that stretch.
        /// </summary>
        public static List<Typeface> GetFamilyTypefaces(FontFamily aFamily, FontStretch aStretch, FontStyle aStyle, FontWeight aWeight, bool aIncludeSimulations)
        {
            ICollection<Typeface> lTypefaces = aFamily.GetTypefaces();
            List<Typeface> lResult = new List<Typeface>(lTypefaces.Count);
            if (aFamily != null)
            {
                foreach (Typeface tf in lTypefaces)
                {
                    if (tf.Stretch == aStretch)
                    {
                        // An exact match is added even if it is simulated, whatever
                        // aIncludeSimulations says.
                        if (tf.Style == aStyle && tf.Weight == aWeight)
                        {
                            lResult.Add(tf);
                        }
                        else if (tf.Weight == aWeight && tf.IsObliqueSimulated)
                        {
                            if (aIncludeSimulations)
                                lResult.Add(tf);
                        }
                        else if (tf.Style == aStyle && tf.IsBoldSimulated)
                        {
                            if (aIncludeSimulations)
                                lResult.Add(tf);
                        }
                        else if (tf.IsObliqueSimulated && tf.IsBoldSimulated)
                        {
                            if (aIncludeSimulations)
                                lResult.Add(tf);
                        }
                        else if (aWeight == FontWeights.Normal && aStyle == FontStyles.Normal &&
                                ((tf.Weight == FontWeights.Bold && tf.Style == FontStyles.Normal)
                                || (tf.Weight == FontWeights.Normal && tf.Style == FontStyles.Italic)
                                || (tf.Weight == FontWeights.Bold && tf.Style == FontStyles.Italic)
                                || (tf.Style == FontStyles.Normal && tf.IsBoldSimulated)
                                || (tf.Style == FontStyles.Italic && tf.IsBoldSimulated)
                                || (tf.Weight == FontWeights.Normal && tf.IsObliqueSimulated)
                                || (tf.Weight == FontWeights.Bold && tf.IsObliqueSimulated)))
                        {
                            // Simulated counterparts are left out when simulations are not wanted.
                            // Real ones are always added.
                            if (!aIncludeSimulations && (tf.IsBoldSimulated || tf.IsObliqueSimulated))
                                continue;
                            lResult.Add(tf);
                        }
                        else if (tf.Weight == aWeight && aStyle == FontStyles.Normal && tf.Style == FontStyles.Italic)
                        {
                            if (aIncludeSimulations || (!tf.IsBoldSimulated && !tf.IsObliqueSimulated))
                                lResult.Add(tf);
                        }
                        else if (tf.Weight == FontWeights.Bold && tf.IsBoldSimulated && aStyle == FontStyles.Normal && tf.Style == FontStyles.Italic)
                        {
                            if (aIncludeSimulations)
                                lResult.Add(tf);
                        }
                    }
                }
            }
            return lResult;
        }

        /// <summary>
        /// Converters are created lazily and cached once per thread. Any parse exception gives the
        /// Normal value instead of an error.
        /// </summary>
        [ThreadStatic]
        static FontStyleConverter fFontStyleConverter;
        public static FontStyle FontStyleParse(string aFontStyle)
        {
            try
            {
                if (fFontStyleConverter == null)
                    fFontStyleConverter = new FontStyleConverter();
                return (FontStyle)fFontStyleConverter.ConvertFromString(aFontStyle);
            }
            catch
            {
                return FontStyles.Normal;
            }
        }
        [ThreadStatic]
        static FontWeightConverter fFontWeightConverter;
        public static FontWeight FontWeightParse(string aFontWeight)
        {
            try
            {
                if (fFontWeightConverter == null)
                    fFontWeightConverter = new FontWeightConverter();
                return (FontWeight)fFontWeightConverter.ConvertFromString(aFontWeight);
            }
            catch
            {
                return FontWeights.Normal;
            }
        }
        [ThreadStatic]
        static FontStretchConverter fFontStretchConverter;
        public static FontStretch FontStretchParse(string aFontStretch)
        {
            try
            {
                if (fFontStretchConverter == null)
                    fFontStretchConverter = new FontStretchConverter();
                return (FontStretch)fFontStretchConverter.ConvertFromString(aFontStretch);
            }
            catch
            {
                return FontStretches.Normal;
            }
        }

        /// <summary>
        /// Uses the installed system font families and no custom folder.
        /// </summary>
        public static void Initialize()
        {
            Initialize(Fonts.SystemFontFamilies);
        }

        public static void Initialize(ICollection<FontFamily> aFontCollection)
        {
            Initialize(aFontCollection, (String)null);
        }

        /// <summary>
        /// Keeps only valid entries. Only the immediate subfolders of aCustomFontsDir are loaded as
        /// font locations, so fonts lying directly in that folder or in deeper folders are not
        /// read. A missing or empty path leaves just the system fonts.
        /// </summary>
        public static void Initialize(ICollection<FontFamily> aFontCollection, string aCustomFontsDir)
        {
            List<RFontFamily> systemFontFamilies = GetFontFamilies(aFontCollection);
            SystemFonts = new List<RFontFamily>(systemFontFamilies.Count);
            foreach (var fontFamily in systemFontFamilies)
            {
                if (fontFamily.IsValid)
                    SystemFonts.Add(fontFamily);
            }
            if (!(string.IsNullOrEmpty(aCustomFontsDir) || !System.IO.Directory.Exists(aCustomFontsDir)))
            {
                System.IO.DirectoryInfo lDirInfo = new System.IO.DirectoryInfo(aCustomFontsDir);
                System.IO.DirectoryInfo[] subDirs = lDirInfo.GetDirectories();
                foreach (System.IO.DirectoryInfo subDir in subDirs)
                {
                    var customFontFamilies = System.Windows.Media.Fonts.GetFontFamilies(subDir.FullName + System.IO.Path.DirectorySeparatorChar);
                    var customRFontFamilies = GetFontFamilies(customFontFamilies);
                    foreach (var customRFontFamily in customRFontFamilies)
                    {
                        if (customRFontFamily.IsValid)
                            SystemFonts.Add(customRFontFamily);
                    }
                }
            }

            // Sorted again because the custom entries were added after the sorted system list.
            SystemFonts.Sort();
        }
    }
}
