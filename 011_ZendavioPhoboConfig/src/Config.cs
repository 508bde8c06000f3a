/*
 * Static access to the program's settings through typed members over the Local and Central
 * settings objects. Most Local getters return a constant default whenever their section is null or
 * its Specified flag is false; the DontShow setters create the section and mark the flag, so later
 * reads use the stored value. Window and control values are kept as strings in Local.FormsConfig,
 * keyed by a form name and a dotted value name that GetValueName builds from the WPF or WinForms
 * parent chain; the typed GetFormConfig and SetFormConfig overloads convert to and from those
 * strings. Other members derive thumbnail sizes, pick culture-specific URLs, parse the
 * ';'-separated Central.InstallType and read a language id through the thread's database client.
 */
using System;
using System.Data;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Windows;

using Zendavio.Common.Data;
using Zendavio.Phobo.Serialization;

// The later version's configuration (ApplicationConfig.cs, kept out of the build as a second copy of
// 010 Config) joined into the program's Config: the members of ApplicationConfig that Config lacks
// and that the built B classes call, taken over from ApplicationConfig.cs.

namespace Zendavio.Phobo
{
    internal static partial class Config
    {
        /// <summary>
        /// Parsed from the text Local.Display.ThumbQuality by GetDisplayThumbQuality; when that
        /// text is missing the result is Optimized.
        /// </summary>
        public enum DisplayThumbQuality { Low, Medium, Optimized }

        /// <summary>
        /// Pairs of sizes per quality: GetThumbSize returns the first constant of a pair and
        /// GetThumbSizeFixed the second, so Optimized gives 0 from the first and 300 from the
        /// second.
        /// </summary>
        public const int cThumbnailsSizeLow = 300;
        public const int cThumbnailsSizeFixedLow = 110;
        public const int cThumbnailsSizeMedium = 600;
        public const int cThumbnailsSizeFixedMedium = 300;
        public const int cThumbnailsSizeOptimized = 0;
        public const int cThumbnailsSizeFixedOptimized = 300;

        public static System.Drawing.Color cBackgroundColor = System.Drawing.Color.FromArgb(238, 243, 250);
        public static System.Drawing.Color cWizardBackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
        // A property, not a field as in ApplicationConfig: the program loads Config under Mono,
        // where the WPF types do not load.
        public static System.Windows.Media.Brush cBackgroundBrush
        {
            // Each read builds a new brush, so callers never share one instance.
            get { return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(238, 243, 250)); }
        }
        public static System.Drawing.Size cDragBitmapSize = new System.Drawing.Size(200, 200);
        public static bool gShowDebugInfo = false;

        private const bool cDef_DontShowImageCopyWarning = false;
        private const bool cDef_DontShowImageCopyWarningRemovable = false;
        private const bool cDef_DontShowDontShowPublishWizard = false;
        private const bool cDef_DontShowPublicationChangeProduct = false;
        private const bool cDef_DontShowPublicationChangeFormat = false;
        private const bool cDef_DontShowPublicationChangePageCount = false;
        private const bool cDef_DontShowPublicationChangeDesign = false;
        /// <summary>
        /// Prefixes that InstallType_Color, InstallType_Brush and InstallType_Name look for at the
        /// start of the ';'-separated items of Central.InstallType.
        /// </summary>
        private const string cITColor = "Color:";
        private const string cITName = "Name:";
        /// <summary>
        /// Starts locked and is read and written through BackgroundLocked; none of the code here
        /// saves it into Local.
        /// </summary>
        private static bool fBackgroundLocked = true;

        // defaults

        private const bool cDef_AllwaysCopyImages = true;

        /// <summary>
        /// Used by the snapping properties at the end of the class whenever the Editor section is
        /// missing or the matching Specified flag is false.
        /// </summary>
        private const bool cDef_DefaultSnappingOn = true;
        private const bool cDef_SnappingInSelectionSpace = true;
        private const int cDef_SnappingSensitivity = 6;
        private const int cDef_SnappingSensitivityAngle = 3;

        /// <summary>
        /// Looks up the id of the current UI culture through the thread's DBClient and returns -1
        /// when the query yields no row; if several rows match, only the first is read.
        /// </summary>
        public static int Read_Local_lngID()
        {
            // identita ma zadano jazyk
            DBClient.ThreadDBClient.AssignQueryCommandText(@"Select lngID by lngISOCode");
            // The full culture name is bound, for example en-US, not only the two-letter language.
            DBClient.ThreadDBClient.Query.Parameters.Add("lngISOCode", Thread.CurrentThread.CurrentUICulture.Name);
            // The using block closes the reader on both return paths.
            using (IDataReader reader = DBClient.ThreadDBClient.Query.ExecuteReader())
            {
                if (!reader.Read())
                {
                    // nenalezen jazyk pro zobrazeni
                    return -1;
                }
                // Convert.ToInt32 throws if the column holds DBNull or text that is not a number.
                return Convert.ToInt32(reader["lngID"]);
            }
        }

        /// <summary>
        /// Case-sensitive Enum.Parse: 'Low' works but 'low' throws. A numeric string also parses,
        /// so '1' gives Medium and '7' gives an undefined value that the switches below treat as
        /// Optimized. The value is read afresh on each call, so a change to Local.Display applies
        /// at the next read.
        /// </summary>
        public static DisplayThumbQuality GetDisplayThumbQuality()
        {
            // A value that is not a DisplayThumbQuality name makes Enum.Parse throw, and a missing
            // value means Optimized. Bool.Parse in the next getter also throws on text other than
            // true or false.
            return (Local.Display == null || string.IsNullOrEmpty(Local.Display.ThumbQuality)) ? DisplayThumbQuality.Optimized : (DisplayThumbQuality)Enum.Parse(typeof(DisplayThumbQuality), Local.Display.ThumbQuality);
        }

        /// <summary>
        /// A missing value means true here, while GetDisplayAnimateWindows treats it as false;
        /// bool.Parse ignores case and surrounding spaces, so ' TRUE ' gives true.
        /// </summary>
        public static bool GetUseColorProfiles()
        {
            return (Local.Display == null || string.IsNullOrEmpty(Local.Display.UseColorProfiles)) ? true : bool.Parse(Local.Display.UseColorProfiles);
        }

        public static int GetThumbSize()
        {
            DisplayThumbQuality quality = GetDisplayThumbQuality(); 
            // Low gives 300, Medium 600, and Optimized or any undefined value falls to the default
            // branch and gives 0.
            switch (quality)
            {
                case DisplayThumbQuality.Low:
                    return cThumbnailsSizeLow;
                case DisplayThumbQuality.Medium:
                    return cThumbnailsSizeMedium;
                default: // DisplayThumbQuality.Optimized
                    return cThumbnailsSizeOptimized;
            }
        }

        public static int GetThumbSizeFixed()
        {
            // Same choice as GetThumbSize but over the fixed sizes: Low 110, Medium 300, anything
            // else 300.
            DisplayThumbQuality quality = GetDisplayThumbQuality();
            switch (quality)
            {
                case DisplayThumbQuality.Low:
                    return cThumbnailsSizeFixedLow;
                case DisplayThumbQuality.Medium:
                    return cThumbnailsSizeFixedMedium;
                default: // DisplayThumbQuality.Optimized
                    return cThumbnailsSizeFixedOptimized;
            }
        }

        /// <summary>
        /// Updates Local.WebCredentials in memory, creating it when missing, and returns true only
        /// if the email, the store flag or the stored password differs from before. Example: with
        /// the same email, aStorePassword false and no password on record, nothing changes and
        /// false is returned. Creating the empty credentials object by itself does not set changed.
        /// </summary>
        public static bool StoreWebCredentials(string aEmail, bool aStorePassword, string aPassword)
        {
            bool changed = false;

            // email
            if (Local.WebCredentials == null)
            {
                Local.WebCredentials = new LocalConfigWebCredentials();
                
            }
            if (aEmail != Local.WebCredentials.Email)
            {
                Local.WebCredentials.Email = aEmail;
                changed = true;
            }

            // store password
            if (Local.WebCredentials.StorePassword != aStorePassword) 
            { 
                Local.WebCredentials.StorePassword = aStorePassword;
                // The Specified flag follows the store flag, so turning storing off also clears
                // StorePasswordSpecified.
                Local.WebCredentials.StorePasswordSpecified = aStorePassword;
                changed = true;
            }

            // password
            if (aStorePassword)
            {
                // The password is written only while storing is on; an equal password leaves
                // changed as it was.
                if (Local.WebCredentials.Password != aPassword)
                {
                    Local.WebCredentials.Password = aPassword;
                    changed = true;
                }
            }
            else
            {
                // Turning storing off drops any saved password, whatever aPassword holds; a
                // password that is already null or empty counts as cleared and reports no change.
                if (!string.IsNullOrEmpty(Local.WebCredentials.Password))
                {
                    Local.WebCredentials.Password = null;
                    changed = true;
                }
            }

            return changed;
        }

        public static bool GetDisplayAnimateWindows()
        {
            // A missing value means false; text other than true or false makes bool.Parse throw.
            return (Local.Display == null || string.IsNullOrEmpty(Local.Display.AnimateWindows)) ? false : bool.Parse(Local.Display.AnimateWindows);
        }

        #region Generic form configuration settings save/restore

        /// <summary>
        /// Linear search by exact, case-sensitive name; with duplicate names the first entry wins,
        /// and null comes back when nothing matches or the array is null.
        /// </summary>
        public static LocalConfigForms GetLocalConfigForms(string aName)
        {
            if (Local.FormsConfig != null)
            {
                foreach (LocalConfigForms lcf in Local.FormsConfig)
                {
                    if (lcf.Name == aName)
                    {
                        return lcf;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Each new name grows the array by one, so every creation copies the whole array; the new
        /// entry has only its Name set and no Values.
        /// </summary>
        public static LocalConfigForms GetOrCreateLocalConfigForms(string aName)
        {
            LocalConfigForms lcf = GetLocalConfigForms(aName);
            if (lcf == null)
            {
                if (Local.FormsConfig == null)
                {
                    Local.FormsConfig = new LocalConfigForms[0];
                }
                // Array.Resize replaces Local.FormsConfig with a larger copy, which is why the
                // field is passed by ref; the new last slot is filled right after.
                Array.Resize(ref Local.FormsConfig, Local.FormsConfig.Length + 1);
                lcf = new LocalConfigForms();
                lcf.Name = aName;
                Local.FormsConfig[Local.FormsConfig.Length - 1] = lcf;
            }
            return lcf;
        }

        public static LocalConfigFormsValues GetLocalConfigFormsValues(LocalConfigForms aConfigForms, string aValueName)
        {
            if (aConfigForms != null && aConfigForms.Values != null)
            {
                // Same lookup rules as GetLocalConfigForms: first exact match, null when the entry
                // or its Values array is null.
                foreach (LocalConfigFormsValues lcfv in aConfigForms.Values)
                {
                    if (lcfv.Name == aValueName)
                    {
                        return lcfv;
                    }
                }
            }
            return null;
        }

        public static LocalConfigFormsValues GetOrCreateLocalConfigFormsValues(LocalConfigForms aConfigForms, string aValueName)
        {
            LocalConfigFormsValues lcfv = GetLocalConfigFormsValues(aConfigForms, aValueName);
            if (lcfv == null)
            {
                // A null form entry always reaches this throw, because the lookup above returns
                // null for it.
                if (aConfigForms == null)
                {
                    throw new ApplicationException("GetOrCreateLocalConfigFormsValues - unassigned LocalConfigForms");
                }
                if (aConfigForms.Values == null)
                {
                    aConfigForms.Values = new LocalConfigFormsValues[0];
                }
                // Grows Values by one and places the new entry, holding only its Name, in the last
                // slot.
                Array.Resize(ref aConfigForms.Values, aConfigForms.Values.Length + 1);
                lcfv = new LocalConfigFormsValues();
                lcfv.Name = aValueName;
                aConfigForms.Values[aConfigForms.Values.Length - 1] = lcfv;
            }
            return lcfv;
        }

        /// <summary>
        /// Builds the storage key for a WPF element. Inside a WPF window the form name is the
        /// window's Name and the value name is aName prefixed by the window's Name: element inside
        /// window wMain with aName Width gives form wMain and value wMain.Width, while the window
        /// itself gives just Width.
        /// </summary>
        private static bool GetValueName(FrameworkElement aElement, string aName, out string aFormName, out string aValueName)
        {
            string vname = aName;
            Window win = Window.GetWindow(aElement);

            // No WPF window: the element is taken to sit inside a WinForms control, so the code
            // walks the logical parents collecting UserControl names and then hands over to the
            // WinForms overload.
            if (win == null)
            {
                // try found parent window using Form ==> Control host and ElementHost control
                aFormName = "";
                aValueName = aName;

                // pokusit se najout ucUserControl od ktereho se s posledni
                // editovanou casti jmena vyskoci na WinForms okno
                System.Windows.Controls.UserControl winFormUserControl = null;

                // Starts from the element's own name; element txt in UserControl ucA with aName
                // Zoom builds txt.Zoom, then ucA.txt.Zoom when the walk reaches ucA.
                string childName = aElement.Name + "." + aName;
                // Follows Parent only while it is a FrameworkElement. winFormUserControl ends as
                // the highest UserControl that still had such a parent when it was checked; a
                // UserControl at the very top of the walk is not recorded.
                while (aElement.Parent != null && aElement.Parent is FrameworkElement)
                {
                    if (aElement is System.Windows.Controls.UserControl)
                    {
                        winFormUserControl = (System.Windows.Controls.UserControl)aElement;
                    }
                    aElement = (FrameworkElement)aElement.Parent;
                    if (aElement is System.Windows.Controls.UserControl)
                    {
                        childName = aElement.Name + '.' + childName; // pro ujasneni override nazvu prvku, napriklad tileEditorie
                    }
                }

                // Without a UserControl there is no way to reach the WinForms side, so no key is
                // built and callers fall back to their defaults.
                if (winFormUserControl == null)
                {
                    return false;
                }

                // The HwndSource of that UserControl gives its native window handle, from which
                // Control.FromChildHandle finds the WinForms control holding it.
                System.Windows.Interop.HwndSource hwndSource = System.Windows.PresentationSource.FromVisual(winFormUserControl) as System.Windows.Interop.HwndSource;
                if (hwndSource == null)
                {
                    return false;
                }
                System.Windows.Forms.Control winFormhostedControl = System.Windows.Forms.Control.FromChildHandle(hwndSource.Handle);
                // Recurses into the WinForms overload with the host's parent and the dotted name
                // collected so far, which adds the host-side names and the Form's Name; if the
                // host or its parent is null the result is false and aFormName stays empty.
                return winFormhostedControl != null && winFormhostedControl.Parent != null && GetValueName(winFormhostedControl.Parent, childName, out aFormName, out aValueName);
            }

            if (win != aElement)
            {
                vname = win.Name + '.' + vname;
            }

            aFormName = win.Name;
            aValueName = vname;
            return true;
        }

        /// <summary>
        /// Builds the key for a WinForms control. TextBox txtA in UserControl ucB on form frmMain
        /// with aName Width gives form frmMain and value ucB.txtA.Width; parents that are not
        /// UserControls, such as panels, add nothing, and the form itself passes aName unchanged.
        /// </summary>
        private static bool GetValueName(System.Windows.Forms.Control aControl, string aName, out string aFormName, out string aValueName)
        {
            string vname = aName;
            // FindForm returns null for a control not yet placed on a form, so its values can be
            // neither stored nor read until then.
            System.Windows.Forms.Form frm = aControl.FindForm();

            if (frm == null)
            {
                aFormName = "";
                aValueName = aName;
                return false; // nelze najit okno
            }

            if (frm != aControl)
            {
                vname = aControl.Name + '.' + vname;
                for (System.Windows.Forms.Control ctrl = aControl.Parent; ctrl != null && frm != ctrl; ctrl = ctrl.Parent)
                {
                    if (ctrl is System.Windows.Forms.UserControl)
                    {
                        vname = ctrl.Name + '.' + vname; // pro ujasneni override nazvu prvku, napriklad tileEditorie
                    }
                }
            }

            aFormName = frm.Name;
            aValueName = vname;
            return true;
        }

        /// <summary>
        /// Nothing is stored when no key can be built; otherwise the form and value entries are
        /// created as needed and the value overwritten.
        /// </summary>
        public static void SetFormConfig(FrameworkElement aElement, string aValueName, string aValue)
        {
            string formName;
            string valueName = "";
            if (GetValueName(aElement, aValueName, out formName, out valueName))
            {
                LocalConfigForms lcf = GetOrCreateLocalConfigForms(formName);
                LocalConfigFormsValues lcfv = GetOrCreateLocalConfigFormsValues(lcf, valueName);
                lcfv.Value = aValue;
            }
        }

        public static void SetFormConfig(FrameworkElement aElement, string aValueName, double aValue)
        {
            // double.ToString follows the current culture, so 1.5 is stored as 1,5 under a
            // comma-decimal culture.
            SetFormConfig(aElement, aValueName, aValue.ToString());
        }

        public static void SetFormConfig(FrameworkElement aElement, string aValueName, bool aValue)
        {
            // Booleans are stored as '1' or '0', the form the bool GetFormConfig overloads read
            // back.
            string sVal = "0";
            if (aValue)
            {
                sVal = "1";
            }
            SetFormConfig(aElement, aValueName, sVal);
        }

        /// <summary>
        /// Returns aCurrValue whenever no key can be built or no entry exists; an entry that exists
        /// is returned as stored, even when its Value is null.
        /// </summary>
        public static string GetFormConfig(FrameworkElement aElement, string aValueName, string aCurrValue)
        {
            string formName;
            string valueName = "";
            if (!GetValueName(aElement, aValueName, out formName, out valueName))
            {
                return aCurrValue;
            }

            LocalConfigForms lcf = GetLocalConfigForms(formName);

            if (lcf == null)
            {
                return aCurrValue;
            }

            LocalConfigFormsValues lcfv = GetLocalConfigFormsValues(lcf, valueName);

            if (lcfv == null)
            {
                return aCurrValue;
            }
            return lcfv.Value;
        }

        public static int GetFormConfig(FrameworkElement aElement, string aValueName, int aCurrValue)
        {
            // The empty default makes a missing entry fail int.TryParse and fall back to
            // aCurrValue; parsing uses the current culture.
            string sVal = GetFormConfig(aElement, aValueName, "");
            int val;
            return int.TryParse(sVal, out val) ? val : aCurrValue;
        }

        public static bool GetFormConfig(FrameworkElement aElement, string aValueName, bool aCurrValue)
        {
            string sVal = GetFormConfig(aElement, aValueName, "");
            // Only an empty result keeps aCurrValue; any other text but '1', 'true' included,
            // reads as false.
            return sVal == "" ? aCurrValue : sVal == "1";
        }

        public static void SetFormConfig(System.Windows.Forms.Control aControl, string aValueName, string aValue)
        {
            string formName;
            string valueName = "";
            // Same flow as the WPF overload: no key, no write; otherwise entries are created on
            // demand and the value replaced.
            if (GetValueName(aControl, aValueName, out formName, out valueName))
            {
                LocalConfigForms lcf = GetOrCreateLocalConfigForms(formName);
                LocalConfigFormsValues lcfv = GetOrCreateLocalConfigFormsValues(lcf, valueName);
                lcfv.Value = aValue;
            }
        }

        public static void SetFormConfig(System.Windows.Forms.Control aControl, string aValueName, int aValue)
        {
            SetFormConfig(aControl, aValueName, aValue.ToString());
        }

        public static void SetFormConfig(System.Windows.Forms.Control aControl, string aValueName, bool aValue)
        {
            string sVal = "0";
            if (aValue)
            {
                sVal = "1";
            }
            SetFormConfig(aControl, aValueName, sVal);
        }

        public static void SetFormConfig(System.Windows.Forms.Control aControl, string aValueName, System.Drawing.Point aValue)
        {
            // Stored as 'X,Y', for example (120, -40) becomes '120,-40', which the Point getter
            // splits on the comma.
            SetFormConfig(aControl, aValueName, aValue.X.ToString() + "," + aValue.Y.ToString());
        }

        public static string GetFormConfig(System.Windows.Forms.Control aControl, string aValueName, string aCurrValue)
        {
            string formName;
            string valueName = "";
            // Same fallbacks as the WPF string getter: aCurrValue when no key, no form entry or no
            // value entry exists.
            if (!GetValueName(aControl, aValueName, out formName, out valueName))
            {
                return aCurrValue;
            }
            LocalConfigForms lcf = GetLocalConfigForms(formName);
            if (lcf == null)
            {
                return aCurrValue;
            }
            LocalConfigFormsValues lcfv = GetLocalConfigFormsValues(lcf, valueName);
            if (lcfv == null)
            {
                return aCurrValue;
            }
            return lcfv.Value;
        }

        public static int GetFormConfig(System.Windows.Forms.Control aControl, string aValueName, int aCurrValue)
        {
            string sVal = GetFormConfig(aControl, aValueName, "");
            int val;
            // A stored value that is not an integer, such as '1,5', gives aCurrValue.
            return int.TryParse(sVal, out val) ? val : aCurrValue;
        }

        public static bool GetFormConfig(System.Windows.Forms.Control aControl, string aValueName, bool aCurrValue)
        {
            string sVal = GetFormConfig(aControl, aValueName, "");
            // As in the WPF overload, only an empty result keeps aCurrValue and only '1' means
            // true.
            return sVal == "" ? aCurrValue : sVal == "1";
        }

        public static System.Drawing.Point GetFormConfig(System.Windows.Forms.Control aControl, string aValueName, System.Drawing.Point aCurrValue)
        {
            string sVal = GetFormConfig(aControl, aValueName, "");
            string[] aVals = sVal.Split(new char[] { ',' });
            int x, y;
            // Needs exactly two integer parts: '120,-40' gives (120, -40), while an empty string,
            // '5' or '1,2,3' returns aCurrValue.
            if (aVals.Length == 2 && int.TryParse(aVals[0], out x) && int.TryParse(aVals[1], out y))
            {
                return new System.Drawing.Point(x, y);
            }
            return aCurrValue;
        }

        public static string CustomFontsDir
        {
            get { return Path.Combine(rootConfigutationDirectoryName, "Fonts"); }
        }

        #endregion

        #region LocalConfig

        // Image

        public static bool AllwaysCopyImages
        {
            // The stored flag counts only when the Image section exists and AllwaysCopySpecified
            // is set; otherwise images are copied by default.
            get { return (Local.Image == null || !Local.Image.AllwaysCopySpecified)? cDef_AllwaysCopyImages : Local.Image.AllwaysCopy; }
        }

        public static string Central_PublishedBooksUrl
        {
            get
            {
                // Picks the entry whose Culture equals the current UI culture name; failing that,
                // the last entry matching Central.ClientConfig.DefaultLanguage, else the first
                // entry. Example: entries en-US and cs-CZ, UI de-DE, default cs-CZ give the cs-CZ
                // URL. An empty list throws at index 0.
                string defaultUrl = Central.PublishedBooksUrl[0].Value;
                foreach (CentralConfigPublishedBooksUrl url in Central.PublishedBooksUrl)
                {
                    if (url.Culture == CultureInfo.CurrentUICulture.Name)
                    {
                        return url.Value;
                    }
                    else if (url.Culture == Central.ClientConfig.DefaultLanguage)
                    {
                        defaultUrl = url.Value;
                    }
                }
                return defaultUrl;
            }

        }

        public static bool RajceVisible
        {
            // Always false, whatever the settings hold.
            get { return false; }
        }

        public static bool DontShowPublishWizard
        {
            // Default when the DontShow section is missing or the flag is unspecified; the setter
            // creates the section and marks the flag specified, so even a stored false is kept as
            // an explicit value.
            get { return (Local.DontShow == null || !Local.DontShow.ShowPublishWizardSpecified) ? cDef_DontShowDontShowPublishWizard : Local.DontShow.ShowPublishWizard; }
            set
            {
                if (Local.DontShow == null)
                {
                    Local.DontShow = new LocalConfigDontShow();
                }
                Local.DontShow.ShowPublishWizard = value;
                Local.DontShow.ShowPublishWizardSpecified = true;
            }
        }

        public static bool DontShowPublicationChangeProduct
        {
            // Same default and setter rules as DontShowPublishWizard.
            get { return (Local.DontShow == null || !Local.DontShow.PublicationChangeProductSpecified) ? cDef_DontShowPublicationChangeProduct : Local.DontShow.PublicationChangeProduct; }
            set
            {
                if (Local.DontShow == null)
                {
                    Local.DontShow = new LocalConfigDontShow();
                }
                Local.DontShow.PublicationChangeProduct = value;
                Local.DontShow.PublicationChangeProductSpecified = true;
            }
        }

        public static bool DontShowPublicationChangeFormat
        {
            // Same default and setter rules as DontShowPublishWizard.
            get { return (Local.DontShow == null || !Local.DontShow.PublicationChangeFormatSpecified) ? cDef_DontShowPublicationChangeFormat : Local.DontShow.PublicationChangeFormat; }
            set
            {
                if (Local.DontShow == null)
                {
                    Local.DontShow = new LocalConfigDontShow();
                }
                Local.DontShow.PublicationChangeFormat = value;
                Local.DontShow.PublicationChangeFormatSpecified = true;
            }
        }

        public static bool DontShowPublicationChangePageCount
        {
            // Same default and setter rules as DontShowPublishWizard.
            get { return (Local.DontShow == null || !Local.DontShow.PublicationChangePageCountSpecified) ? cDef_DontShowPublicationChangePageCount : Local.DontShow.PublicationChangePageCount; }
            set
            {
                if (Local.DontShow == null)
                {
                    Local.DontShow = new LocalConfigDontShow();
                }
                Local.DontShow.PublicationChangePageCount = value;
                Local.DontShow.PublicationChangePageCountSpecified = true;
            }
        }

        public static bool DontShowPublicationChangeDesign
        {
            // Same default and setter rules as DontShowPublishWizard.
            get { return (Local.DontShow == null || !Local.DontShow.PublicationChangeDesignSpecified) ? cDef_DontShowPublicationChangeDesign : Local.DontShow.PublicationChangeDesign; }
            set
            {
                if (Local.DontShow == null)
                {
                    Local.DontShow = new LocalConfigDontShow();
                }
                Local.DontShow.PublicationChangeDesign = value;
                Local.DontShow.PublicationChangeDesignSpecified = true;
            }
        }

        public static string CentralDatabaseFilename
        {
            // Keeps only the file name of Local.Database.DatabaseName and puts it under
            // centralConfigutationDirectoryName, so a stored D:\x\data.db becomes data.db in that
            // directory.
            get { return Path.Combine(centralConfigutationDirectoryName, Path.GetFileName(Local.Database.DatabaseName)); }
        }

        public static bool BackgroundLocked
        {
            get { return fBackgroundLocked; }
            set { fBackgroundLocked = value; }
        }

        public static System.Drawing.Color InstallType_Color(System.Drawing.Color aColor)
        {
            // Uses the first item that starts with 'Color:' and reads the rest as hex into an int
            // passed to Color.FromArgb, whose top byte is alpha: 'Color:FF3366CC' gives an opaque
            // color, while six digits such as '3366CC' leave alpha at 0. Text that is not hex
            // returns aColor at once, without looking at later items.
            string[] items = Central.InstallType.Split(new char[] { ';' });
            foreach (string item in items)
            {
                if (item.IndexOf(cITColor) == 0)
                {
                    string colorRGB = item.Remove(0, cITColor.Length);
                    int colord;
                    if (!int.TryParse(colorRGB, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out colord))
                    {
                        return aColor;
                    }
                    else
                    {
                        return System.Drawing.Color.FromArgb(colord);
                    }
                }
            }
            return aColor;
        }

        public static System.Windows.Media.SolidColorBrush InstallType_Brush()
        {
            // Reads the same 'Color:' item but keeps only the low three bytes as red, green and
            // blue and always builds an opaque brush; a missing item or text that is not hex gives
            // null.
            string[] items = Central.InstallType.Split(new char[] { ';' });
            foreach (string item in items)
            {
                if (item.IndexOf(cITColor) == 0)
                {
                    string colorRGB = item.Remove(0, cITColor.Length);
                    int colord = 0;
                    if (!int.TryParse(colorRGB, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out colord))
                    {
                        return null;
                    }
                    // Each mask keeps one byte: for FF3366CC, b is CC, g 66 and r 33. The
                    // arithmetic shift of a negative value does no harm because only the low byte
                    // is kept.
                    byte b = (byte)(colord & 0xFF);
                    colord = colord >> 8; // !!! byte -> int
                    byte g = (byte)(colord & 0xFF);
                    colord = colord >> 8; // !!! byte -> int
                    byte r = (byte)(colord & 0xFF);

                    System.Windows.Media.Color brColor = System.Windows.Media.Color.FromRgb(r, g, b);
                    return new System.Windows.Media.SolidColorBrush(brColor);
                }
            }
            return null;
        }

        public static string InstallType_Name()
        {
            // Returns the text after the first 'Name:' item, so 'Color:FF3366CC;Name:Abc' gives
            // 'Abc'; an empty string when no item starts with 'Name:'.
            string[] items = Central.InstallType.Split(new char[] { ';' });
            foreach (string item in items)
            {
                if (item.IndexOf(cITName) == 0)
                {
                    return item.Remove(0, cITName.Length);
                }
            }
            return "";
        }

        public static bool DontShowImageCopyWarning
        {
            // Same default and setter rules as DontShowPublishWizard, for the image copy warning.
            get { return (Local.DontShow == null || !Local.DontShow.ImageCopyWarningSpecified) ? cDef_DontShowImageCopyWarning : Local.DontShow.ImageCopyWarning; }
            set
            {
                if (Local.DontShow == null)
                {
                    Local.DontShow = new LocalConfigDontShow();
                }
                Local.DontShow.ImageCopyWarning = value;
                Local.DontShow.ImageCopyWarningSpecified = true;
            }
        }

        public static bool DontShowImageCopyWarningRemovable
        {
            // Same default and setter rules as DontShowPublishWizard, for the removable-media
            // variant of the warning.
            get { return (Local.DontShow == null || !Local.DontShow.ImageCopyWarningRemovableSpecified) ? cDef_DontShowImageCopyWarningRemovable : Local.DontShow.ImageCopyWarningRemovable; }
            set
            {
                if (Local.DontShow == null)
                {
                    Local.DontShow = new LocalConfigDontShow();
                }
                Local.DontShow.ImageCopyWarningRemovable = value;
                Local.DontShow.ImageCopyWarningRemovableSpecified = true;
            }
        }

        public static string WPFFontsXmlFileName
        {
            get { return Path.Combine(rootConfigutationDirectoryName, "WPFFonts.xml"); }
        }

        public static string WPFFontsLogFileName
        {
            get { return Path.Combine(rootConfigutationDirectoryName, "WPFFonts.log"); }
        }

        public static string WPFFontsExeFileName
        {
            // Placed next to the running executable, unlike the two WPFFonts files above, which
            // sit in the configuration directory.
            get { return Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "WPFFonts.exe"); }
        }

        public static string Central_DesignsUrl
        {
            get
            {
                // Same choice as Central_PublishedBooksUrl: current UI culture first, then the
                // last default-language entry, then the first entry; an empty list throws at index
                // 0.
                string defaultUrl = Central.DesignsUrl[0].Value;
                foreach (CentralConfigDesignsUrl url in Central.DesignsUrl)
                {
                    if (url.Culture == CultureInfo.CurrentUICulture.Name)
                    {
                        return url.Value;
                    }
                    else if (url.Culture == Central.ClientConfig.DefaultLanguage)
                    {
                        defaultUrl = url.Value;
                    }
                }
                return defaultUrl;
            }

        }

        #endregion

        #region LocalConfig: Editor settings

        public static bool DefaultSnappingOn
        {
            // Editor snapping values count only when the Editor section exists and the matching
            // Specified flag is set; otherwise the constants apply: snapping on, sensitivity 6,
            // angle sensitivity 3, selection-space snapping on.
            get { return (Local.Editor == null || !Local.Editor.Snapping_DefaultOnSpecified) ? cDef_DefaultSnappingOn : Local.Editor.Snapping_DefaultOn; }
        }

        public static int SnappingSensitivity
        {
            get { return (Local.Editor == null || !Local.Editor.Snapping_SensitivitySpecified) ? cDef_SnappingSensitivity : Local.Editor.Snapping_Sensitivity; }
        }

        public static int SnappingSensitivityAngle
        {
            get { return (Local.Editor == null || !Local.Editor.Snapping_SensitivityAngleSpecified) ? cDef_SnappingSensitivityAngle : Local.Editor.Snapping_SensitivityAngle; }
        }

        public static bool SnappingInSelectionSpace
        {
            get { return (Local.Editor == null || !Local.Editor.Snapping_SelectionSpaceSpecified) ? cDef_SnappingInSelectionSpace : Local.Editor.Snapping_SelectionSpace; }
        }

        #endregion
    }
}
