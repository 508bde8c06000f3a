using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using Xunit;
using Zendavio.Common.Data;
using Zendavio.Phobo;
using BusLa = Zendavio.Phobo.BusLa;
using Zendavio.SQL.Calroren;

namespace CallaVia.Tests
{
    /// <summary>
    /// The later version's image processing (009 Zendavio.Phobo.BusLa) on the database of
    /// DatabaseFixture. Its thumbnails are made with WPF, which Mono does not have; the copy into
    /// the cache is not.
    /// </summary>
    [Collection("Database")]
    public class ImageProcessingTests
    {
        private readonly DatabaseFixture fixture;

        public ImageProcessingTests(DatabaseFixture aFixture)
        {
            fixture = aFixture;
        }

        private static DataRow OfflineImage(int aPubID)
        {
            DataTable lTable = new DataTable();
            DataCommon.DBClient.Query.Clear();
            DataCommon.DBClient.Query.CommandText = "SELECT oimState, oimCached, oimFileName, oimOriginFileName FROM OfflineImages WHERE pubID = @pubID";
            DataCommon.DBClient.Query.Parameters.Add("pubID", aPubID);
            DataCommon.DBClient.Query.ExecuteDataTable(lTable);
            Assert.Equal(1, lTable.Rows.Count);
            return lTable.Rows[0];
        }

        /// <summary>
        /// A picture of a fixed disk is inserted with its name only (AllwaysCopyImages is on by
        /// default), and the copy thread copies it into the publication's cache folder.
        /// </summary>
        [Fact]
        public void NewPictureIsCopiedIntoTheCacheByTheCopyThread()
        {
            int lPubID = DataPublication.GetNewPubID();
            DataCommon.DBClient.AssignQueryCommandText("InsertPublication");
            object[] lValues = { "pubID", lPubID, "pubName", "Copies", "pubPublicationType", enPublicationType.Normal, "proID", 1, "pvaID", 1,
                "theID", 1, "degIDInner", 1, "degIDCover", null, "pubResolution", 300, "lngID", -1 };
            for (int i = 0; i < lValues.Length; i += 2)
                DataCommon.DBClient.Query.Parameters.Add((string)lValues[i], lValues[i + 1]);
            DataCommon.DBClient.Query.Execute();

            string lFile = Path.Combine(fixture.Folder, "pictures", "beach.jpg");
            Directory.CreateDirectory(Path.GetDirectoryName(lFile));
            using (Bitmap lBitmap = new Bitmap(64, 48))
                lBitmap.Save(lFile, ImageFormat.Jpeg);

            // BusLa reaches the database through the thread's client, as on the later version's
            // main thread.
            DBClient.ThreadDBClient = DataCommon.DBClient;
            try
            {
                int lRemaining = BusLa.ImageProcessing.RemainingCount();
                Assert.Equal(BusLa.OfflineImageCopied.FixedDisk, BusLa.ImageProcessing.ProcessNewInsertedImages(new[] { lFile }, lPubID));
                DataRow lRow = OfflineImage(lPubID);
                Assert.Equal((short)enOfflineImageState.Copied, Convert.ToInt16(lRow["oimState"]));
                Assert.Equal("beach.jpg", lRow["oimFileName"]);
                Assert.Equal(lRemaining + 1, BusLa.ImageProcessing.RemainingCount());

                BusLa.ThreadProcessingCopy lThread = new BusLa.ThreadProcessingCopy(BusLa.DatabaseAccess.GetConnectionParams("Copy"));
                try
                {
                    for (int i = 0; i < 300 && Convert.ToInt16(OfflineImage(lPubID)["oimCached"]) == 0; i++)
                        Thread.Sleep(100);
                }
                finally
                {
                    lThread.Terminate();
                    lThread.WaitFor();
                }

                lRow = OfflineImage(lPubID);
                string lCopy = Path.Combine(Config.UserCacheDirectory, Path.Combine(lPubID.ToString(), "beach_1.jpg"));
                Assert.Equal(1, Convert.ToInt16(lRow["oimCached"]));
                Assert.Equal(lCopy, lRow["oimFileName"]);
                Assert.Equal(lFile, lRow["oimOriginFileName"]);
                Assert.Equal(File.ReadAllBytes(lFile), File.ReadAllBytes(lCopy));
                // Now it waits for its thumbnails.
                Assert.Equal(lRemaining + 1, BusLa.ImageProcessing.RemainingCount());
            }
            finally
            {
                // The program's own image threads (other tests) would take the picture up too.
                DataCommon.DBClient.AssignQueryCommandText("Delete Publication");
                DataCommon.DBClient.Query.Parameters.Add("pubID", lPubID);
                DataCommon.DBClient.Query.Execute();
                DBClient.ThreadDBClient = null;
            }
        }
    }
}
