/*
 * Builds a Firebird database from the shipped schema in a temporary folder, runs the program's
 * start steps on it and checks the data layer against it. DatabaseFixture does the setup once: it
 * points the user's application-data folder and Config's central folder at the temporary folder,
 * initialises DataCommon, connects both clients and installs the repository's base data, recording
 * the upgrade flag and the release before and after. DatabaseTests takes that fixture in its
 * constructor and works on the static DataCommon.DBClient, whose single Query object every helper
 * rewrites, so each command must be built and executed before the next is assigned. Dispose closes
 * the connection and deletes the temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using Zendavio.Common.Data;
using Zendavio.Phobo;
using Zendavio.Phobo.Replication;
using Zendavio.SQL.Calroren;

namespace CallaVia.Tests
{
    /// <summary>
    /// The start steps of Program.Main, once for the class: the user's folder (under a temporary
    /// XDG_CONFIG_HOME) holds the Local.cfg template and a callavia.fdb made from the shipped schema;
    /// then Config.Initialize, DataCommon.Initialize, Connect, and the base data when the database
    /// has no release.
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        /// <summary>
        /// Four levels up from the output folder: a base directory of
        /// &lt;repo&gt;/tests/bin/Debug/&lt;framework&gt;/ gives &lt;repo&gt;, which the Local.cfg,
        /// Central.cfg and basedata paths below are relative to.
        /// </summary>
        public static readonly string RepoFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        /// <summary>
        /// A new GUID per fixture, so each run gets its own empty folder; everything the fixture
        /// writes lies beneath it, and Dispose deletes it as a whole.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "callavia-db-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read before Connect, so it reflects the freshly built schema.
        /// </summary>
        public readonly bool NeededUpgrade;
        /// <summary>
        /// Nullable because CurrentRelease has no value on a database that holds no release yet,
        /// which the first test asserts for ReleaseBefore.
        /// </summary>
        public readonly int? ReleaseBefore, ReleaseAfter;

        public DatabaseFixture()
        {
            // Must come before the first ApplicationData lookup: on Unix, .NET resolves
            // SpecialFolder.ApplicationData from XDG_CONFIG_HOME, so lRoot falls under Folder
            // rather than the user's real configuration.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            string lRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                Path.Combine("Fabrikam", ConfigurationManager.AppSettings["SystemName"], "CallaVia"));
            Directory.CreateDirectory(lRoot);
            // File.Copy throws if the target exists; the folder is new, so it does not.
            File.Copy(Path.Combine(RepoFolder, "010_ZendavioPhobo/src/Install/Local.cfg"), Path.Combine(lRoot, "Local.cfg"));
            CreateDatabase(Path.Combine(lRoot, "callavia.fdb"));

            Config.Initialize();
            // The central folder of the test's own, with the shipped Central.cfg, not the machine's.
            string lCentral = Path.Combine(Folder, "central");
            Directory.CreateDirectory(lCentral);
            File.Copy(Path.Combine(RepoFolder, "010_ZendavioPhobo/src/Install/Central.cfg"), Path.Combine(lCentral, "Central.cfg"));
            // Private static fields set by name through reflection, after Config.Initialize and
            // before DataCommon.Initialize; if a field is renamed, GetField returns null and
            // SetValue throws NullReferenceException, failing every test in the collection.
            typeof(Config).GetField("centralConfigutationDirectoryName", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, lCentral);
            typeof(Config).GetField("central", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            DataCommon.Initialize();
            // Taken before Connect; the first test expects false for a schema built straight from
            // the shipped script.
            NeededUpgrade = DataCommon.DBClient.Connection.NeedsUpgrade;
            DataCommon.DBClient.Connection.Connect();
            // The client for images holds its own connection and needs connecting as well.
            DataCommon.DBClientForImages.Connection.Connect();
            // Recorded before the base data goes in, so the two values show what the install added
            // (null before, 1 after).
            ReleaseBefore = DataCommon.CurrentRelease;

            string lZip = Path.Combine(Folder, "basedata.zip");
            // Zips the repository's basedata folder recursively into Folder, because
            // ReplicationPackage.Install takes a zip file.
            new FastZip().CreateZip(lZip, Path.Combine(RepoFolder, "010_ZendavioPhobo/src/basedata"), true, "");
            ReplicationPackage.Install(lZip, DataCommon.DBClient.Connection);
            ReleaseAfter = DataCommon.CurrentRelease;
            // Looked up once the base data is in; the first test expects the account named
            // "Default user".
            Config.UserIdentity = Config.TryGetStartupIdentity();
        }

        /// <summary>
        /// What the installer does: a new database run through Zendavio.Phobo.sql.Database.sql.
        /// </summary>
        private static void CreateDatabase(string aFileName)
        {
            // ServerType=1 selects Firebird's embedded server, loaded through the client library
            // named here, so no server process is needed; with pooling off, disposing the
            // connection really closes it.
            string lConnectionString = "ServerType=1;User=SYSDBA;Password=masterkey;Dialect=3;Charset=UTF8;ClientLibrary=libfbclient.so.2;Pooling=false;Database=" + aFileName;
            FbConnection.CreateDatabase(lConnectionString);
            // GetManifestResourceStream returns null for an unknown resource name, and the
            // StreamReader below then throws ArgumentNullException.
            using (Stream lStream = typeof(PhoboDatabaseInfo).Assembly.GetManifestResourceStream("Zendavio.Phobo.sql.Database.sql"))
            using (FbConnection lConnection = new FbConnection(lConnectionString))
            {
                lConnection.Open();
                FbScript lScript = new FbScript(new StreamReader(lStream).ReadToEnd());
                // Parse splits the script text into separate statements, which the batch then runs
                // one by one.
                lScript.Parse();
                FbBatchExecution lBatch = new FbBatchExecution(lConnection);
                lBatch.AppendSqlStatements(lScript);
                // The argument true commits as the batch goes.
                lBatch.Execute(true);
            }
        }

        public void Dispose()
        {
            // Closed first, since the embedded server keeps the database file open inside Folder.
            DataCommon.CloseConnection();
            // DirectoryNotFoundException derives from IOException, so a folder that is already
            // gone is ignored, as is a file still locked.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Classes in the same xUnit collection do not run in parallel, which matters because all of
    /// them share the static DBClient and its one Query.
    /// </summary>
    [Collection("Database")]
    public class DatabaseTests
    {
        private readonly DatabaseFixture fixture;

        public DatabaseTests(DatabaseFixture aFixture)
        {
            fixture = aFixture;
        }

        /// <summary>
        /// aScript is a script name that DBClient looks up, not SQL; aNamesAndValues alternates
        /// name and value, so ("pubID", 7, "pubName", "X") adds two parameters, and an odd count
        /// throws IndexOutOfRangeException on the last name.
        /// </summary>
        private static DBQuery Query(string aScript, params object[] aNamesAndValues)
        {
            DataCommon.DBClient.AssignQueryCommandText(aScript);
            for (int i = 0; i < aNamesAndValues.Length; i += 2)
                DataCommon.DBClient.Query.Parameters.Add((string)aNamesAndValues[i], aNamesAndValues[i + 1]);
            return DataCommon.DBClient.Query;
        }

        /// <summary>
        /// Fills a new table each call, so the rows stay readable after the shared Query is
        /// reassigned.
        /// </summary>
        private static DataTable Rows(string aScript, params object[] aNamesAndValues)
        {
            DataTable lTable = new DataTable();
            Query(aScript, aNamesAndValues).ExecuteDataTable(lTable);
            return lTable;
        }

        [Fact]
        public void StartStepsSeedTheEmptyDatabaseAndFindTheIdentity()
        {
            // The facts the fixture recorded: a fresh schema needs no upgrade, holds no release
            // until the base data adds release 1.
            Assert.False(fixture.NeededUpgrade);
            Assert.Null(fixture.ReleaseBefore);
            Assert.Equal(1, fixture.ReleaseAfter);
            Assert.Equal("Default user", Config.UserIdentity.Name);
            Assert.True(Directory.Exists(Config.UserCacheDirectory));
            Assert.Equal(DesignAvailability.Available, DataCommon.GetDesignAvailability(1));
        }

        [Fact]
        public void ProductsThemesAndVariantsComeFromTheBaseData()
        {
            DataProducts lProducts = new DataProducts();
            // InitFromDB takes the publication type as an int, hence the cast.
            lProducts.InitFromDB((int)enPublicationType.Normal);
            Assert.Equal(2, lProducts.Count);
            Assert.Equal("Photo book 20 x 20 cm, soft cover", lProducts[0].Name);

            DataThemes lThemes = new DataThemes();
            lThemes.InitWithProduct(1);
            // Theme names are compared in order, so the order the database returns them in is part
            // of the expectation.
            Assert.Equal(new[] { "Classic", "Gallery" }, lThemes.ConvertAll(t => t.Name).ToArray());
            Assert.All(lThemes, t => Assert.NotNull(t.ProductVariant));

            DataPageTemplates lTemplates = new DataPageTemplates();
            lTemplates.ReRead(1, PageTemplateSuitable.LeftPage);
            Assert.Equal(3, lTemplates.Count);
            Assert.All(lTemplates, t => Assert.NotNull(t.PicThumb));
        }

        /// <summary>
        /// The scripts under the jobs new publication, add pictures, place them and order.
        /// </summary>
        [Fact]
        public void ScriptsOfTheJobsRunOnTheDatabase()
        {
            DBConnection lConnection = DataCommon.DBClient.Connection;
            // Builds a one-page publication by hand, in the order the page rows depend on one
            // another: publication, inner layout, the layout's first page, the page's own picture
            // and empty thumbnails, then the page row that refers to that picture.
            int lPubID = DataPublication.GetNewPubID();
            Query("InsertPublication", "pubID", lPubID, "pubName", "Holidays", "pubPublicationType", enPublicationType.Normal,
                "proID", 1, "pvaID", 1, "theID", 1, "degIDInner", 1, "degIDCover", null, "pubResolution", 300, "lngID", -1).Execute();
            DataRow lLayout = Rows("Get Inner LayoutID variant", "pvaID", 1, "degID", 1, "proID", 1).Rows[0];
            DataRow lFirst = Rows("Select PublicationPages info from", "layID", lLayout["layID"], "lpgPositionOrder", 0).Rows[0];
            int lPpgID = lConnection.GetIdentity("PublicationPage");
            // The page's picture takes the negated identity value, as the linked picture below
            // does.
            int lPagePicID = -lConnection.GetIdentity("Picture");
            Query("INSERT PublicationPage Picture", "picID", lPagePicID, "picParentID", lPpgID).Execute();
            Query("INSERT Empty PicThumbs", "picID", lPagePicID).Execute();
            Query("INSERT PublicationPage", "ppgID", lPpgID, "pubID", lPubID, "ppgPositionOrder", lFirst["lpgPositionOrder"],
                "ppgLeftRight", lFirst["lpgLeftRight"], "ppgPictureCount", lFirst["pgtPictureCount"], "ppgSuitable", lFirst["pgtSuitable"],
                "ppgInteligence", lFirst["pgtInteligence"], "picID", lPagePicID, "pgtID", lFirst["pgtID"], "ppgCover", 0).Execute();
            // The page's XML is written by its own script after the row exists, copied from the
            // template row read above.
            Query("Update PublicationPage.ppgXML", "ppgID", lPpgID, "ppgXML", lFirst["ptxXML"]).Execute();
            DataPublication.GPublication.InitPublication(lPubID);
            Assert.Equal("Classic", DataPublication.GPublication.ThemeName);
            // The single page template asks for one picture.
            Assert.Equal(1, Convert.ToInt32(Query("Select Required pictures count", "pubID", lPubID).ExecuteScalar()));

            // a picture from a linked file, through its thumbnails
            int lPicID = -lConnection.GetIdentity("Picture");
            int lOimID = lConnection.GetIdentity("OfflineImages");
            Query("InsertPicture", "picID", lPicID, "picFileType", 0, "picColorType", 0, "picHiResFileSize", 1000L, "picHiResFileDate", DateTime.Now).Execute();
            Query("InsertImageForProcessing", "oimID", lOimID, "oimGUID", Guid.NewGuid(), "picID", lPicID, "oimState", enOfflineImageState.Checking,
                "oimFileName", "/tmp/a.jpg", "oimOriginFileName", "/tmp/a.jpg", "pubID", lPubID).Execute();
            // While the image is in state Checking, the count for NoThumbs is 1.
            Assert.Equal(1, Convert.ToInt32(Query("StateRemainingCount", "oimState", enOfflineImageState.NoThumbs).ExecuteScalar()));
            Assert.Equal(lOimID, Convert.ToInt32(Rows("SelectImageForThumbCreation").Rows[0]["oimID"]));
            Query("UpdatePictureProcessed", "picID", lPicID, "picWidth", 1200, "picHeight", 800, "picResolutionX", 72f, "picResolutionY", 72f,
                "picThumbHeight", 200, "picThumbWidth", 300, "picThumbFixedHeight", 108, "picThumbFixedWidth", 162, "picHiResMD5", "0123456789abcdef0123456789abcdef").Execute();
            Query("UpdateImageState", "oimID", lOimID, "oimState", enOfflineImageState.Processed).Execute();
            Query("InsertThumb", "picID", lPicID, "thuThumb", null, "thuThumbFixed", null, "relIDLocal", enReleaseID.None).Execute();
            DataPicture.DataPictures lPictures = new DataPicture.DataPictures();
            lPictures.InitFromDB(lPubID);
            Assert.Equal(1, lPictures.Count);
            // The first picture of the publication gets order 1.
            Assert.Equal(1, lPictures[0].OimOrder);

            // placed once; a second place is refused
            Query("Place OfflineImage", "oimID", lOimID, "ppgID", lPpgID, "oimOrder", DataCommon.GetPlacedImageOrder(0, 1)).Execute();
            // Record.Exception captures the refusal instead of failing the test; CheckException
            // then checks that it is the database's user exception.
            Exception lError = Record.Exception(() => Query("Place OfflineImage", "oimID", lOimID, "ppgID", lPpgID, "oimOrder", 1).Execute());
            Assert.True(lConnection.CheckException(lError, (int)DBErrorType.UserException));
            Assert.Equal(lOimID, Convert.ToInt32(Rows("Select placed OfflineImages by pubID,Order", "pubID", lPubID, "ppgPositionOrder", 0).Rows[0]["oimID"]));
            DataTable lStates = new DataTable();
            // The condition text is built by concatenating the picture ID into the script.
            DataCommon.DBClient.AssignQueryCommandText("Read Picture States", "picID = " + lPicID);
            DataCommon.DBClient.Query.ExecuteDataTable(lStates);
            Assert.Equal(lPpgID, Convert.ToInt32(lStates.Rows[0]["ppgID"]));
            // Unplaced again, so the picture no longer sits on the page.
            Query("Unplace OfflineImage", "oimID", lOimID, "oimOrder", 1).Execute();

            // the order: a public id, then the states the web access thread sets
            Assert.Contains(lPubID, DataCommon.GetCreatedPublications());
            // Renumbers the publication to 5001; this parameter uses the overload that also names
            // the pubID column, and every later call uses 5001.
            DataCommon.DBClient.AssignQueryCommandText("UpdatePublicationID");
            DataCommon.DBClient.Query.Parameters.Add("pubID", lPubID);
            DataCommon.DBClient.Query.Parameters.Add("newPubID", "pubID", 5001);
            DataCommon.DBClient.Query.Execute();
            DataCommon.UpdatePublicationState(5001, enPublicationState.Ordered);
            int lProID, lPvaID; enPublicationState lState; string lName;
            DataCommon.GetPublicationForValidation(5001, out lProID, out lPvaID, out lState, out lName);
            Assert.Equal(new object[] { 1, 1, enPublicationState.Ordered, "Holidays" }, new object[] { lProID, lPvaID, lState, lName });
            // Its pictures go up once its final data is sent, and not again.
            Assert.Empty(DataCommon.GetOrderedPublications());
            DataCommon.UpdatePublicationState(5001, enPublicationState.FinalDataSend);
            Assert.Equal(new[] { 5001 }, DataCommon.GetOrderedPublications());
            DataCommon.UpdatePublicationState(5001, enPublicationState.ImagesSend);
            Assert.Empty(DataCommon.GetOrderedPublications());
            // The page followed the publication to its new number.
            Assert.Equal(1, Rows("SelectPublicationPages", "pubID", 5001).Rows.Count);
            Assert.Equal(0, Rows("SelectImagesToUpload", "pubID", 5001).Rows.Count);
        }

        /// <summary>
        /// The later version's scripts (the blocks that end CallaViaScriptsCommon.sql and
        /// CallaViaScriptsFB.sql) run on the schema, each parameter given a stand-in value of its
        /// column's type, in a transaction that is rolled back: a column the schema lacks fails.
        /// </summary>
        [Fact]
        public void LaterVersionScriptsRunOnTheSchema()
        {
            DBClient lClient = DataCommon.DBClient;
            // Kept out of the general list because it needs its condition fragments passed in; the
            // two runs added below cover it.
            const string cPts = "PTS Select PageTemplatePictures";
            List<KeyValuePair<string, object[]>> lRuns = new List<KeyValuePair<string, object[]>>();
            foreach (string lFile in new[] { "Common", "FB" })
                using (Stream lStream = typeof(DataCommon).Assembly.GetManifestResourceStream("Zendavio.Phobo.Resources.CallaViaScripts" + lFile + ".sql"))
                {
                    string lText = new StreamReader(lStream).ReadToEnd();
                    // Only the part after the marker line is scanned; without the marker IndexOf
                    // gives -1 and Substring throws. Each line starting with # names a script, and
                    // the optional \r lets files with CRLF endings match too.
                    foreach (Match lName in Regex.Matches(lText.Substring(lText.IndexOf("// ---- Scripts of the later program version")), @"^#(.+?)\r?$", RegexOptions.Multiline))
                        // condition fragments and the script taking them run below
                        if (!lName.Groups[1].Value.EndsWith(" condition") && lName.Groups[1].Value != cPts)
                            lRuns.Add(new KeyValuePair<string, object[]>(lName.Groups[1].Value, null));
                }
            // The first run passes the no-doublepage and left-page conditions; the second passes
            // an empty first fragment and the right-page condition.
            lRuns.Add(new KeyValuePair<string, object[]>(cPts, new object[] { lClient.ScriptList.GetScript(cPts + " no doublepage page condition"), lClient.ScriptList.GetScript(cPts + " left page condition") }));
            lRuns.Add(new KeyValuePair<string, object[]>(cPts, new object[] { "", lClient.ScriptList.GetScript(cPts + " right page condition") }));
            // A name that is not in the script list; the loop recognises it by its ending and
            // builds the SQL itself.
            lRuns.Add(new KeyValuePair<string, object[]>("SelectThemes + Select theme condition", null));
            // A guard that the marker and the pattern matched the scripts at all, so an empty list
            // cannot pass.
            Assert.True(lRuns.Count > 60, lRuns.Count.ToString());

            // Parameters that are named after no column, mapped to the column whose type they
            // share.
            Dictionary<string, string> lPrototypes = new Dictionary<string, string> { { "newPicParentID", "picParentID" }, { "pxfGUID", "pxpGUID" }, { "xfoFile", "pxpFile" } };
            List<string> lFailed = new List<string>();
            // One transaction for every run, rolled back in finally so nothing written reaches the
            // other tests, even when a run throws.
            lClient.Connection.BeginTransation();
            try
            {
                foreach (KeyValuePair<string, object[]> lRun in lRuns)
                    try
                    {
                        if (lRun.Value != null)
                            lClient.AssignQueryCommandText(lRun.Key, lRun.Value);
                        else if (lRun.Key.EndsWith("Select theme condition"))
                        {
                            lClient.Query.Clear();
                            // The condition is formatted with 1 and appended after WHERE 1 = 1, so
                            // it can start with AND.
                            lClient.Query.CommandText = "SELECT t.theID FROM Theme t WHERE 1 = 1 " + lClient.ScriptList.GetFormatted("Select theme condition", 1);
                        }
                        else
                            lClient.AssignQueryCommandText(lRun.Key);
                        HashSet<string> lParameters = new HashSet<string>();
                        // Matches :name but not a colon that follows another colon, so "::x" is
                        // not taken for a parameter; the set adds each name once even when a
                        // script uses it several times.
                        foreach (Match lParameter in Regex.Matches(lClient.Query.CommandText, @"(?<!:):(\w+)"))
                            if (lParameters.Add(lParameter.Groups[1].Value))
                            {
                                // a parameter named after no column takes the type of the column it stands for
                                string lColumn;
                                if (!lPrototypes.TryGetValue(lParameter.Groups[1].Value, out lColumn)) lColumn = lParameter.Groups[1].Value;
                                // A name that is neither a column nor in lPrototypes fails here,
                                // and the catch below records it like a failing script.
                                DBTypes lType = lClient.Connection.DatabaseDescription[lColumn].FieldType;
                                // Each value fits its type: a new GUID, a one-byte array, the text
                                // "-9999", the current time, and -9999 for every other type, so a
                                // parameter such as :picID gets -9999.
                                object lValue = lType == DBTypes.Guid ? Guid.NewGuid() : lType == DBTypes.Image ? new byte[] { 1 }
                                    : lType == DBTypes.VarChar || lType == DBTypes.Char ? "-9999" : lType == DBTypes.DateTime ? DateTime.Now : (object)(-9999);
                                lClient.Query.Parameters.Add(lParameter.Groups[1].Value, lType, lValue);
                            }
                        lClient.Query.Execute();
                    }
                    catch (Exception e)
                    {
                        // Failures are collected rather than thrown, so the one assertion below
                        // lists every failing script together.
                        lFailed.Add(lRun.Key + ": " + e.Message);
                    }
            }
            finally
            {
                lClient.Connection.RollbackTransaction();
            }
            Assert.Empty(lFailed);
        }

        /// <summary>
        /// A database whose trigger version is behind is brought up by the embedded hotfixes.zip,
        /// as Program.UpgradeDatabase does.
        /// </summary>
        [Fact]
        public void UpgradeRunsTheHotfixArchive()
        {
            // A separate DBConnection built from the shared one, used for the raw update and the
            // upgrade.
            DBConnection lConnection = new DBConnection(DataCommon.DBClient.Connection);
            using (DBQuery lQuery = new DBQuery(lConnection))
            {
                // A trigger version of 0 is behind the version the description expects, which is
                // what makes NeedsUpgrade true.
                lQuery.CommandText = "UPDATE I_Version SET verTriggerVersion = 0";
                lQuery.Execute();
            }
            Assert.True(lConnection.NeedsUpgrade);

            string lDir = Path.Combine(fixture.Folder, "hotfix");
            Directory.CreateDirectory(lDir);
            // The embedded archive is written to disk and extracted into the same folder, since
            // UpgradeDatabase takes a folder.
            using (Stream lStream = lConnection.DatabaseDescription.GetHotfixArchiveStream())
            using (FileStream lFile = File.Create(Path.Combine(lDir, "hotfix")))
                lStream.CopyTo(lFile);
            new FastZip().ExtractZip(Path.Combine(lDir, "hotfix"), lDir, string.Empty);
            lConnection.UpgradeDatabase(lDir);

            // A new DBConnection reads the version afresh, rather than the object that ran the
            // upgrade.
            Assert.False(new DBConnection(DataCommon.DBClient.Connection).NeedsUpgrade);
        }
    }
}
