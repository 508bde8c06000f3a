/*
 * Reads SQL script text from ASP.NET global resources and hands it to the base class's
 * ParseScript, filling the common, MSSQL, Oracle and fb script lists once at construction.
 */
namespace Zendavio.Common.Data
{
    using System;
    using System.IO;
    using System.Resources;
    using System.Web;

    public class DBScriptListAspNetResourceData : DBScriptListResource
    {
        public DBScriptListAspNetResourceData(string aResourceFileName, string aResourcePrefix)
        {
            InitScripts(aResourceFileName, aResourcePrefix);
        }

        private void InitScripts(string aResourceFileName, string aResourcePrefix)
        {
            // Each resource key is the prefix plus a base-class file-name constant, and LoadScript
            // drops its extension before lookup.
            ParseScript(this.common, LoadScript(aResourceFileName, aResourcePrefix + cFileNameCommon));
            ParseScript(this.mssql, LoadScript(aResourceFileName, aResourcePrefix + cFileNameMSSQL));
            ParseScript(this.oracle, LoadScript(aResourceFileName, aResourcePrefix + cFileNameOracle));
            ParseScript(this.fb, LoadScript(aResourceFileName, aResourcePrefix + cFileNameFB));
        }

        private string LoadScript(string aResourceFileName, string aName)
        {
            try
            {
                // Convert.ToString turns a null result for an absent key into an empty string.
                return Convert.ToString(HttpContext.GetGlobalResourceObject(aResourceFileName, Path.GetFileNameWithoutExtension(aName)));
            }
            catch (MissingManifestResourceException)
            {
                // A missing resource file yields empty text rather than an exception.
                return string.Empty;
            }
        }
    }
}
