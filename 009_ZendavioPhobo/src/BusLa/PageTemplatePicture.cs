/*
 * A page template picture is a read-only record built from one data reader row, and its thumbnail
 * image is loaded from the database on first use. DatabaseAccess runs every query through the
 * database client stored for the current thread. Initialize registers the database description and
 * the embedded script list. CreateDBClient then builds that thread's client, and the query helpers
 * need it in place. Each helper sets a named command on the client's single Query, adds its
 * parameters and executes it, so commands on one thread run one after another.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Zendavio.Common.BusLa;
using Zendavio.Common.Data;
using Zendavio.Common;
using Zendavio.SQL.Calroren;

namespace Zendavio.Phobo.BusLa
{
  /// <summary>
  /// All state is set by Load; the public surface has getters only, so an instance cannot be
  /// changed after it is read.
  /// </summary>
  [Serializable]
  public class PageTemplatePicture : BusinessObject<PageTemplatePicture>
  {
    private int pgtID;
    private enPageTemplateInteligence pgtInteligence;
    private enPageTemplateSuitable pgtSuitable;
    private int pgtPictureCount;
    private int? dstID;
    private int ptpVariant;
    private bool ptpMirror;
    private int? picID;
    /// <summary>
    /// The image is neither serialized nor tracked for undo, so after deserialization it is null
    /// and the Thumbnail getter fetches it again.
    /// </summary>
    [NonSerialized, NoUndo]
    private Image thumbnail;

    public int PgtID {
      get { return pgtID; }
    }
    public enPageTemplateInteligence PgtInteligence {
      get { return pgtInteligence; }
    }
    public enPageTemplateSuitable PgtSuitable {
      get { return pgtSuitable; }
    }
    public int PgtPictureCount {
      get { return pgtPictureCount; }
    }
    public string PgtName { get; private set; }
    public int? DstID {
      get { return dstID; }
    }
    public int PtpVariant {
      get { return ptpVariant; }
    }
    public bool PtpMirror {
      get { return ptpMirror; }
    }
    public Image Thumbnail {
      get {
        // If the query returns no row, thumbnail stays null, and every later access runs the query
        // again.
        if (thumbnail == null) {
          LoadThumbnail();
        }
        return thumbnail;
      }
    }

    /// <summary>
    /// Reads only the first row of the named query for this picID and converts its thuThumb column
    /// to an Image; a null picID is passed to the parameter unchanged.
    /// </summary>
    private void LoadThumbnail()
    {
      DatabaseAccess.DBClient.AssignQueryCommandText("Read PictureThumb");
      DatabaseAccess.DBClient.Query.Parameters.Add("picID", picID);

      // The reader is opened and disposed inside the callback given to Execute, so it is closed
      // before Execute returns.
      DatabaseAccess.DBClient.Query.Execute( () => {
        using (IDataReader aDataReader = DatabaseAccess.DBClient.Query.ExecuteReader()) {
          if (aDataReader.Read()) {
            thumbnail = ConvertUtils.DBObjectToImage(aDataReader["thuThumb"]);
          }
        }
      });
    }

    /// <summary>
    /// Maps the current row of a reader the caller has already positioned; no Read call is made
    /// here.
    /// </summary>
    internal static PageTemplatePicture Load(IDataReader aDataReader)
    {
      PageTemplatePicture aPageTemplatePicture = new PageTemplatePicture();
      aPageTemplatePicture.pgtID = Convert.ToInt32( aDataReader["pgtID"] );
      // Enum.ToObject accepts any integral value, including ones the enum does not define, so no
      // range check happens here.
      aPageTemplatePicture.pgtInteligence = (enPageTemplateInteligence) Enum.ToObject(typeof(enPageTemplateInteligence),aDataReader["pgtInteligence"]);
      aPageTemplatePicture.pgtSuitable = (enPageTemplateSuitable) Enum.ToObject( typeof(enPageTemplateSuitable), aDataReader["pgtSuitable"] );
      aPageTemplatePicture.pgtPictureCount = Convert.ToInt32( aDataReader["pgtPictureCount"] );
      aPageTemplatePicture.PgtName = aDataReader["pgtName"].ToString();
      // A database NULL becomes a null int? rather than failing in Convert.ToInt32; picID below is
      // handled the same way.
      aPageTemplatePicture.dstID = (aDataReader["dstID"] != DBNull.Value ?Convert.ToInt32( aDataReader["dstID"] ) : (int?) null);
      aPageTemplatePicture.ptpVariant = Convert.ToInt32( aDataReader["ptpVariant"] );
      // Any nonzero stored value counts as mirrored, so 1 or 2 gives true and only 0 gives false.
      aPageTemplatePicture.ptpMirror = (Convert.ToInt32( aDataReader["ptpMirror"] )==0?false:true);
      aPageTemplatePicture.picID = (aDataReader["picID"] != DBNull.Value ? Convert.ToInt32( aDataReader["picID"] ) : (int?) null);
      // Marks the object as an existing record, not a new one.
      aPageTemplatePicture.isNew = false;
      return aPageTemplatePicture;
    }
  }

  /// <summary>
  /// Groups startup, schema upgrade and the publication and image queries, all on the current
  /// thread's client.
  /// </summary>
  public static class DatabaseAccess
  {
    public static DBClient DBClient {
      // The client is per thread: it is null-or-unset until CreateDBClient runs on that thread.
      get { return DBClient.ThreadDBClient; }
    }

    /// <summary>
    /// Run this before CreateDBClient, which looks up a registered database description by name.
    /// </summary>
    public static void Initialize()
    {
      Zendavio.SQL.Module.ModuleCommons.Initialize();
      PhoboCommons.Initialize();

      DBDatabaseDescription.RegisterDescription( new PhoboDatabaseInfo() );
      // Scripts come from resources embedded in this assembly, under the given base name and list
      // name.
      DBScriptList.GlobalData = new DBScriptListResourceData( "Zendavio.Phobo.BusLa.Resources", "CallaViaScripts", 
              System.Reflection.Assembly.GetExecutingAssembly() );
    }

    public static DBThreadDatabaseConnection GetConnectionParams( string aDisplayName )
    {
      // Connection string, user database file and database type come from local configuration; the
      // display name only labels the connection.
      DBThreadDatabaseConnection aDatabaseConnection = new DBThreadDatabaseConnection(Config.Local.Database.ConnectionString, Config.UserDatabaseFileName,
             Config.Local.Database.DatabaseType, aDisplayName, "Phobo");
      return aDatabaseConnection;
    }
    public static void CreateDBClient()
    {
      DBThreadDatabaseConnection aDatabaseConnection = GetConnectionParams("Main");
      DBClient aDBClient = new DBClient( aDatabaseConnection,
          DBDatabaseDescription.DescriptionForDatabase(aDatabaseConnection.DescriptionName));
      // Sets the client only for the calling thread; any other thread that uses DatabaseAccess
      // must call this itself.
      DBClient.ThreadDBClient = aDBClient;  
    }

        /// <summary>
        /// Copies the description's hotfix archive into a fresh temporary folder, unzips it there,
        /// has the connection upgrade from that folder, and deletes the folder.
        /// </summary>
        public static void UpgradeStructure()
        {
            // Produces the temp path, a separator, a new GUID and a trailing separator, so each
            // call gets its own empty folder.
            string tempDirectory = string.Format("{0}{1}{2}{1}", System.IO.Path.GetTempPath(), System.IO.Path.DirectorySeparatorChar, Guid.NewGuid());
            System.IO.Directory.CreateDirectory(tempDirectory);
            try {
                // Extract to Temp
                using (System.IO.Stream hotfixStream = DBClient.Connection.DatabaseDescription.GetHotfixArchiveStream() ) {
                    string hotfixFilename = tempDirectory + System.IO.Path.DirectorySeparatorChar + "hotfix";
                    using (System.IO.Stream fileOutput = System.IO.File.Create(hotfixFilename)) {
                        System.IO.BinaryReader aReader = new  System.IO.BinaryReader(hotfixStream);
                        System.IO.BinaryWriter aWriter = new System.IO.BinaryWriter(fileOutput);
                        // Reads the whole stream in one call sized by its Length, so the stream
                        // must report a length and be under 2 GB.
                        aWriter.Write(aReader.ReadBytes((int) hotfixStream.Length));
                        aWriter.Flush();
                        aWriter.Close();
                        aReader.Close();
                        ICSharpCode.SharpZipLib.Zip.FastZip aZipFile = new ICSharpCode.SharpZipLib.Zip.FastZip();
                        // An empty file filter extracts every entry of the archive into the temp
                        // folder next to the copied file.
                        aZipFile.ExtractZip(hotfixFilename, tempDirectory, string.Empty);
                    }
                }

                // Upgrade
                DBClient.Connection.UpgradeDatabase(tempDirectory);

            } finally {
                // Errors while deleting are swallowed so that cleanup cannot replace the upgrade's
                // own result or exception.
                try {
                    System.IO.Directory.Delete(tempDirectory, true);
                } catch {}
            }
        }
        
        public static int? GetCurrentRelease()
        {
            DBClient.ThreadDBClient.AssignQueryCommandText("GetCurrentRelease");
            // The scalar is cast directly to int?, so the query must return an int or null; a
            // DBNull result would make the cast throw.
            return (int?) DBClient.ThreadDBClient.Query.ExecuteScalar();
        }

    public static void CommitDesignUpdate( int aDesignID )
    {
      DBClient.ThreadDBClient.AssignQueryCommandText("CommitDesignUpdate" );
      DBClient.ThreadDBClient.Query.Parameters.Add("degID", aDesignID );
      DBClient.ThreadDBClient.Query.Execute();
    }

    /// <summary>
    /// Returns the pubID of every row in query order; no rows give an empty array. The column is
    /// unboxed straight to int, so it must be stored as int.
    /// </summary>
    public static int[] GetAllPublications()
    {
      List<int> lPubIDs = new List<int>();
      DBClient.ThreadDBClient.AssignQueryCommandText("SelectAllPublications" );

      DBClient.ThreadDBClient.Query.Execute( () => {
        using (IDataReader aDataReader = DBClient.ThreadDBClient.Query.ExecuteReader()) {
          while (aDataReader.Read()) {
            lPubIDs.Add((int)aDataReader["pubID"]);
          }
        }
      });
      return lPubIDs.ToArray();
    }

    /// <summary>
    /// Same pattern as GetAllPublications, using the SelectUnhiddenPublications command.
    /// </summary>
    public static int[] GetUnhiddenPublications() {
      List<int> lPubIDs = new List<int>();
      DBClient.ThreadDBClient.AssignQueryCommandText("SelectUnhiddenPublications");

      DBClient.ThreadDBClient.Query.Execute(() => {
        using (IDataReader aDataReader = DBClient.ThreadDBClient.Query.ExecuteReader()) {
          while (aDataReader.Read()) {
            lPubIDs.Add((int)aDataReader["pubID"]);
          }
        }
      });
      return lPubIDs.ToArray();
    }

    /// <summary>
    /// Same pattern, using the SelectCreatedPublications command.
    /// </summary>
    public static int[] GetCreatedPublications()
    {
      List<int> lPubIDs = new List<int>();
      DBClient.ThreadDBClient.AssignQueryCommandText("SelectCreatedPublications");

      DBClient.ThreadDBClient.Query.Execute( () => {
        using (IDataReader aDataReader = DBClient.ThreadDBClient.Query.ExecuteReader()) {
          while (aDataReader.Read()) {
            lPubIDs.Add((int)aDataReader["pubID"]);
          }
        }
      });
      return lPubIDs.ToArray();
    }
    /// <summary>
    /// Same pattern, using the SelectOrderedPublications command.
    /// </summary>
    public static int[] GetOrderedPublications()
    {
      List<int> lPubIDs = new List<int>();
      DBClient.ThreadDBClient.AssignQueryCommandText("SelectOrderedPublications");

      DBClient.ThreadDBClient.Query.Execute( () => {
        using (IDataReader aDataReader = DBClient.ThreadDBClient.Query.ExecuteReader()) {
          while (aDataReader.Read()) {
            lPubIDs.Add((int)aDataReader["pubID"]);
          }
        }
      });
      return lPubIDs.ToArray();
    }

    public static int[] GetPublicationsWithLocalPubID() {
      List<int> lPubIDs = new List<int>();
      // Goes through the DBClient property, which is the same thread client the other methods use
      // directly.
      DBClient.AssignQueryCommandText("Select Publications with local pubID");

      DBClient.Query.Execute( () => {
        using (IDataReader aDataReader = DBClient.Query.ExecuteReader()) {
          while (aDataReader.Read()) lPubIDs.Add((int)aDataReader["pubID"]);
        }
      });
      return lPubIDs.ToArray();
    }

    public static void UpdatePublicationState(int aPubID, enPublicationState aState)
    {
      DBClient.ThreadDBClient.AssignQueryCommandText("UpdatePublicationState" );
      DBClient.ThreadDBClient.Query.Parameters.Add("pubID", aPubID );
      DBClient.ThreadDBClient.Query.Parameters.Add("pubState", aState );
      DBClient.ThreadDBClient.Query.Execute();
    }
    /// <summary>
    /// Runs two commands in order: first the publication's own ID changes from aPubID to aNewPubID,
    /// then pictures whose parent is aPubID are moved to the new ID.
    /// </summary>
    public static void UpdatePublicationID(int aPubID, int aNewPubID)
    {
        DBClient.ThreadDBClient.AssignQueryCommandText("UpdatePublicationID" );
        DBClient.ThreadDBClient.Query.Parameters.Add("pubID", aPubID );
        DBClient.ThreadDBClient.Query.Parameters.Add("newPubID", "pubID", aNewPubID );
        DBClient.ThreadDBClient.Query.Execute();

        DBClient.ThreadDBClient.AssignQueryCommandText("UpdatePublicationPictureID");
        DBClient.ThreadDBClient.Query.Parameters.Add("picParentID", aPubID);
        DBClient.ThreadDBClient.Query.Parameters.Add("newPicParentID", "picParentID", aNewPubID);
        DBClient.ThreadDBClient.Query.Execute();
    }
    public static string GetPublicationName(int aPubID)
    {
      DBClient.ThreadDBClient.AssignQueryCommandText("SelectPublicationName" );
      DBClient.ThreadDBClient.Query.Parameters.Add("pubID", aPubID );
      return DBClient.ThreadDBClient.Query.ExecuteScalar().ToString();
    }

    /// <summary>
    /// Only the first matching row is read. If none matches, the outputs keep their defaults: 0, 0,
    /// state 0 and a null name.
    /// </summary>
    public static void GetPublicationForValidation(int aPubID, out int aProID, out int aPvaID, out Zendavio.SQL.Calroren.enPublicationState aPubState, out string aPubName)
    {
      int lProID = 0;
      int lPvaID = 0;
      int lPubState = 0;
      string lPubName = null;

      DBClient.ThreadDBClient.AssignQueryCommandText("SelectPublicationForValidation" );
      DBClient.ThreadDBClient.Query.Parameters.Add("pubID", aPubID );
      DBClient.ThreadDBClient.Query.Execute( () => {
        using (IDataReader aDataReader = DBClient.ThreadDBClient.Query.ExecuteReader()) {
          if (aDataReader.Read()) {
            lProID = (int) aDataReader["proID"];
            lPvaID = (int)aDataReader["pvaID"];
            // State and name pass through Convert, while the two IDs are unboxed directly and must
            // be stored as int.
            lPubState = Convert.ToInt32( aDataReader["pubState"] );
            lPubName = Convert.ToString( aDataReader["pubName"] );
          }
        }
      });
      aProID = lProID;
      aPvaID = lPvaID;
      // The int is cast to the enum without validation, so undefined values pass through.
      aPubState = (enPublicationState) lPubState;
      aPubName = lPubName;
    }

    public static void UpdateImageState(int aOimID, enOfflineImageState aState)
    {
      // Sets one offline image, chosen by its oimID, to the given state.
      DBClient.ThreadDBClient.AssignQueryCommandText("UpdateImageState" );
      DBClient.ThreadDBClient.Query.Parameters.Add("oimID", aOimID );
      DBClient.ThreadDBClient.Query.Parameters.Add("oimState", aState );
      DBClient.ThreadDBClient.Query.Execute();
    }

    /// <summary>
    /// Runs the Reopen Publication Images command for all images of the given publication.
    /// </summary>
    public static void ReopenPublicationImages(int aPubID) {
      DBClient.ThreadDBClient.AssignQueryCommandText("Reopen Publication Images");
      DBClient.ThreadDBClient.Query.Parameters.Add("pubID", aPubID );
      DBClient.ThreadDBClient.Query.Execute();
    }
  }
}
