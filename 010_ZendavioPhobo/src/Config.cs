/*
 * Keeps the application's configuration in static state. Initialize reads SystemName from the app
 * settings and builds a machine-wide central directory and a per-user root directory. On first run
 * it seeds the root with the database, the log stylesheet and Local.cfg, all copied from the
 * central directory. Central.cfg and Local.cfg are deserialized on first access and cached, and
 * the identity list is loaded from the database on first use. Initialize must run before any path
 * or config property, because they all combine the directory fields it sets. Setting UserIdentity
 * derives and creates the per-identity folders, and LocalUpdate writes the in-memory Local back to
 * disk.
 */
using System;
using System.IO;
using System.Globalization;
using System.Xml.Serialization;
using System.Configuration;
using Zendavio.Phobo.Serialization;
using System.Windows.Forms;
using Zendavio.Phobo.NetTransfer;
using Zendavio.Common;
using Zendavio.Common.Data;
namespace Zendavio.Phobo
{
	/// <summary>
	/// utility class for configuration.
	/// provides access to central, local and identity based configurations
	/// </summary>
	internal static partial class Config
    {
      /// <summary>
      /// Returns its argument so a path can be created and assigned in one expression. A null name
      /// passes through without touching the disk, and Directory.CreateDirectory also creates any
      /// missing parent folders.
      /// </summary>
      private static string ForceCreateDirectory(string aDirectoryName)
      {
        if (aDirectoryName != null)
        {
          if (!Directory.Exists(aDirectoryName))
          {
            Directory.CreateDirectory(aDirectoryName);
          }
        }

        return aDirectoryName;
      }

      /// <summary>
      /// Gives callers a non-null identity, or throws ArgumentException when UserIdentity has not
      /// been set.
      /// </summary>
      private static Identity ValidUserIdentity()
      {
        if (userIdentity == null)
        {
          throw new ArgumentException("No Identity selected");
        }

        return userIdentity;
      }

      private const string cCompanyName = "Fabrikam";
      private const string cProductName = "CallaVia";
      private const string cDatabaseScriptResourceName = "Zendavio.Phobo.sql.Database.sql";

      private const string cCentralConfigFileName = "Central.cfg";
      private const string cLocalConfigFileName = "Local.cfg";
      private const string cUserDatabaseFileName = "callavia.fdb";
      private const string cPackagesFileName = "PackageVersion.xml";

      private const string cUpdaterDir = "5DBEBAD6B46A4144B421F42B7780BDB0";

      public const int cPublicationPagePixelHeight = 84;
      public const int cPageTemplatePixelHeight = 84;
      public const int cThumbnailsSize = 300;
      public const int cThumbnailsSizeFixed = 108;

      /// <summary>
      /// Lazily filled caches that stay null until Central, Identities or Local is first read.
      /// </summary>
      private static CentralConfig central = null;
      private static IdentityList identities = null;
      private static Identity userIdentity = null;

      private static LocalConfig local = null;
      /// <summary>
      /// Holds the raw connection string from Local.cfg when UseHash is set. It stays null
      /// otherwise, and that null tells LocalUpdate to write the in-memory string.
      /// </summary>
      private static string storedConnectionString = null;
      private static readonly XmlSerializer localSerializer = new XmlSerializer(typeof(LocalConfig));
      
      /// <summary>
      /// Both directory fields are null until Initialize runs, so any path property read earlier
      /// throws ArgumentNullException from Path.Combine.
      /// </summary>
      private static string rootConfigutationDirectoryName = null;
      private static string centralConfigutationDirectoryName = null;

      private static string systemName = null;

      /// <summary>
      /// Set together by the UserIdentity setter, and all null while no identity is selected.
      /// </summary>
      private static string userCacheDirectory = null;
      private static string userDataDirectory = null;
      private static string userLogsDirectory = null;
      private static string userHomeDirectory = null;

      private static string CentralConfigFileName
      {
        get
        {
          return Path.Combine(centralConfigutationDirectoryName, cCentralConfigFileName);
        }
      }

      private static string LocalConfigFileName
      {
        get
        {
          return Path.Combine(rootConfigutationDirectoryName, cLocalConfigFileName);
        }
      }

      /// <summary>
      /// A relative DatabaseName is resolved against the per-user root and a rooted one is used as
      /// is. For example, "data.fdb" becomes &lt;root&gt;\data.fdb, while "D:\db\x.fdb" stays
      /// unchanged.
      /// </summary>
      public static string UserDatabaseFileName
      {
        get
        {
          return !Path.IsPathRooted(Config.Local.Database.DatabaseName) ?
            Path.Combine(rootConfigutationDirectoryName, Config.Local.Database.DatabaseName) :
            Config.Local.Database.DatabaseName;
        }
      }

      private static string UserIdentityID
      {
        get
        {
          return userIdentity == null ? null : userIdentity.ID;
        }
      }

      /// <summary>
      /// close config stream and all other resources
      /// </summary>
      public static void Close()
      {
      }

      public static void Initialize()
      {
        // A missing key or an empty value stops startup with ConfigurationErrorsException, since
        // both directory paths include the system name.
        systemName = Convert.ToString(ConfigurationManager.AppSettings["SystemName"]);
        if (String.IsNullOrEmpty(systemName))
        {
          throw new ConfigurationErrorsException("Invalid SystemName configuration value");
        }

        // Both directories share the relative path company\system name\product and differ only in
        // their base folder: common application data for the central one, and the current user's
        // roaming application data for the root. Only the root is created here, so the central
        // directory must already hold the seed files or File.Copy throws.
        centralConfigutationDirectoryName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
          Path.Combine(cCompanyName, systemName, cProductName));

        rootConfigutationDirectoryName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
          Path.Combine(cCompanyName, systemName, cProductName));

        // The root must exist before the seeding copies below, which run only when the root has no
        // Local.cfg and which overwrite any existing targets. Local.cfg is copied last, so if the
        // database or stylesheet copy throws, no Local.cfg is left behind and the next Initialize
        // repeats the whole seeding.
        ForceCreateDirectory(rootConfigutationDirectoryName);

        // Copy local configuration and generate new database
        if (!File.Exists(Path.Combine(rootConfigutationDirectoryName, cLocalConfigFileName)))
        {
          // Copy db
          File.Copy(Path.Combine(centralConfigutationDirectoryName, cUserDatabaseFileName),
            Path.Combine(rootConfigutationDirectoryName, cUserDatabaseFileName), true);

          // Copy stylesheet for log and dir
          ForceCreateDirectory(ApplicationLog.LogFolder);

          // The log folder is created just before this copy because File.Copy does not create
          // target folders.
          File.Copy(Path.Combine(centralConfigutationDirectoryName, @"Log\exception.xsl"),
            Path.Combine(ApplicationLog.LogFolder, "exception.xsl"), true);

          // Copy local config
          File.Copy(Path.Combine(centralConfigutationDirectoryName, cLocalConfigFileName),
            Path.Combine(rootConfigutationDirectoryName, cLocalConfigFileName), true);
        }
        // Runs after seeding because it reads Local, which opens Local.cfg in the root directory.
        UpdateConfiguration();
      }

      /// <summary>
      /// The block size is counted in units of 1024 bytes. The XmlSerializer *Specified flag tells
      /// whether the element was present in Local.cfg; a missing WebConnection or an unset flag
      /// falls back to 48.
      /// </summary>
      public static int GetTransferBlockSize()
      {
        if ((Config.Local.WebConnection != null) && (Config.Local.WebConnection.TrasferBlockSizeSpecified))
        {
          return Config.Local.WebConnection.TrasferBlockSize;
        }

        // Set default value to 48
        return 48;
      }

      public static void UpdateConfiguration()
      {
        // For example, a configured size of 64 gives 65536-byte upload chunks and the default
        // gives 49152. Because the result lands in a static of WebSvcFileUploadThread, a later
        // change to Local reaches uploads only when this runs again.
        WebSvcFileUploadThread.UploadChunkSize = GetTransferBlockSize() * 1024;
      }

      /// <summary>
      /// Returns null when Local.cfg names no default identity or when that ID is not in the
      /// identity list. Reading Identities here loads the list from the database on first use.
      /// </summary>
      public static Identity FindDefaultIdentity()
      {
        Identity lIdentity;
        return (
          (Local.Identities.Default != null) &&
          (Identities.TryGetValue(Local.Identities.Default, out lIdentity))
        ) ? lIdentity : null;
      }

      public static Identity FindLocalUserIdentity()
      {
        return null;
      }

      public static string PackagesFileName
      {
        get
        {
          return Path.Combine(centralConfigutationDirectoryName, cPackagesFileName);
        }
      }

      public static string CentralConfigDirectory
      {
        get { return centralConfigutationDirectoryName; }
      }

      public static void LocalUpdate()
      {
        // FileMode.Create truncates the file, so the serialized Local fully replaces the previous
        // contents. With UseHash the connection string is written as it was read, not hashed.
        string lConnectionString = Config.Local.Database.ConnectionString;
        // Reading Local first ensures the file has been loaded, which is when
        // storedConnectionString gets its value.
        if (storedConnectionString != null)
          Config.Local.Database.ConnectionString = storedConnectionString;
        try
        {
          using (FileStream lFileStream = new FileStream(LocalConfigFileName, FileMode.Create, FileAccess.Write, FileShare.None))
          {
            localSerializer.Serialize(lFileStream, Config.Local);
          }
        }
        finally
        {
          // The finally block restores the decrypted string even when the write throws, so the
          // in-memory Local keeps the value the rest of the program uses.
          Config.Local.Database.ConnectionString = lConnectionString;
        }
      }

      /// <summary>
      /// Select mode and any unlisted mode return null, which leaves the choice of identity to the
      /// caller.
      /// </summary>
      public static Identity TryGetStartupIdentity()
      {
        switch (Local.Identities.Mode)
        {
          case IdentitiesMode.Default:
            return FindDefaultIdentity();

          case IdentitiesMode.Select:
            return null;

          case IdentitiesMode.Windows:
            return FindLocalUserIdentity();
        }

        return null;
      }

      public static CentralConfig Central
      {
        get
        {
          // Read once from Central.cfg in the central directory. If opening or deserializing
          // throws, central stays null and the next read tries again.
          if (central == null)
          {
            using (FileStream lFileStream = new FileStream(CentralConfigFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
              XmlSerializer lSerializer = new XmlSerializer(typeof(CentralConfig));

              central = (CentralConfig) lSerializer.Deserialize(lFileStream);
            }
          }

          return central;
        }
      }

      /// <summary>
      /// An entry whose Culture exactly equals CultureInfo.CurrentCulture.Name is returned at once.
      /// Otherwise the last entry matching ClientConfig.DefaultLanguage is used, and failing that
      /// the first entry. Example: with current culture "de-DE", entries "en-US" and "fr-FR", and
      /// default language "fr-FR", the result is the fr-FR URL; an entry "de" would not match
      /// "de-DE". An empty list throws on the [0] index.
      /// </summary>
      public static string Central_RegistrationUrl
      {
        get
        {
          string lDefaultLanguageValue = null;
          foreach (CentralConfigRegistrationUrl lCentralConfigRegistrationUrl in Central.RegistrationUrl)
          {
            if (lCentralConfigRegistrationUrl.Culture == CultureInfo.CurrentCulture.Name)
            {
              return lCentralConfigRegistrationUrl.Value;
            }
            if (lCentralConfigRegistrationUrl.Culture == Central.ClientConfig.DefaultLanguage)
            {
              lDefaultLanguageValue = lCentralConfigRegistrationUrl.Value;
            }
          }
          return lDefaultLanguageValue != null ? lDefaultLanguageValue : Central.RegistrationUrl[0].Value;
        }
      }

      /// <summary>
      /// Same lookup order as Central_RegistrationUrl, applied to ProductDetailUrl.
      /// </summary>
      public static string Central_ProductDetailUrl
      {
        get
        {
          string lDefaultLanguageValue = null;
          foreach (CentralConfigProductDetailUrl lCentralConfigProductDetailUrl in Central.ProductDetailUrl)
          {
            if (lCentralConfigProductDetailUrl.Culture == CultureInfo.CurrentCulture.Name)
            {
              return lCentralConfigProductDetailUrl.Value;
            }
            if (lCentralConfigProductDetailUrl.Culture == Central.ClientConfig.DefaultLanguage)
            {
              lDefaultLanguageValue = lCentralConfigProductDetailUrl.Value;
            }
          }
          return lDefaultLanguageValue != null ? lDefaultLanguageValue : Central.ProductDetailUrl[0].Value;
        }
      }

      /// <summary>
      /// Same lookup order as Central_RegistrationUrl, applied to RecoveryPasswdUrl.
      /// </summary>
      public static string Central_RecoveryPasswdUrl
      {
        get
        {
          string lDefaultLanguageValue = null;
          foreach (CentralConfigRecoveryPasswdUrl lCentralConfigRecoveryPasswdUrl in Central.RecoveryPasswdUrl)
          {
            if (lCentralConfigRecoveryPasswdUrl.Culture == CultureInfo.CurrentCulture.Name)
            {
              return lCentralConfigRecoveryPasswdUrl.Value;
            }
            if (lCentralConfigRecoveryPasswdUrl.Culture == Central.ClientConfig.DefaultLanguage)
            {
              lDefaultLanguageValue = lCentralConfigRecoveryPasswdUrl.Value;
            }
          }
          return lDefaultLanguageValue != null ? lDefaultLanguageValue : Central.RecoveryPasswdUrl[0].Value;
        }
      }

      /// <summary>
      /// Built on DataCommon.DBClient and refreshed only on first access, so the database must be
      /// reachable by then; later reads return the cached list.
      /// </summary>
      public static IdentityList Identities
      {
        get
        {
          if (identities == null)
          {
            identities = new IdentityList(DataCommon.DBClient);
            identities.Refresh();
          }
          return identities;
        }
      }

      public static LocalConfig Local
      {
        get
        {
          // Loaded once from Local.cfg in the root directory, which requires Initialize to have
          // run and seeded that file.
          if (local == null)
          {
            using (FileStream lFileStream = new FileStream(LocalConfigFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
              local = (LocalConfig) localSerializer.Deserialize(lFileStream);
            }

            // When UseHash is set, the password is decrypted once on load and kept in memory;
            // LocalUpdate writes the string as it was read.
            if (local.Database.UseHash)
            {
              storedConnectionString = local.Database.ConnectionString;
              local.Database.ConnectionString = DBConnectionStringParser.DecryptPassword(local.Database.ConnectionString);
            }
          }

          return local;
        }
      }

      public static string SystemName
      {
        get
        {
          return systemName;
        }
      }

      public static Identity UserIdentity
      {
        get
        {
          return userIdentity;
        }
        // The order matters: the home folder is set first because the cache, data and logs paths
        // read UserHomeDirectory, and those three also read Local for their folder names. For
        // example, identity ID "42" gives <root>\42 and <root>\42\<UserFolders.Cache>, each
        // created if absent. Setting null clears all four fields without touching the disk.
        set
        {
          userIdentity = value;

          userHomeDirectory = userIdentity == null ? null : ForceCreateDirectory(Path.Combine(rootConfigutationDirectoryName, userIdentity.ID));
          userCacheDirectory = userIdentity == null ? null : ForceCreateDirectory(Path.Combine(Config.UserHomeDirectory, Config.Local.UserFolders.Cache));
          userDataDirectory = userIdentity == null ? null : ForceCreateDirectory(Path.Combine(Config.UserHomeDirectory, Config.Local.UserFolders.Data));
          userLogsDirectory = userIdentity == null ? null : ForceCreateDirectory(Path.Combine(Config.UserHomeDirectory, Config.Local.UserFolders.Logs));
        }
      }

      public static string UserCacheDirectory
      {
        get
        {
          return userCacheDirectory;
        }
      }

      public static string UserDataDirectory
      {
        get
        {
          return userDataDirectory;
        }
      }

      public static string UserLogsDirectory
      {
        get
        {
          return userLogsDirectory;
        }
      }

      public static string UserHomeDirectory
      {
        get
        {
          return userHomeDirectory;
        }
      }

      /// <summary>
      /// Points to a fixed folder under the user's temp path; nothing here creates it.
      /// </summary>
      public static string UpdaterPath
      {
        get
        {
          return Path.Combine(Path.GetTempPath(), Config.cUpdaterDir);
        }
      }
	}

}
