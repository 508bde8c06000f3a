/*
 * Static configuration store that finds a shared all-users folder and a per-user folder from the
 * SystemName app setting. It lazily deserializes Central.cfg and Local.cfg with XmlSerializer and
 * exposes their values as typed properties with built-in defaults. Initialize must run first,
 * because every path property combines one of the two folder names it sets; it then seeds the
 * per-user folder with defaults and pushes culture, web, editor and font settings into other
 * components. Setters and the form-layout helpers change only the in-memory LocalConfig, and only
 * LocalUpdate rewrites Local.cfg. Choosing a UserIdentity creates that identity's folders.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using System.Globalization;
using System.Threading;
using System.Configuration;
using System.Drawing;
using System.Windows;
using System.Windows.Media;

using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Controls;
using Zendavio.Phobo.Replication;
using Zendavio.Phobo.Serialization;
using Zendavio.LorsaVan;
using Zendavio.BrimeRel;
using Zendavio.PhoboSvc.NetTransfer;

// Callavia configuration

namespace Zendavio.Phobo.Config
{
    /// <summary>
    /// All members are static, so the loaded configurations, the chosen identity and the derived
    /// folder names exist once per process, and every caller sees the same instances.
    /// </summary>
    public static class ApplicationConfig
    {
        /// <summary>
        /// The company and product names are the first and last segments of the relative folder
        /// path that Initialize builds for both configuration roots.
        /// </summary>
        private const string cCompanyName = "Zendavio";
        private const string cProductName = "CallaVia";
        private const string cDatabaseScriptResourceName = "Zendavio.Phobo.sql.Database.sql";
        /// <summary>
        /// Central.cfg is only read from the shared folder and is never written here.
        /// </summary>
        private const string cCentralConfigFileName = "Central.cfg";
        /// <summary>
        /// Local.cfg exists in both folders: the shared copy is the default that
        /// FirstTimeConfiguration copies and that Local falls back to, and the per-user copy is the
        /// one that is loaded and rewritten.
        /// </summary>
        private const string cLocalConfigFileName = "Local.cfg";
        /// <summary>
        /// GetInstallationCulture deserializes this file as Packages to learn the UI culture of the
        /// install.
        /// </summary>
        private const string cPackagesFileName = "PackageVersion.xml";
        /// <summary>
        /// Folder name under the system temp directory that UpdaterPath returns.
        /// </summary>
        private const string cUpdaterDir = "5DBEBAD6B46A4144B421F42B7780BDB0";
        public const int cPublicationPagePixelHeight = 84;
        public const int cPageTemplatePixelHeight = 84;
        public const int cPublicationPixelHeightFixed = 84;
        public const int cPublicationPixelHeight = 420;
        public const int cPublicationTileHeight = 118;
        /// <summary>
        /// Thumbnail sizes for each DisplayThumbQuality: GetThumbSize picks from the plain set and
        /// GetThumbSizeFixed picks from the Fixed set.
        /// </summary>
        public const int cThumbnailsSizeLow = 300;
        public const int cThumbnailsSizeFixedLow = 110;
        public const int cThumbnailsSizeMedium = 600;
        public const int cThumbnailsSizeFixedMedium = 300;
        /// <summary>
        /// In the plain set Optimized maps to 0, while its Fixed counterpart is 300.
        /// </summary>
        public const int cThumbnailsSizeOptimized = 0;
        public const int cThumbnailsSizeFixedOptimized = 300;
        public const int cTileTextPixelHeight = 16;
        public const int cTileTextPixelOffset = 4;
        /// <summary>
        /// Value names passed to SetFormConfig and GetFormConfig, which are appended to the element
        /// path that GetValueName builds.
        /// </summary>
        public const string cWindowLocation = "window_location";
        public const string cWindowSize = "window_size";
        public const string cWindowRestoreBounds = "window_restorebounds";
        public const string cWindowMaximized = "window_maximized";
        public const string cValue = "value";
        public const string cSort = "sort";
        public const string cSortAsc = "ascending";
        public const string cSortName = "name";
        public const string cSortDate = "date";
        public const string cSortState = "state";
        public const string cCustomSortOrder = "custom";
        public const string cPosition = "position";
        public const string cPositionLeft = "left";
        public const string cPositionTop = "top";

        public const string cLeftSize = "left_size";
        public const string cTopSize = "top_size";

        public const string cTileWithText = "showtext";
        /// <summary>
        /// DoUpgradeToVersion2 also uses this name as a rename key and gives it the wcoMain.
        /// prefix.
        /// </summary>
        public const string cShowInfoPanel = "infopanel_visible";

        public const string cPlayLoop = "playloop";
        public const string cPlaySpeed = "playspeed";

        public const int cDefaultCurtainAnimationDuration = 250;
        public const int cAlbumPictureListCurtainAnimationDuration = 200;
        public const int cSpreadEditorCurtainAnimationDuration = 200;
        public const int cWizardCurtainAnimationDuration = 100;

        // web request constants
        public const int cStartupWebCheckTimeout = 5000;
        public const int cPeriodicOrderCheck = 30000;

        /// <summary>
        /// GetInstallationCulture returns this when the packages file names no culture.
        /// </summary>
        public const string cCulture_Czech = "cs-CZ";

        /// <summary>
        /// The same RGB background is defined once as a WinForms Color and once as a WPF Brush, so
        /// change both together to keep the two UI stacks matching.
        /// </summary>
        public static System.Drawing.Color cBackgroundColor = System.Drawing.Color.FromArgb(238, 243, 250);
        public static System.Windows.Media.Brush cBackgroundBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(238, 243, 250));
        public static System.Drawing.Color cWizardBackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);

        public static System.Drawing.Size cDragBitmapSize = new System.Drawing.Size(200, 200);
        public static bool gShowDebugInfo = false;

        // defaults

        private const bool cDef_AllwaysCopyImages = true;

        /// <summary>
        /// The DontShow getters return these while Local.DontShow is absent or its matching
        /// ...Specified flag is false.
        /// </summary>
        private const bool cDef_DontShowImageCopyWarning = false;
        private const bool cDef_DontShowImageCopyWarningRemovable = false;
        private const bool cDef_DontShowDontShowPublishWizard = false;
        private const bool cDef_DontShowPublicationChangeProduct = false;
        private const bool cDef_DontShowPublicationChangeFormat = false;
        private const bool cDef_DontShowPublicationChangePageCount = false;
        private const bool cDef_DontShowPublicationChangeDesign = false;

        /// <summary>
        /// The editor getters return these until Local.Editor sets the matching ...Specified flag,
        /// and UpdateConfiguration copies the results into the designer configuration.
        /// </summary>
        private const bool cDef_DefaultSnappingOn = true;
        private const bool cDef_SnappingInSelectionSpace = true;
        private const int cDef_SnappingSensitivity = 6;
        private const int cDef_SnappingSensitivityAngle = 3;
        private const bool cDef_ImageDragger = false;

        // contants for SystemInfoInstalltype key
        private const string cITColor = "Color:";
        /// <summary>
        /// Each prefix must start one ';'-separated item of Central.InstallType, for example
        /// "Name:Beta;Color:3366CC;Experimental:".
        /// </summary>
        private const string cITName = "Name:";
        private const string cITExperimental = "Experimental:";
        
        // values
        private static CentralConfig central = null;
        /// <summary>
        /// Built and refreshed once by the Identities getter.
        /// </summary>
        private static IdentityList identities = null;
        /// <summary>
        /// Set only through UserIdentity, whose setter also creates the per-user folders.
        /// </summary>
        private static Identity userIdentity = null;
        /// <summary>
        /// Stays null until the first read of Local, which loads the file.
        /// </summary>
        private static LocalConfig local = null;
        /// <summary>
        /// When Database.UseHash is on, this holds the connection string exactly as read from
        /// Local.cfg, before decryption, so LocalUpdate can write it back unchanged.
        /// </summary>
        private static string storedConnectionString = null;
        /// <summary>
        /// Holds the decrypted string as first placed in memory; LocalUpdate compares the current
        /// value with it to tell whether the connection string was edited after loading.
        /// </summary>
        private static string loadedConnectionString = null;
        /// <summary>
        /// A single LocalConfig serializer is shared by the load in Local and the save in
        /// LocalUpdate.
        /// </summary>
        private static readonly XmlSerializer localSerializer = new XmlSerializer(typeof(LocalConfig));

        private static Identity ValidUserIdentity()
        {
            if (userIdentity == null)
            {
                throw new ArgumentException("No Identity selected");
            }
            return userIdentity;
        }

        // other directories

        private static string rootConfigutationDirectoryName = null;
        /// <summary>
        /// This shared-folder name and the per-user rootConfigutationDirectoryName are set only by
        /// Initialize, and before that Path.Combine in the path properties throws
        /// ArgumentNullException.
        /// </summary>
        private static string centralConfigutationDirectoryName = null;

        /// <summary>
        /// Initialize fills this from the app settings.
        /// </summary>
        private static string systemName = null;
        private static string rajceApplicationAPIKey = null;
        /// <summary>
        /// The UserIdentity setter recomputes the four user folder fields, and they stay null while
        /// no identity is chosen.
        /// </summary>
        private static string userCacheDirectory = null;
        private static string userDataDirectory = null;
        private static string userLogsDirectory = null;
        private static string userHomeDirectory = null;

        /// <summary>
        /// Points to the shared Central.cfg, which the Central getter reads.
        /// </summary>
        private static string CentralConfigFileName
        {
            get { return Path.Combine(centralConfigutationDirectoryName, cCentralConfigFileName); }
        }

        /// <summary>
        /// Points to the per-user Local.cfg, which Local loads and LocalUpdate rewrites.
        /// </summary>
        private static string LocalConfigFileName
        {
            get { return Path.Combine(rootConfigutationDirectoryName, cLocalConfigFileName); }
        }

        /// <summary>
        /// The font-related data files live in the per-user root, while the helper executable below
        /// is resolved next to the running program.
        /// </summary>
        public static string WPFFontsXmlFileName
        {
            get { return Path.Combine(rootConfigutationDirectoryName, "WPFFonts.xml"); }
        }

        public static string CustomFontsDir
        {
            get { return Path.Combine(rootConfigutationDirectoryName, "Fonts"); }
        }

        public static string WPFFontsLogFileName
        {
            get { return Path.Combine(rootConfigutationDirectoryName, "WPFFonts.log"); }
        }

        public static string WPFFontsExeFileName
        {
            get { return Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "WPFFonts.exe"); }
        }

        /// <summary>
        /// A rooted DatabaseName is used as is, and a relative one goes under the per-user root, so
        /// "Data.db" becomes &lt;root&gt;\Data.db.
        /// </summary>
        public static string UserDatabaseFileName
        {
            get { return Path.IsPathRooted(Local.Database.DatabaseName) ? Local.Database.DatabaseName : Path.Combine(rootConfigutationDirectoryName, Local.Database.DatabaseName); }
        }

        /// <summary>
        /// Each read builds a new name from the current time, so read it once per backup and reuse
        /// the value. The file goes to a Backup subfolder of the per-user root and is named from
        /// DatabaseName without its extension, then the timestamp, then .bkp.
        /// </summary>
        public static string BackupDatabaseFileName
        {
            get
            {
                return Path.Combine(rootConfigutationDirectoryName, Path.Combine("Backup",
                    Path.GetFileNameWithoutExtension(Local.Database.DatabaseName) + DateTime.Now.ToString("yyyyMMdd HHmmss") + ".bkp"));
            }
        }

        /// <summary>
        /// Gives the selected identity's ID, or null when no identity is selected.
        /// </summary>
        private static string UserIdentityID
        {
            get { return userIdentity == null ? null : UserIdentity.ID; }
        }

        // Central configuration file
        public static void Initialize()
        {
            // IsNullOrEmpty below rejects both a missing key and an empty value.
            systemName = Convert.ToString(ConfigurationManager.AppSettings["SystemName"]);
            if (string.IsNullOrEmpty(systemName))
            {
                throw new ConfigurationErrorsException("Invalid SystemName configuration value");
            }

            // This key must be present as well, and an empty value stops start-up in the same way.
            rajceApplicationAPIKey = Convert.ToString(ConfigurationManager.AppSettings["RajceApplicationAPIKey"]);
            if (string.IsNullOrEmpty(rajceApplicationAPIKey))
            {
                throw new ConfigurationErrorsException("Invalid RajceApplicationAPIKey configuration value");
            }

            // Shared settings go under the all-users data folder and per-user settings under the
            // roaming profile, each at Zendavio\<SystemName>\CallaVia.
            centralConfigutationDirectoryName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                string.Format(@"{0}\{1}\{2}", cCompanyName, systemName, cProductName));
            rootConfigutationDirectoryName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                string.Format(@"{0}\{1}\{2}", cCompanyName, systemName, cProductName));

            // The order matters here. The folder names above must be set before
            // FirstTimeConfiguration copies defaults into them, and UpdateConfiguration reads
            // Local and Central, which resolve through the same folders.
            FirstTimeConfiguration();
            UpdateConfiguration();
        }

        /// <summary>
        /// Prepares the per-user root and the log folder and copies shared default files into them.
        /// The log line is written only when SafeCopyFile reports that it copied the file.
        /// </summary>
        private static void FirstTimeConfiguration()
        {
            // The root must exist before Local.cfg can be copied into it.
            FileUtils.ForceCreateDirectory(rootConfigutationDirectoryName);

            // lokální konfigurace

            if (FileUtils.SafeCopyFile(Path.Combine(centralConfigutationDirectoryName, cLocalConfigFileName), LocalConfigFileName))
            {
                ApplicationLog.Log(string.Format("Default local.cfg copied to {0}", LocalConfigFileName));
            }

            // logovaci konfigurace
            FileUtils.ForceCreateDirectory(ApplicationLog.LogFolder);
            string exceptionXslFileName = Path.Combine(ApplicationLog.LogFolder, "exception.xsl");
            // The stylesheet is copied from the Log subfolder of the shared folder into the
            // application log folder.
            if (FileUtils.SafeCopyFile(Path.Combine(centralConfigutationDirectoryName, "Log\\exception.xsl"), exceptionXslFileName))
            {
                ApplicationLog.Log(string.Format("Default Exception.xsl copied to {0}", exceptionXslFileName));
            }
        }

        /// <summary>
        /// Looks up the language row that matches the current thread's UI culture name, such as
        /// cs-CZ, through the per-thread DB client. Returns its lngID, or -1 when no row matches.
        /// </summary>
        public static int Read_Local_lngID()
        {
            // identita ma zadano jazyk
            DBClient.ThreadDBClient.AssignQueryCommandText(@"Select lngID by lngISOCode");
            DBClient.ThreadDBClient.Query.Parameters.Add("lngISOCode", Thread.CurrentThread.CurrentUICulture.Name);
            // The reader is disposed when the method returns, including on the -1 path.
            using (IDataReader reader = DBClient.ThreadDBClient.Query.ExecuteReader())
            {
                if (!reader.Read())
                {
                    // nenalezen jazyk pro zobrazeni
                    return -1;
                }
                // Only the first row is read, and any further matches are ignored.
                return Convert.ToInt32(reader["lngID"]);
            }
        }

        /// <summary>
        /// Applies the configuration to the rest of the program: UI culture from the packages file,
        /// then window animation, web service URL, upload chunk size, image dragger, designer
        /// snapping and font lists. It reads Local and Central, so it loads them if they are not
        /// loaded yet and fails if either file cannot be read.
        /// </summary>
        public static void UpdateConfiguration()
        {
            // The culture is stored in ThreadUtils.DefaultThreadCulture and applied here only to
            // the calling thread's CurrentUICulture. CurrentCulture, which formats numbers and
            // dates, is left unchanged, as the log line records.
            ThreadUtils.DefaultThreadCulture = GetInstallationCulture();
            if (ThreadUtils.DefaultThreadCulture != null)
            {
                // update configuration belogs to UICulture
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(ThreadUtils.DefaultThreadCulture);
                ApplicationLog.Log("UICulture for current thread set to {0}, CurrentCulture is {1}",
                    Thread.CurrentThread.CurrentUICulture.Name, Thread.CurrentThread.CurrentCulture.Name);
            }

            // animace zobrazení curtain controlu po používateli, není předepsáno ze strany Central.cfg
            RCurtain.AnimateWindowsEnabled = GetDisplayAnimateWindows();
            // This is the first Central access on the Initialize path, so Central.cfg is loaded
            // here.
            WebSvcInterface.WebServiceURL = Central.WebService.Url;
            // GetTransferBlockSize is multiplied by 1024, so the default of 48 yields 49152.
            WebSvcUploadThread.UploadChunkSizeDefault = GetTransferBlockSize() * 1024;

            EdAbstractImage.ImageDragger = ImageDragger;

            // The helper is created once and kept across repeated calls.
            if (Zendavio.Phobo.DesignerWpf.Config.ApplicationConfig == null)
            {
                Zendavio.Phobo.DesignerWpf.Config.ApplicationConfig = new ApplicationConfigHelper();
            }
            // The designer receives copies of these values, so a later change in Local.Editor
            // takes effect only after UpdateConfiguration runs again.
            Zendavio.Phobo.DesignerWpf.Config.DefaultSnappingOn = ApplicationConfig.DefaultSnappingOn;
            Zendavio.Phobo.DesignerWpf.Config.SnappingSensitivity = ApplicationConfig.SnappingSensitivity;
            Zendavio.Phobo.DesignerWpf.Config.SnappingSensitivityAngle = ApplicationConfig.SnappingSensitivityAngle;
            Zendavio.Phobo.DesignerWpf.Config.SnappingInSelectionSpace = ApplicationConfig.SnappingInSelectionSpace;

            // Null arrays are passed when Central.cfg leaves these lists empty.
            RFontFamily.DisabledFonts = ApplicationConfig.Central_DisabledFonts;
            RFontFamily.SymbolFonts = ApplicationConfig.Central_SymbolFonts;
        }

        /// <summary>
        /// Returns the identity whose ID is Local.Identities.Default. Returns null when no default
        /// is configured or the ID is not in the list. The first read of Identities builds and
        /// refreshes the list.
        /// </summary>
        public static Identity FindDefaultIdentity()
        {
            Identity identity;

            if (Local.Identities.Default == null || !Identities.TryGetValue(Local.Identities.Default, out identity))
            {
                // configuration issue -> delete db or find default id
                return null;
            }
            return identity;
        }

        public static Identity FindLocalUserIdentity()
        {
            return null;
        }

        /// <summary>
        /// Reads the install culture from PackageVersion.xml in the shared folder and uses
        /// cCulture_Czech when Culture is empty or missing. Throws if the file cannot be opened or
        /// deserialized.
        /// </summary>
        public static string GetInstallationCulture()
        {
            using (FileStream fileStream = new FileStream(PackagesFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Packages));
                Packages packages = (Packages)serializer.Deserialize(fileStream);
                // jeste je potreba provest za package i up-pacakge - package byl vyroben pred verzi 0.12.0.0
                if (string.IsNullOrEmpty(packages.Culture))
                {
                    return cCulture_Czech;
                }
                return packages.Culture;
            }
        }

        public static string PackagesFileName
        {
            get { return Path.Combine(centralConfigutationDirectoryName, cPackagesFileName); }
        }

        /// <summary>
        /// Only the file-name part of DatabaseName is joined to the shared folder, so a rooted
        /// D:\x\Data.db maps to &lt;shared&gt;\Data.db.
        /// </summary>
        public static string CentralDatabaseFilename
        {
            get { return Path.Combine(centralConfigutationDirectoryName, Path.GetFileName(Local.Database.DatabaseName)); }
        }

        public static string CentralConfigDirectory
        {
            get { return centralConfigutationDirectoryName; }
        }

        /// <summary>
        /// Saves Local to the per-user Local.cfg. It serializes to a .tmp file beside it, then
        /// deletes the old file and moves the temp file into place. A serialization failure
        /// therefore throws before the existing Local.cfg is touched.
        /// </summary>
        public static void LocalUpdate()
        {
            string tempFileName = Path.ChangeExtension(LocalConfigFileName, ".tmp");
            string connectionString = Local.Database.ConnectionString;
            // If the connection string is kept encrypted and has not been edited since loading,
            // the encrypted text read from disk is written instead of the decrypted in-memory
            // value. If it was edited, the current value is serialized.
            bool restoreConnectionString = Local.Database.UseHash && storedConnectionString != null && connectionString == loadedConnectionString;
            if (restoreConnectionString)
            {
                Local.Database.ConnectionString = storedConnectionString;
            }
            try
            {
                using (FileStream fs = new FileStream(tempFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    localSerializer.Serialize(fs, Local);
                }
            }
            finally
            {
                // The decrypted value is put back even when serialization throws, so code using
                // Local keeps a working connection string.
                if (restoreConnectionString)
                {
                    Local.Database.ConnectionString = connectionString;
                }
            }
            // File.Delete does not throw for a missing file, so the first save also succeeds.
            File.Delete(LocalConfigFileName);
            File.Move(tempFileName, LocalConfigFileName);
        }

        /// <summary>
        /// Picks the start-up identity according to Local.Identities.Mode. Null means nothing was
        /// chosen automatically: in Select mode the user must pick, a lookup can find nothing, or
        /// the mode is unknown.
        /// </summary>
        public static Identity TryGetStartupIdentity()
        {
            // first try to select default user

            // if not, find windows user

            switch (Local.Identities.Mode)
            {
                case IdentitiesMode.Default:
                    return FindDefaultIdentity();
                case IdentitiesMode.Select:
                    return null; // must be selected by user
                case IdentitiesMode.Windows:
                    return FindLocalUserIdentity();
                default:
                    return null; // neposustitelne
            }
        }

        /// <summary>
        /// Deserialized from Central.cfg on first access and kept for the lifetime of the process,
        /// with no reload. A missing or malformed file throws from this getter.
        /// </summary>
        public static CentralConfig Central
        {
            get
            {
                if (central == null)
                {
                    using (FileStream fileStream = new FileStream(CentralConfigFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(CentralConfig));
                        central = (CentralConfig)serializer.Deserialize(fileStream);
                    }
                }
                return central;
            }
        }

        /// <summary>
        /// Updates the stored web login in Local and returns true if any stored field changed, so
        /// the caller can decide whether to save. Nothing is written to disk here.
        /// </summary>
        public static bool StoreWebCredentials(string aEmail, bool aStorePassword, string aPassword)
        {
            bool changed = false;

            // email
            if (Local.WebCredentials == null)
            {
                Local.WebCredentials = new LocalConfigWebCredentials();
                
            }
            // The email is replaced whenever it differs, including when it changes to null.
            if (aEmail != Local.WebCredentials.Email)
            {
                Local.WebCredentials.Email = aEmail;
                changed = true;
            }

            // store password
            if (Local.WebCredentials.StorePassword != aStorePassword) 
            { 
                Local.WebCredentials.StorePassword = aStorePassword;
                // This follows the XmlSerializer ...Specified pattern: the flag tracks the new
                // value, so a true StorePassword is written and a false one is left out of the
                // file.
                Local.WebCredentials.StorePasswordSpecified = aStorePassword;
                changed = true;
            }

            // password
            if (aStorePassword)
            {
                if (Local.WebCredentials.Password != aPassword)
                {
                    Local.WebCredentials.Password = aPassword;
                    changed = true;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(Local.WebCredentials.Password))
                {
                    Local.WebCredentials.Password = null;
                    changed = true;
                }
            }

            return changed;
        }

        /// <summary>
        /// Returns the configured transfer block size, or 48 when the WebConnection section or its
        /// value is absent.
        /// </summary>
        public static int GetTransferBlockSize()
        {
            return (Local.WebConnection != null && Local.WebConnection.TrasferBlockSizeSpecified) ? Local.WebConnection.TrasferBlockSize : 48;
        }

        /// <summary>
        /// Parses Local.Display.ThumbQuality as a case-sensitive DisplayThumbQuality name. A
        /// missing section or empty value means Optimized, and an unknown name makes Enum.Parse
        /// throw ArgumentException.
        /// </summary>
        public static DisplayThumbQuality GetDisplayThumbQuality()
        {
            return (Local.Display == null || string.IsNullOrEmpty(Local.Display.ThumbQuality)) ? DisplayThumbQuality.Optimized : (DisplayThumbQuality)Enum.Parse(typeof(DisplayThumbQuality), Local.Display.ThumbQuality);
        }

        /// <summary>
        /// An absent or empty AnimateWindows means false. Any other text goes through bool.Parse,
        /// which accepts True or False in any letter case and throws FormatException otherwise.
        /// </summary>
        public static bool GetDisplayAnimateWindows()
        {
            return (Local.Display == null || string.IsNullOrEmpty(Local.Display.AnimateWindows)) ? false : bool.Parse(Local.Display.AnimateWindows);
        }

        /// <summary>
        /// Works like GetDisplayAnimateWindows, except that an absent value means true.
        /// </summary>
        public static bool GetUseColorProfiles()
        {
            return (Local.Display == null || string.IsNullOrEmpty(Local.Display.UseColorProfiles)) ? true : bool.Parse(Local.Display.UseColorProfiles);
        }

        /// <summary>
        /// For example, ThumbQuality "Medium" gives 600 here and 300 from GetThumbSizeFixed, and an
        /// absent value or Optimized gives 0 here.
        /// </summary>
        public static int GetThumbSize()
        {
            DisplayThumbQuality quality = GetDisplayThumbQuality(); 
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

        #region Central - Shortcuts to settings in Central.cfg

        /// <summary>
        /// Picks the registration URL for the current UI culture. An exact culture match returns at
        /// once. Otherwise the entry for ClientConfig.DefaultLanguage is used (the last one if it
        /// repeats), and failing that the first entry. With UI culture en-US, entries cs-CZ and
        /// sk-SK, and default language sk-SK, the sk-SK URL is returned.
        /// </summary>
        public static string Central_RegistrationUrl
        {
            get
            {
                string defaultUrl = null;
                foreach (CentralConfigRegistrationUrl url in Central.RegistrationUrl)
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
                if (defaultUrl == null)
                {
                    // This is reached only when no entry matched, and the list needs at least one
                    // element or the index throws.
                    defaultUrl = Central.RegistrationUrl[0].Value;
                }
                return defaultUrl;
            }
        }

        /// <summary>
        /// Applies the same selection rule as Central_RegistrationUrl to the password-recovery
        /// URLs.
        /// </summary>
        public static string Central_RecoveryPasswdUrl
        {
            get
            {
                string defaultUrl = null;
                foreach (CentralConfigRecoveryPasswdUrl url in Central.RecoveryPasswdUrl)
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
                if (defaultUrl == null)
                {
                    defaultUrl = Central.RecoveryPasswdUrl[0].Value;
                }
                return defaultUrl;
            }
        }

        /// <summary>
        /// Uses the same rule, but the first entry is read up front as the fallback, so the list
        /// must be non-empty even when a culture matches.
        /// </summary>
        public static string Central_PublishedBooksUrl
        {
            get
            {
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

        /// <summary>
        /// Selects among the designs URLs exactly as Central_PublishedBooksUrl does.
        /// </summary>
        public static string Central_DesignsUrl
        {
            get
            {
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

        /// <summary>
        /// Splits the ';'-separated list as written and keeps blank entries, so "Arial;;Wingdings"
        /// gives three items with an empty one in the middle. Returns null, not an empty array,
        /// when the setting is empty.
        /// </summary>
        public static string[] Central_DisabledFonts
        {
            get
            {
                string disabledFonts = Central.DisabledFonts;
                if (!string.IsNullOrEmpty(disabledFonts))
                {
                    return disabledFonts.Split(new char[] { ';' });
                }
                return null;
            }
        }

        /// <summary>
        /// Splits the list by the same rules as Central_DisabledFonts.
        /// </summary>
        public static string[] Central_SymbolFonts
        {
            get
            {
                string symbolFonts = Central.SymbolFonts;
                if (!string.IsNullOrEmpty(symbolFonts))
                {
                    return symbolFonts.Split(new char[] { ';' });
                }
                return null;
            }
        }

        /// <summary>
        /// Scales the configured value by 1024 * 1024 in long arithmetic, so 500 becomes 524288000.
        /// </summary>
        public static long Central_MinFreeDiskSpaceInCache
        {
            get { return Central.MinFreeDiskSpaceInCache * 1024L * 1024L; }
        }

        #endregion

        /// <summary>
        /// The list is built and refreshed on first access, and afterwards the same instance is
        /// returned without another Refresh call.
        /// </summary>
        public static IdentityList Identities
        {
            get
            {
                if (identities == null)
                {
                    identities = new IdentityList();
                    identities.Refresh();
                }
                return identities;
            }
        }

        /// <summary>
        /// Loads the per-user Local.cfg on first access and caches it. A file that exists but fails
        /// to deserialize (InvalidOperationException) is overwritten with the shared default and
        /// loaded again, while other errors such as a missing file propagate. After loading, an
        /// encrypted connection string is decrypted in memory and older files are upgraded.
        /// </summary>
        public static LocalConfig Local
        {
            get
            {
                if (local == null)
                {
                    try
                    {
                        using (FileStream fileStream = new FileStream(LocalConfigFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            local = (LocalConfig)localSerializer.Deserialize(fileStream);
                        }
                    }
                    catch (InvalidOperationException)
                    {
                        // spatny format souboru -> prepsat existujici lokalni konfiguraci centralni
                        ApplicationLog.Log(string.Format("Replacing corrupted {0} with default.", LocalConfigFileName));
                        // Overwrite is allowed here because the corrupt per-user copy is being
                        // replaced.
                        File.Copy(Path.Combine(centralConfigutationDirectoryName, cLocalConfigFileName), LocalConfigFileName, true);
                        
                        using (FileStream fileStream = new FileStream(LocalConfigFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            local = (LocalConfig)localSerializer.Deserialize(fileStream);
                        }
                    }
                    // storedConnectionString keeps the encrypted text for LocalUpdate, the
                    // in-memory config gets the decrypted text, and loadedConnectionString records
                    // that decrypted value so later edits can be detected.
                    if (local.Database.UseHash)
                    {
                        storedConnectionString = local.Database.ConnectionString;
                        local.Database.ConnectionString = DBConnectionStringParser.DecryptPassword(local.Database.ConnectionString);
                        loadedConnectionString = local.Database.ConnectionString;
                    }

                    // Upgrade to current version
                    {
                        // A file without a Version element counts as version 1 and is upgraded.
                        // Because local is already assigned, the Local reads inside the upgrade
                        // return this instance instead of loading again.
                        int sourceVersion = local.VersionSpecified ? local.Version : 1;
                        if (sourceVersion < 2)
                        {
                            DoUpgradeToVersion2();
                        }
                    }
                }
                return local;
            }
        }

        /// <summary>
        /// Renames frmMain form-value keys from the older layout names to the wcoMain paths, marks
        /// the config as version 2 and saves it at once. In each value name only the first
        /// dictionary key found is replaced, so "ucPublicationEditor.splEditor.left_size" becomes
        /// "wcoMain.wcoPublicationEditor.splEditor.left_size".
        /// </summary>
        private static void DoUpgradeToVersion2()
        {
            Dictionary<string, string> changes = new Dictionary<string, string>()
            {
                // visibility of left part
                { cShowInfoPanel, "wcoMain." + cShowInfoPanel},

                // wcoAlbumBrowser
                { "ucAlbumBrowser.splMain", "wcoMain.wcoAlbumBrowser.splMain"},

                // wcoPublicationList
                { "ucAlbumBrowser.ucoPublicationList.livPublications", "wcoMain.wcoAlbumBrowser.wcoPublicationList.livPublications"},

                // wcoAlbumPictureList
                { "ucAlbumBrowser.ucoAlbumPictureList.livPictures", "wcoMain.wcoAlbumBrowser.wcoAlbumPictureList.livPictures"},
                { "ucPublicationEditor.livUnplacedPictures", "wcoMain.wcoPublicationEditor.wcoAlbumPictureList.livPictures"},

                // wcoPublicationEditor
                { "ucPublicationEditor.pnlStack", "wcoMain.wcoPublicationEditor.pnlStack"},
                { "ucPublicationEditor.splEditor", "wcoMain.wcoPublicationEditor.splEditor"},
            };

            if (local.FormsConfig != null)
            {
                for (int i = 0; i < local.FormsConfig.Length; i++)
                {
                    if (local.FormsConfig[i].Name == "frmMain")
                    {
                        var lcf = local.FormsConfig[i];
                        for (int j = 0; j < lcf.Values.Length; j++)
                        {
                            string value = lcf.Values[j].Name;
                            foreach (var change in changes)
                            {
                                // Contains matches anywhere in the name, so the keys work as
                                // substrings rather than whole names.
                                if (value.Contains(change.Key))
                                {
                                    lcf.Values[j].Name = value.Replace(change.Key, change.Value);
                                    break;
                                }
                            }
                        }
                        // Only the first frmMain entry is processed.
                        break;
                    }
                }
            }

            local.Version = 2;
            // VersionSpecified must be set, or the serializer omits Version and the next load
            // treats the file as version 1 again.
            local.VersionSpecified = true;

            LocalUpdate();
        }

        public static bool BackgroundLocked
        {
            get { return fBackgroundLocked; }
            set { fBackgroundLocked = value; }
        }

        public static string SystemName
        {
            get { return systemName; }
        }

        public static string RajceApplicationAPIKey
        {
            get { return rajceApplicationAPIKey; }
        }

        /// <summary>
        /// Setting an identity creates, if needed, its home folder &lt;root&gt;\&lt;ID&gt; and the
        /// cache, data and logs subfolders named by Local.UserFolders. Setting null clears all four
        /// paths. The home folder is assigned first because the other three are built from
        /// UserHomeDirectory.
        /// </summary>
        public static Identity UserIdentity
        {
            get { return userIdentity; }
            set
            {
                userIdentity = value;
                userHomeDirectory = userIdentity == null ? null : FileUtils.ForceCreateDirectory(Path.Combine(rootConfigutationDirectoryName, userIdentity.ID));
                userCacheDirectory = userIdentity == null ? null : FileUtils.ForceCreateDirectory(Path.Combine(UserHomeDirectory, Local.UserFolders.Cache));
                userDataDirectory = userIdentity == null ? null : FileUtils.ForceCreateDirectory(Path.Combine(UserHomeDirectory, Local.UserFolders.Data));
                userLogsDirectory = userIdentity == null ? null : FileUtils.ForceCreateDirectory(Path.Combine(UserHomeDirectory, Local.UserFolders.Logs));
            }
        }

        public static string UserCacheDirectory
        {
            get { return userCacheDirectory; }
        }

        public static string UserDataDirectory
        {
            get { return userDataDirectory; }
        }

        public static string UserLogsDirectory
        {
            get { return userLogsDirectory; }
        }

        public static string UserHomeDirectory
        {
            get { return userHomeDirectory; }
        }

        /// <summary>
        /// A fixed folder under the system temp path, the same for every identity.
        /// </summary>
        public static string UpdaterPath
        {
            get { return Path.Combine(Path.GetTempPath(), cUpdaterDir); }
        }

        // aktuálně není využíváno - chyba v designeru, nefunguje automatický refresh našeho pozadí:
        // při přechodu mezi několika otevřenými okny nefunguje dobře hot refresh
        private static bool fBackgroundLocked = true;

        #region Generic form configuration settings save/restore

        /// <summary>
        /// Searches linearly by form name and returns null when Local has no FormsConfig or no
        /// entry with that name.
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
        /// Returns the existing entry, or appends a new one with only its Name set and grows the
        /// array by one. The change stays in memory until LocalUpdate.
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
                // Array.Resize puts a longer copy in FormsConfig, so references held to the old
                // array do not see the new entry.
                Array.Resize(ref Local.FormsConfig, Local.FormsConfig.Length + 1);
                lcf = new LocalConfigForms();
                lcf.Name = aName;
                Local.FormsConfig[Local.FormsConfig.Length - 1] = lcf;
            }
            return lcf;
        }

        /// <summary>
        /// Returns null when the form entry is null, has no values, or lacks the name.
        /// </summary>
        public static LocalConfigFormsValues GetLocalConfigFormsValues(LocalConfigForms aConfigForms, string aValueName)
        {
            if (aConfigForms != null && aConfigForms.Values != null)
            {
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

        /// <summary>
        /// Works like GetOrCreateLocalConfigForms for a single value of a form. A null form entry
        /// is an error only when a new value has to be added, and then ApplicationException is
        /// thrown.
        /// </summary>
        public static LocalConfigFormsValues GetOrCreateLocalConfigFormsValues(LocalConfigForms aConfigForms, string aValueName)
        {
            LocalConfigFormsValues lcfv = GetLocalConfigFormsValues(aConfigForms, aValueName);
            if (lcfv == null)
            {
                if (aConfigForms == null)
                {
                    throw new ApplicationException("GetOrCreateLocalConfigFormsValues - unassigned LocalConfigForms");
                }
                if (aConfigForms.Values == null)
                {
                    aConfigForms.Values = new LocalConfigFormsValues[0];
                }
                Array.Resize(ref aConfigForms.Values, aConfigForms.Values.Length + 1);
                lcfv = new LocalConfigFormsValues();
                lcfv.Name = aValueName;
                aConfigForms.Values[aConfigForms.Values.Length - 1] = lcfv;
            }
            return lcfv;
        }

        /// <summary>
        /// Builds the form name and dotted value name under which a WPF element's setting is
        /// stored. Inside a WPF Window the form is the window and the value name is the window name
        /// plus aName, without the element's own name, as in "wndMain.left_size". When the element
        /// is the window itself, aName stays bare. Returns false when no owning window or form is
        /// found.
        /// </summary>
        private static bool GetValueName(FrameworkElement aElement, string aName, out string aFormName, out string aValueName)
        {
            string vname = aName;
            Window win = Window.GetWindow(aElement);

            if (win == null)
            {
                // try found parent window using Form ==> Control host and ElementHost control
                aFormName = "";
                aValueName = aName;

                // pokusit se najout ucUserControl od ktereho se s posledni
                // editovanou casti jmena vyskoci na WinForms okno
                System.Windows.Controls.UserControl winFormUserControl = null;

                // Without a Window, the element is looked for inside WinForms. The path starts
                // with the element's own name, and the name of each UserControl ancestor is
                // prepended while climbing the logical parents.
                string childName = aElement.Name + "." + aName;
                while (aElement.Parent != null && aElement.Parent is FrameworkElement)
                {
                    // Remembers the last UserControl passed on the way up, because its HwndSource
                    // leads to the hosting WinForms control.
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

                // A chain with no UserControl gives no route to a WinForms host.
                if (winFormUserControl == null)
                {
                    return false;
                }

                System.Windows.Interop.HwndSource hwndSource = System.Windows.PresentationSource.FromVisual(winFormUserControl) as System.Windows.Interop.HwndSource;
                if (hwndSource == null)
                {
                    return false;
                }
                // Finds the WinForms control that owns the HWND and continues in the WinForms
                // overload from that control's parent, carrying the path gathered so far, such as
                // "ucoAlbumPictureList.livPictures.sort".
                System.Windows.Forms.Control winFormhostedControl = System.Windows.Forms.Control.FromChildHandle(hwndSource.Handle);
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
        /// WinForms version: the form name comes from FindForm. Unless the control is the form
        /// itself, the value name is the control name plus the names of its UserControl ancestors
        /// below the form, outermost first. So splMain inside ucAlbumBrowser on frmMain with
        /// "left_size" gives form frmMain and "ucAlbumBrowser.splMain.left_size". Returns false for
        /// a control that is not on a form.
        /// </summary>
        private static bool GetValueName(System.Windows.Forms.Control aControl, string aName, out string aFormName, out string aValueName)
        {
            string vname = aName;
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
        /// Stores a string under the element's computed key in Local and creates the form and value
        /// entries if needed. Nothing happens when no owner is found, and the change reaches disk
        /// only through LocalUpdate.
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

        /// <summary>
        /// Formats with the current culture and GetFormConfig parses with the current culture, so a
        /// value saved under one culture can be read differently under another.
        /// </summary>
        public static void SetFormConfig(FrameworkElement aElement, string aValueName, double aValue)
        {
            SetFormConfig(aElement, aValueName, aValue.ToString());
        }

        /// <summary>
        /// Booleans are stored as "1" or "0".
        /// </summary>
        public static void SetFormConfig(FrameworkElement aElement, string aValueName, bool aValue)
        {
            string sVal = "0";
            if (aValue)
            {
                sVal = "1";
            }
            SetFormConfig(aElement, aValueName, sVal);
        }

        /// <summary>
        /// Does the same as the WPF overload, but builds the key through the WinForms GetValueName.
        /// </summary>
        public static void SetFormConfig(System.Windows.Forms.Control aControl, string aValueName, string aValue)
        {
            string formName;
            string valueName = "";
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

        /// <summary>
        /// Stored as "x,y", for example "120,45".
        /// </summary>
        public static void SetFormConfig(System.Windows.Forms.Control aControl, string aValueName, System.Drawing.Point aValue)
        {
            SetFormConfig(aControl, aValueName, aValue.X.ToString() + "," + aValue.Y.ToString());
        }

        /// <summary>
        /// Returns the stored string, or aCurrValue when no key can be built or nothing is stored.
        /// It never creates entries.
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

        /// <summary>
        /// Passes "" as the fallback, so a missing value fails TryParse and aCurrValue is returned.
        /// </summary>
        public static double GetFormConfig(FrameworkElement aElement, string aValueName, double aCurrValue)
        {
            string sVal = GetFormConfig(aElement, aValueName, "");
            double val;
            return double.TryParse(sVal, out val) ? val : aCurrValue;
        }

        public static int GetFormConfig(FrameworkElement aElement, string aValueName, int aCurrValue)
        {
            string sVal = GetFormConfig(aElement, aValueName, "");
            int val;
            return int.TryParse(sVal, out val) ? val : aCurrValue;
        }

        /// <summary>
        /// An empty or missing value keeps aCurrValue, "1" means true, and any other stored text
        /// means false.
        /// </summary>
        public static bool GetFormConfig(FrameworkElement aElement, string aValueName, bool aCurrValue)
        {
            string sVal = GetFormConfig(aElement, aValueName, "");
            return sVal == "" ? aCurrValue : sVal == "1";
        }

        public static string GetFormConfig(System.Windows.Forms.Control aControl, string aValueName, string aCurrValue)
        {
            string formName;
            string valueName = "";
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
            return int.TryParse(sVal, out val) ? val : aCurrValue;
        }

        public static bool GetFormConfig(System.Windows.Forms.Control aControl, string aValueName, bool aCurrValue)
        {
            string sVal = GetFormConfig(aControl, aValueName, "");
            return sVal == "" ? aCurrValue : sVal == "1";
        }

        /// <summary>
        /// Expects exactly two comma-separated integers, so "120,45" gives (120, 45). A missing
        /// value or text such as "120" or "a,b" returns aCurrValue.
        /// </summary>
        public static System.Drawing.Point GetFormConfig(System.Windows.Forms.Control aControl, string aValueName, System.Drawing.Point aCurrValue)
        {
            string sVal = GetFormConfig(aControl, aValueName, "");
            string[] aVals = sVal.Split(new char[] { ',' });
            int x, y;
            if (aVals.Length == 2 && int.TryParse(aVals[0], out x) && int.TryParse(aVals[1], out y))
            {
                return new System.Drawing.Point(x, y);
            }
            return aCurrValue;
        }
        #endregion

        // LocalConfig::Image

        #region LocalConfig

        // Image

        public static bool AllwaysCopyImages
        {
            // Read-only. The default applies when the Image section or its AllwaysCopySpecified
            // flag is absent.
            get { return (Local.Image == null || !Local.Image.AllwaysCopySpecified)? cDef_AllwaysCopyImages : Local.Image.AllwaysCopy; }
        }

        /// <summary>
        /// Each DontShow setter creates the DontShow section if needed and sets the ...Specified
        /// flag. The serializer then writes the value, and the getter returns it instead of the
        /// default.
        /// </summary>
        public static bool DontShowImageCopyWarning
        {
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

        /// <summary>
        /// Backed by the ShowPublishWizard element even though the property is named
        /// DontShowPublishWizard. The value is returned and written without inversion.
        /// </summary>
        public static bool DontShowPublishWizard
        {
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

        #endregion

        #region LocalConfig: Editor settings

        /// <summary>
        /// The editor settings are read-only here, and UpdateConfiguration copies them into the
        /// designer configuration.
        /// </summary>
        public static bool DefaultSnappingOn
        {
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

        /// <summary>
        /// UpdateConfiguration pushes this value into EdAbstractImage.ImageDragger.
        /// </summary>
        public static bool ImageDragger
        {
            get { return (Local.Editor == null || !Local.Editor.ImageDraggerSpecified) ? cDef_ImageDragger : Local.Editor.ImageDragger; }
        }


        #endregion

        // systemInfo_installtype

        public static bool RajceVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Finds the first "Color:" item of Central.InstallType and parses the rest as hexadecimal.
        /// Returns aColor when there is no such item or the text is not valid hex. The parsed
        /// number is passed to Color.FromArgb(int) as a packed ARGB value.
        /// </summary>
        public static System.Drawing.Color InstallType_Color(System.Drawing.Color aColor)
        {
            string[] items = Central.InstallType.Split(new char[] { ';' });
            foreach (string item in items)
            {
                // IndexOf returning 0 is a prefix test, so "Color:" must start the item with no
                // leading space.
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

        /// <summary>
        /// Does the same lookup as InstallType_Color but returns a WPF brush, or null when the item
        /// is missing or invalid. The low three bytes are read as blue, green and red, so
        /// "Color:3366CC" gives r=0x33, g=0x66, b=0xCC, and any higher byte is ignored.
        /// </summary>
        public static SolidColorBrush InstallType_Brush()
        {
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
                    byte b = (byte)(colord & 0xFF);
                    colord = colord >> 8; // !!! byte -> int
                    byte g = (byte)(colord & 0xFF);
                    colord = colord >> 8; // !!! byte -> int
                    byte r = (byte)(colord & 0xFF);

                    System.Windows.Media.Color brColor = System.Windows.Media.Color.FromRgb(r, g, b);
                    return new SolidColorBrush(brColor);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the text after "Name:" in the first such item, such as "Beta" from "Name:Beta",
        /// or an empty string when there is none.
        /// </summary>
        public static string InstallType_Name()
        {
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

        /// <summary>
        /// Only the presence of an item starting with "Experimental:" counts, and whatever follows
        /// the colon is not read.
        /// </summary>
        public static bool InstallType_Experimental()
        {
            string[] items = Central.InstallType.Split(new char[] { ';' });
            foreach (string item in items)
            {
                if (item.IndexOf(cITExperimental) == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
