namespace Zendavio.BrimeRel
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows.Markup;
    using System.Windows.Media;

    /// <summary>
    /// Picks the name for a culture from a WPF font family or typeface name dictionary.
    /// </summary>
    public static class NameDictionaryHelper
    {
        /// <summary>
        /// Tries aCulture, then its parent cultures, then English, then the first name in the
        /// dictionary. An empty dictionary throws ArgumentException.
        /// </summary>
        public static string GetDisplayName(LanguageSpecificStringDictionary aNames, CultureInfo aCulture)
        {
            string lName;
            for (CultureInfo lCulture = aCulture; lCulture != null && !lCulture.Equals(CultureInfo.InvariantCulture); lCulture = lCulture.Parent)
            {
                if (aNames.TryGetValue(XmlLanguage.GetLanguage(lCulture.IetfLanguageTag), out lName))
                {
                    return lName;
                }
            }
            if (aNames.TryGetValue(XmlLanguage.GetLanguage("en-us"), out lName))
            {
                return lName;
            }
            foreach (KeyValuePair<XmlLanguage, string> lPair in aNames)
            {
                return lPair.Value;
            }
            throw new ArgumentException("The name dictionary is empty.", "aNames");
        }
    }
}
