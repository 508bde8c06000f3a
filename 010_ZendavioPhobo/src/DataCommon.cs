/*
 * Central static data access for the Phobo program. Initialize registers the database description
 * and the script resources, then builds three database clients from one connection settings
 * object; the data members depend on those clients from then on. Picture thumbnails are read
 * through a dedicated image client and cached per picture id in two dictionaries, one for plain
 * and one for fixed thumbnails. A forced variant re-reads a thumbnail and overwrites its cached
 * entry. Members that lock the third client serialize all use of it, while the others work on the
 * main client directly; a cached release id and the colour, font and picture caches are filled
 * lazily and reset by ClearCache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Zendavio.SQL.Module;
using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Common.ZLib;
using System.Security.Cryptography;
using Zendavio.SQL.Calroren;
using Zendavio.BrimeRel;
using Zendavio.Phobo.PhoboWebService;

namespace Zendavio.Phobo
{
  /// <summary>
  /// All members are static, and Initialize must run first; until then the clients and image
  /// dictionaries are null.
  /// </summary>
  internal class DataCommon
  {
    private static DBClient dbClient;
    private static DBClient dbClientForImages; // DBClient used only for image queries as it sometimes have to be open (when used inside query with more than one library/product/theme, or when used in own thread)
    private static DBClient threadSafeDBClient; // DBClient used by the thread-safe methods

    /// <summary>
    /// Cache of plain thumbnails keyed by picture id. Only non-null images are stored, so a picture
    /// with no thumbnail is queried again on every request.
    /// </summary>
    private static Dictionary<int, Image> imageList;

    public static DataProducts ProductList;
    public static DataThemes ThemeList;
    public static DataThemePictures ThemePictures;

    public static void Initialize()
    {
      ModuleCommons.Initialize();
      PhoboCommons.Initialize();

      // registration of database script containers
      DBDatabaseDescription.RegisterDescription(new PhoboDatabaseInfo());

      DBScriptList.GlobalData = new DBScriptListResourceData("Zendavio.Phobo.Resources", "CallaViaScripts",
        System.Reflection.Assembly.GetExecutingAssembly());

      DBThreadDatabaseConnection lThreadDatabaseConnection = new DBThreadDatabaseConnection();

      lThreadDatabaseConnection.ConnectionString = Config.Local.Database.ConnectionString;
      lThreadDatabaseConnection.DatabasePlatform = DBConsts.PlatformFromText(Config.Local.Database.DatabaseType);
      lThreadDatabaseConnection.DatabaseName = Config.UserDatabaseFileName;

      // Looking up the "Phobo" description relies on the registration above, so these
      // constructions must follow it. The clients are kept apart so that image reads and locked
      // background work never disturb the main client's current query text and parameters.
      dbClient = new DBClient(lThreadDatabaseConnection, DBDatabaseDescription.DescriptionForDatabase("Phobo"));
      dbClientForImages = new DBClient(lThreadDatabaseConnection, DBDatabaseDescription.DescriptionForDatabase("Phobo"));
      threadSafeDBClient = new DBClient(lThreadDatabaseConnection, DBDatabaseDescription.DescriptionForDatabase("Phobo"));
      // The later version's classes reach the database through their thread's client; on the
      // program's thread that is the program's own.
      DBClient.ThreadDBClient = dbClient;

      // Both thumbnail caches start empty on each Initialize call, so calling it again drops every
      // cached image.
      imageList = new Dictionary<int, Image>();
      imageListFixed = new Dictionary<int, Image>();
    }
    /// <summary>
    /// Disconnects the main and image clients only when they are open, so a repeated call does
    /// nothing further; the lock-guarded client is left as it is.
    /// </summary>
    public static void CloseConnection()
    {
      if (dbClient.Connection.IsOpen()) dbClient.Connection.Disconnect();
      if (dbClientForImages.Connection.IsOpen()) dbClientForImages.Connection.Disconnect();
    }

    public static DBClient DBClient
    {
      get { return dbClient; }
    }
    public static DBClient DBClientForImages
    {
      get { return dbClientForImages; }
    }

    /// <summary>
    /// Chooses between the cached lookup and the forced re-read; either way a null id yields null
    /// without a query.
    /// </summary>
    public static Image GetImageThumb(object DBValue, bool aForce)
    {
      if (!aForce) return GetImageThumb(ConvertUtils.DBObjectToInt32Nullable(DBValue));
      else return GetImageThumbForce(ConvertUtils.DBObjectToInt32Nullable(DBValue));
    }
    /// <summary>
    /// Returns the cached thumbnail when present; otherwise it queries once and caches the result.
    /// For example, a first call for id 42 reads the database and a second call returns the same
    /// Image object from imageList.
    /// </summary>
    public static Image GetImageThumb(int? aPicID)
    {
      if (aPicID == null) return null;

      Image lImage = null;

      // seek image in our caching list
      if (imageList.TryGetValue(aPicID.Value, out lImage)) return lImage;

      lImage = GetImageThumbInternally(aPicID.Value, false);

      return lImage;
    }
    /// <summary>
    /// Skips the cache check and always queries. It replaces the cached entry when the read finds a
    /// thumbnail; when the read finds none, the old entry stays.
    /// </summary>
    public static Image GetImageThumbForce(int? aPicID)
    {
      if (aPicID == null) return null;

      return GetImageThumbInternally(aPicID.Value, true);
    }
    private static Image GetImageThumbInternally(int aPicID, bool aForce)
    {
      Image lImage = null;
      // Unlike the fixed variant, this always goes through Query.Execute with a delegate, whatever
      // the state of the image client's connection.
      dbClientForImages.Query.Execute( delegate
      {
        lImage = ReadPictureThumbFromDB(aPicID);
      });

      if (lImage != null) AddImageToList(imageList, aPicID, lImage, aForce);

      return lImage;
    }
    /// <summary>
    /// Works on the image client's single Query, setting the command text and the picID parameter
    /// just before executing. Only the first row's thuThumb is converted, and no row gives null.
    /// </summary>
    private static Image ReadPictureThumbFromDB(int aPicID)
    {
      dbClientForImages.AssignQueryCommandText("PictureThumb");
      dbClientForImages.Query.Parameters.Add("picID", aPicID);

      using (IDataReader lReader = dbClientForImages.Query.ExecuteReader())
        if (lReader.Read())
          return ConvertUtils.DBObjectToImage(lReader["thuThumb"]);

      return null;
    }
    /// <summary>
    /// Without force, Dictionary.Add throws if the id is already present; callers avoid this by
    /// reaching here only after a cache miss. With force, the entry is overwritten or added.
    /// </summary>
    private static void AddImageToList(Dictionary<int, Image> aList, int aPicID, Image aImage, bool aForce)
    {
      if (!aForce) aList.Add(aPicID, aImage);
      else
      {
        Image lImage = null;
        aList.TryGetValue(aPicID, out lImage);
        if (lImage != null) aList[aPicID] = aImage;
        else aList.Add(aPicID, aImage);
      }
    }

    /// <summary>
    /// Separate cache for fixed thumbnails, so one picture id can hold both kinds at once.
    /// </summary>
    private static Dictionary<int, Image> imageListFixed;

    public static Image GetImageThumbFixed(object DBValue, bool aForce)
    {
      if (!aForce) return GetImageThumbFixed(ConvertUtils.DBObjectToInt32Nullable(DBValue));
      else return GetImageThumbFixedForce(ConvertUtils.DBObjectToInt32Nullable(DBValue));
    }
    public static Image GetImageThumbFixed(int? aPicID)
    {
      if (aPicID == null) return null;

      Image lImage = null;

      // seek image in our caching list
      if (imageListFixed.TryGetValue(aPicID.Value, out lImage)) return lImage;

      lImage = GetImageThumbFixedInternally(aPicID.Value, false);

      return lImage;
    }
    public static Image GetImageThumbFixedForce(int? aPicID)
    {
      if (aPicID == null) return null;

      return GetImageThumbFixedInternally(aPicID.Value, true);
    }
    private static Image GetImageThumbFixedInternally(int aPicID, bool aForce)
    {
      Image lImage = null;
      // When the image client's connection is already open, the read runs directly on it;
      // otherwise it is wrapped in Query.Execute.
      if (dbClientForImages.Connection.IsOpen())
        lImage = ReadPictureThumbFixedFromDB(aPicID);
      else
        dbClientForImages.Query.Execute( delegate
        {
          lImage = ReadPictureThumbFixedFromDB(aPicID);
        });

      if (lImage != null) AddImageToList(imageListFixed, aPicID, lImage, aForce);

      return lImage;
    }
    private static Image ReadPictureThumbFixedFromDB(int aPicID)
    {
      dbClientForImages.AssignQueryCommandText("PictureThumbFixed");
      dbClientForImages.Query.Parameters.Add("picID", aPicID);

      using (IDataReader lReader = dbClientForImages.Query.ExecuteReader())
        if (lReader.Read())
          return ConvertUtils.DBObjectToImage(lReader["thuThumbFixed"]);

      return null;
    }

    #region Upload and Download of a publication from the WWW
    /// <summary>
    /// Allocates public ids for all the publications in the localDB with local id
    /// </summary>
    public static Dictionary<int, int> AllocatePublicPubIDs(PhoboWebService.PhoboWebService aWebService,
      string aUserName, string aPassword)
    {
      // result - map local <-> public
      Dictionary<int, int> lIDs = new Dictionary<int, int>();
      // data table with all created items
      DataTable lDTCreated = new DataTable();
      DBClient.AssignQueryCommandText("SelectPublicationsForUpload");
      // An empty result returns an empty map without contacting the web service.
      DBClient.Query.ExecuteDataTable(lDTCreated);
      // additional checking
      if (lDTCreated.Rows.Count == 0)
        return lIDs;

      // allocate public ids
      foreach (DataRow lCreated in lDTCreated.Rows)
      {
        int lPubID = (int)lCreated["pubID"];
        // A negative pubID marks a local-only publication. Each one gets a public id, which is
        // written back with UpdatePublicationID and recorded; for example, local -3 allocated 517
        // adds -3 -> 517. Rows with zero or positive ids stay out of the map.
        if (lPubID < 0)
        {
          // One web service call per publication, and the database update follows it. If a call
          // throws, rows already updated stay updated and the map built so far is not returned.
          int lPublicPubID = aWebService.AllocatePublicationID();
          //update the entries in the database
          DBClient.AssignQueryCommandText("UpdatePublicationID");
          DBClient.Query.Parameters.Add("pubID", lPubID);
          DBClient.Query.Parameters.Add("newPubID", "pubID", lPublicPubID);
          DBClient.Query.Execute();

          lIDs.Add(lPubID, lPublicPubID);
          lPubID = lPublicPubID;
        }
      }
      return lIDs;
    }

    public static void InitCaches(int aPublicationID)
    {
      // The layout classes read through the thread's client; here that is the program's own.
      Zendavio.Common.Data.DBClient.ThreadDBClient = DBClient;
      // The thread client is assigned first so the cache constructors here use the main client.
      // Colours and fonts are created once, while the pictures cache is created for the given
      // publication, or re-read for it if it already exists.
      if (EdColors.ColorsCache == null) EdColors.ColorsCache = new EdColors();
      if (EdFonts.FontsCache == null) EdFonts.FontsCache = new EdFonts();
      if (EdPictures.PicturesCache == null) EdPictures.PicturesCache = new EdPictures(aPublicationID);
      else EdPictures.PicturesCache.ReRead(aPublicationID);
    }

    static int? currentRelease = null;
    /// <summary>
    /// Returns ID of the current Release (this info is cached).
    /// </summary>
    public static int? CurrentRelease
    {
      get
      {
        // Checked before taking the lock, so once the value is set it is returned without touching
        // the database. A null scalar leaves the field null and the next read queries again;
        // ClearCache resets it to force a re-read.
        if (currentRelease == null)
          lock (threadSafeDBClient)
          {
            threadSafeDBClient.AssignQueryCommandText("GetCurrentRelease");
            currentRelease = (int?)threadSafeDBClient.Query.ExecuteScalar();
          }

        return currentRelease;
      }
    }

    public static DesignAvailability GetDesignAvailability(int aDesignID)
    {
      int lReleaseIDLocal = 0;
      int lReleaseIDWWW = 0;

      DBClient.AssignQueryCommandText("GetDesignRelease");
      DBClient.Query.Parameters.Add("degID", aDesignID);
      // Throws ApplicationException when no row exists for the design.
      DBClient.Query.Execute(delegate
      {
        using (IDataReader lReader = DBClient.Query.ExecuteReader())
        {
          if (lReader.Read())
          {
            lReleaseIDLocal = (int)lReader["relIDLocal"];
            lReleaseIDWWW = (int)lReader["relIDWWW"];
          }
          else throw new ApplicationException(String.Format("Design {0} does not exist.", aDesignID));
        }
      });

      // A local release of -1 means NotAvailable, and a local release behind the web one means
      // Obsolete (for example, local 4 and WWW 6). An equal or newer local release gives
      // Available.
      if (lReleaseIDLocal == -1) return DesignAvailability.NotAvailable;
      else if (lReleaseIDLocal < lReleaseIDWWW) return DesignAvailability.Obsolete;
      else return DesignAvailability.Available;
    }
    #endregion

    #region Cached values management
    /// <summary>
    /// The colour and font caches re-read in place instead of being discarded, while the picture
    /// cache and the data lists are emptied. The thumbnail dictionaries are not touched.
    /// </summary>
    public static void ClearCache()
    {
      currentRelease = null;
      if (EdColors.ColorsCache != null) EdColors.ColorsCache.ReRead();
      if (EdFonts.FontsCache != null) EdFonts.FontsCache.ReRead();
      if (EdPictures.PicturesCache != null) EdPictures.PicturesCache.Clear();
      if (ProductList != null) ProductList.Clear();
      if (ThemeList != null) ThemeList.Clear();
      if (ThemePictures != null) ThemePictures.Clear();
    }

    #region Thread-safe methods
    public static void UpdatePublicationState(int aPubID, enPublicationState aState)
    {
      // The lock keeps one thread's command text and parameters from mixing with another's on the
      // shared client between assignment and execution. Every member using threadSafeDBClient
      // takes this lock.
      lock (threadSafeDBClient)
      {
        threadSafeDBClient.AssignQueryCommandText("UpdatePublicationState");
        threadSafeDBClient.Query.Parameters.Add("pubID", aPubID);
        threadSafeDBClient.Query.Parameters.Add("pubState", aState);
        threadSafeDBClient.Query.Execute();
      }
    }

    public static void UpdateImageState(int aOimID, enOfflineImageState aState)
    {
      lock (threadSafeDBClient)
      {
        threadSafeDBClient.AssignQueryCommandText("UpdateImageState");
        threadSafeDBClient.Query.Parameters.Add("oimID", aOimID);
        threadSafeDBClient.Query.Parameters.Add("oimState", aState);
        threadSafeDBClient.Query.Execute();
      }
    }

    public static void UpdateImageUploadedCount(int aOimID, long aUploadedSize)
    {
      lock (threadSafeDBClient)
      {
        threadSafeDBClient.AssignQueryCommandText("UpdateImageUploadedSize");
        threadSafeDBClient.Query.Parameters.Add("oimID", aOimID);
        threadSafeDBClient.Query.Parameters.Add("oimUploadedSize", aUploadedSize);
        threadSafeDBClient.Query.Execute();
      }
    }

    /// <summary>
    /// Runs the same script as AllocatePublicPubIDs but under the lock, returning each pubID in the
    /// order the reader yields them; an empty result gives an empty array.
    /// </summary>
    public static int[] GetCreatedPublications()
    {
      List<int> lPubIDs = new List<int>();

      lock (threadSafeDBClient)
      {
        threadSafeDBClient.AssignQueryCommandText("SelectPublicationsForUpload");
        threadSafeDBClient.Query.Execute(delegate
          {
            using (IDataReader lReader = threadSafeDBClient.Query.ExecuteReader())
              while (lReader.Read())
                lPubIDs.Add((int)lReader["pubID"]);
          });
      }

      return lPubIDs.ToArray();
    }

    public static int[] GetOrderedPublications()
    {
      List<int> lPubIDs = new List<int>();

      lock (threadSafeDBClient)
      {
        threadSafeDBClient.AssignQueryCommandText("SelectOrderedPublications");
        threadSafeDBClient.Query.Execute(delegate
          {
            using (IDataReader lReader = threadSafeDBClient.Query.ExecuteReader())
              while (lReader.Read())
                lPubIDs.Add((int)lReader["pubID"]);
          });
      }

      return lPubIDs.ToArray();
    }

    /// <summary>
    /// Values are read into locals inside the delegate because an anonymous method cannot capture
    /// out parameters. When no row matches, the outputs are 0, 0, state 0 and a null name.
    /// </summary>
    public static void GetPublicationForValidation(int aPubID, out int aProID, out int aPvaID, out enPublicationState aPubState, out string aPubName)
    {
      lock (threadSafeDBClient)
      {
        int lProID = 0;
        int lPvaID = 0;
        int lPubState = 0;
        string lPubName = null;
        threadSafeDBClient.AssignQueryCommandText("SelectPublicationForValidation");
        threadSafeDBClient.Query.Parameters.Add("pubID", aPubID);
        threadSafeDBClient.Query.Execute(delegate
          {
            using (IDataReader lReader = threadSafeDBClient.Query.ExecuteReader())
              if (lReader.Read())
              {
                lProID = (int)lReader["proID"];
                lPvaID = (int)lReader["pvaID"];
                lPubState = Convert.ToInt32(lReader["pubState"]);
                lPubName = Convert.ToString(lReader["pubName"]);
              }
          });

        aProID = lProID;
        aPvaID = lPvaID;
        aPubState = (enPublicationState)lPubState;
        aPubName = lPubName;
      }
    }
    #endregion
    #endregion

    // helper methods for image ordering
    public static int GetPageImageOrder(int aPageIndex)
    {
      // Gives each page a block of 1000 order values far below zero, so pages sort by index; page
      // 0 is -1,000,000 and page 3 is -997,000.
      return -1000 * (1000 - aPageIndex);
    }
    public static int GetPlacedImageOrder(int aPageIndex, int aImageIndex)
    {
      // Adds the image's index within its page block, so page 3, image 5 is -996,995. Indexes 0 to
      // 999 stay inside the page's own block.
      return GetPageImageOrder(aPageIndex) + aImageIndex;
    }
  }

  #region Page Templates
  /// <summary>
  /// One page template row, holding its picture id and thumbnail.
  /// </summary>
  public class DataPageTemplate
  {
    public int PgtID;
    public int PicID;
    public Image PicThumb;

    public void ReadFromReader(IDataReader aReader)
    {
      PgtID = Convert.ToInt32(aReader["pgtID"]);
      PicID = Convert.ToInt32(aReader["picID"]);
      // Fetched through the cached thumbnail lookup, which queries on the image client, so it can
      // run while the DBClient reader in DataPageTemplates.ReRead is still open.
      PicThumb = DataCommon.GetImageThumb(PicID);
    }
  }

  public class DataPageTemplates : List<DataPageTemplate>
  {
    public void ReRead(int aDegID, PageTemplateSuitable aSuitable)
    {
      // The list is emptied first, so an unrecognised suitability value leaves it empty, because
      // the default branch returns before any query.
      Clear();

      switch (aSuitable)
      {
        case PageTemplateSuitable.LeftPage:
          DataCommon.DBClient.AssignQueryCommandText("Select PageTemplates for left page");
          break;
        case PageTemplateSuitable.RightPage:
          DataCommon.DBClient.AssignQueryCommandText("Select PageTemplates for right page");
          break;
        case PageTemplateSuitable.DoublePage:
          DataCommon.DBClient.AssignQueryCommandText("Select PageTemplates for double page");
          break;
        default:
          return;
      }

      DataCommon.DBClient.Query.Parameters.Add("degID", aDegID);
      DataCommon.DBClient.Query.Execute(delegate
      {
        using (IDataReader lReader = DataCommon.DBClient.Query.ExecuteReader())
          while (lReader.Read())
          {
            DataPageTemplate lTemplate = new DataPageTemplate();
            lTemplate.ReadFromReader(lReader);
            this.Add(lTemplate);
          }
      });
    }

    /// <summary>
    /// Returns -1 when no template has the id, as List.FindIndex does.
    /// </summary>
    public int GetIndexByID(int aPgtID)
    {
      return this.FindIndex(delegate(DataPageTemplate aPageTemplate)
        { return aPageTemplate.PgtID == aPgtID; });
    }
  }
  #endregion
}
