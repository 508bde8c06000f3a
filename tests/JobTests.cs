/*
 * Drives the program's wizard, dialogs and background threads end to end against the shared test
 * database, checking what each job leaves in the database, in Local.cfg and on the web server
 * object that WebServiceTests.StandInServer runs. Tests create windows themselves and reach
 * non-public members by reflection, because they need to click, answer message boxes and run
 * handlers without a user. Helpers answer modal boxes through a timer that ticks inside the box's
 * own message loop. Tests that run background threads install a WindowsFormsSynchronizationContext
 * and pump the loop with Application.DoEvents, then restore the context, the web access thread's
 * statics and any changed Config fields so later tests start from the same state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using Zendavio.Common.NetTransfer;
using Zendavio.Phobo.NetTransfer;
using Xunit;
using Zendavio.Phobo;
using Zendavio.Phobo.Wizard;
using Zendavio.SQL.Calroren;

namespace CallaVia.Tests
{
    /// <summary>
    /// The jobs of the wizard, each through the program's own pages and dialogs on the database of
    /// DatabaseFixture.
    /// </summary>
    [Collection("Database")]
    public class JobTests
    {
        /// <summary>
        /// Shared by every class in the "Database" collection; the tests use its Folder for the
        /// picture files they write.
        /// </summary>
        private readonly DatabaseFixture fixture;

        /// <summary>
        /// xUnit passes the collection's single DatabaseFixture instance here.
        /// </summary>
        public JobTests(DatabaseFixture aFixture)
        {
            fixture = aFixture;
        }

        /// <summary>
        /// The publication row as DataPublication.InsertPublication writes it (its pages need EdXMLReader).
        /// </summary>
        private static int InsertPublication(string aName)
        {
            // The new ID is taken before the insert so that it can be returned and used by later
            // queries.
            int lPubID = DataPublication.GetNewPubID();
            DataCommon.DBClient.AssignQueryCommandText("InsertPublication");
            // Parameter names and values alternate in one array: even indexes hold names and odd
            // indexes hold values, and the loop below pairs them. degIDCover has no value and
            // lngID is -1.
            object[] lValues = { "pubID", lPubID, "pubName", aName, "pubPublicationType", enPublicationType.Normal, "proID", 1, "pvaID", 1,
                "theID", 1, "degIDInner", 1, "degIDCover", null, "pubResolution", 300, "lngID", -1 };
            for (int i = 0; i < lValues.Length; i += 2)
                DataCommon.DBClient.Query.Parameters.Add((string)lValues[i], lValues[i + 1]);
            DataCommon.DBClient.Query.Execute();
            return lPubID;
        }

        /// <summary>
        /// Reads one value by ID. The query is cleared first so that parameters from an earlier
        /// command do not carry over. The result is the raw object from ExecuteScalar, which
        /// callers compare or convert with Convert.ToInt32.
        /// </summary>
        private static object Scalar(string aSql, string aField, int aID)
        {
            DataCommon.DBClient.Query.Clear();
            DataCommon.DBClient.Query.CommandText = aSql;
            DataCommon.DBClient.Query.Parameters.Add(aField, aID);
            return DataCommon.DBClient.Query.ExecuteScalar();
        }

        /// <summary>
        /// Answers the next message box (Mono's MessageBoxForm) with aAnswer and returns its text.
        /// </summary>
        private static string AnswerMessageBox(DialogResult aAnswer, Action aShow)
        {
            // Stays null if no message box appeared while aShow ran, so callers can compare the
            // result with the expected text.
            string lText = null;
            // The WinForms timer ticks only on the UI thread's message loop. The modal box runs
            // that loop, so the tick fires while aShow is still blocked in the box.
            System.Windows.Forms.Timer lTimer = new System.Windows.Forms.Timer { Interval = 200 };
            lTimer.Tick += delegate
            {
                // The box is found by its runtime type name because Mono's MessageBoxForm is not a
                // public type.
                Form lBox = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (lBox == null) return;
                // The timer is stopped before the box is answered, so a later box during the same
                // aShow is left alone.
                lTimer.Stop();
                // The text is read from the form's non-public msgbox_text field before the box
                // closes.
                lText = (string)lBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lBox);
                // Setting DialogResult on a modal form ends its loop, so the pending Show call
                // returns aAnswer to the code under test.
                lBox.DialogResult = aAnswer;
            };
            lTimer.Start();
            aShow();
            // Also stops the timer when no box was found, so it cannot answer a box shown by a
            // later step.
            lTimer.Stop();
            return lText;
        }

        private static WizPage ActivePage(PhoboSheet aSheet)
        {
            // Pages are children of MainPanel and only the current one is visible; Single throws
            // if no page or more than one page is visible.
            return aSheet.MainPanel.Controls.OfType<WizPage>().Single(p => p.Visible);
        }

        private static T Find<T>(Control aParent, string aName) where T : Control
        {
            // Searches all descendants, not just direct children, and takes the first match. An
            // absent name throws because the array is empty, and a control of another type throws
            // at the cast.
            return (T)aParent.Controls.Find(aName, true)[0];
        }

        /// <summary>
        /// Runs aAct on the dialog that aShow opens, once the dialog's loop runs.
        /// </summary>
        private static void WithDialog<T>(Action aShow, Action<T> aAct) where T : Form
        {
            // Works the same way as AnswerMessageBox: aShow opens a modal dialog and the tick runs
            // inside its loop. Here aAct must itself close the dialog, for example with its Cancel
            // or Accept button, or aShow never returns.
            System.Windows.Forms.Timer lTimer = new System.Windows.Forms.Timer { Interval = 200 };
            lTimer.Tick += delegate
            {
                T lDialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (lDialog == null) return;
                // Stopped only once a dialog of type T is open, so that aAct runs exactly once.
                lTimer.Stop();
                aAct(lDialog);
            };
            lTimer.Start();
            aShow();
        }

        [Fact]
        public void NewPublicationGetsTheChosenProduct()
        {
            // Image processing is set up before the sheet because the product and design pages
            // draw pictures.
            ImageProcessing.Init();
            using (PhoboSheet lSheet = new PhoboSheet())
            {
                lSheet.Show();
                // Makes GPublication a new publication with no product chosen, which is why a
                // ProductID of 0 afterwards means the click had no effect.
                PhoboSheet.Page0.SetNewPublicationData();
                lSheet.SwitchToPage(typeof(Page2Products).Name);
                // The page's first child holds the product cards; the last card is taken.
                Page2Card lCard = ActivePage(lSheet).Controls[0].Controls.OfType<Page2Card>().Last();
                // A click on the card's name chooses the product.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(lCard.Controls.OfType<Label>().First(), new object[] { EventArgs.Empty });
                // The label click writes the choice straight into the global publication, with no
                // Next press needed.
                int lProductID = DataPublication.GPublication.ProductID;
                Assert.NotEqual(0, lProductID);

                // Next moves to the design page only after a product has been chosen.
                lSheet.PressButton(WizButtonType.Next);
                Assert.IsType<Page3Design>(ActivePage(lSheet));
                // The designs of the strip stand side by side, and a click on the second chooses it.
                Zendavio.Controls.RListView lThemes = Find<Zendavio.Controls.RListView>(lSheet, "livThemes");
                // If the strip were laid out in one column, the second item would sit below the
                // first and GetItemAt would hit another item; the assert rules this out.
                Rectangle lFirst = lThemes.GetItemRect(0), lSecond = lThemes.GetItemRect(1);
                Assert.True(lSecond.Y == lFirst.Y && lSecond.X >= lFirst.Right, lFirst + " " + lSecond);
                // Hits a point 5 pixels inside the second item; selecting it sets the theme as
                // ThemeList[1], the list's second entry.
                lThemes.GetItemAt(lSecond.X + 5, lSecond.Y + 5).Selected = true;
                Assert.Equal(DataCommon.ThemeList[1].ID, DataPublication.GPublication.ThemeID);
                // Next on Page3Design stores the publication and makes its pages from the layout's
                // page templates (EdXMLReader), which name WPF types that Mono does not have.
                lSheet.Close();
            }
        }

        [Fact]
        public void OptionsAreStoredInLocalCfgOnOkOnlyAndTheLoginIsCheckedOnline()
        {
            // Local.cfg lies in the same folder as the user database file.
            string lLocalCfg = Path.Combine(Path.GetDirectoryName(Config.UserDatabaseFileName), "Local.cfg");
            using (WebServiceTests.StandInServer lServer = new WebServiceTests.StandInServer())
            using (PhoboSheet lSheet = new PhoboSheet())
            {
                // As Program.Main sets it before the web access starts.
                Config.Central.WebService.Url = lServer.Url;
                // Both the Config value and the static URL of the web interface are set, because
                // the login test goes through the latter.
                Zendavio.LorsaVan.WebSvcInterface.WebServiceURL = Config.Central.WebService.Url;
                lSheet.Show();
                // Page0's Settings item opens the options dialog.
                ToolStripMenuItem lSettings = (ToolStripMenuItem)typeof(Page0Registration)
                    .GetField("mniConfiguration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PhoboSheet.Page0);
                Action lShow = lSettings.PerformClick;

                WithDialog<frmOptions>(lShow, delegate(frmOptions aDialog)
                {
                    Find<TextBox>(aDialog, "edtLogin").Text = "cancelled@example.com";
                    // Cancel closes the dialog without saving, so the typed login must not reach
                    // the file.
                    aDialog.CancelButton.PerformClick();
                });
                Assert.DoesNotContain("cancelled@example.com", File.ReadAllText(lLocalCfg));

                // Settings read with UseHash: the save writes the connection string as it was read,
                // for the next start hashes it.
                FieldInfo lLocal = typeof(Config).GetField("local", BindingFlags.NonPublic | BindingFlags.Static);
                string lConnectionString = Config.Local.Database.ConnectionString;
                // After this replace, the same stored string is read with hashing on, so
                // Config.Local shows a different connection string, as the next assert checks.
                File.WriteAllText(lLocalCfg, File.ReadAllText(lLocalCfg).Replace("UseHash=\"false\"", "UseHash=\"true\""));
                lLocal.SetValue(null, null);
                Assert.NotEqual(lConnectionString, Config.Local.Database.ConnectionString);
                WithDialog<frmOptions>(lShow, delegate(frmOptions aDialog)
                {
                    // The login page's Test button asks the web service about the typed account.
                    Find<TextBox>(aDialog, "edtLogin").Text = "jan@example.org";
                    Find<TextBox>(aDialog, "edtPassword").Text = "wrong";
                    Button lTest = Find<Button>(aDialog, "btnTest");
                    // The Test button shows a message box and waits, so each click goes through
                    // AnswerMessageBox. A wrong password gives the wrong-login text, and the right
                    // one gives the success text.
                    Assert.Equal(Zendavio.Phobo.Properties.Resources.CallaViaUtilities_CheckCredentials_WrongLogin, AnswerMessageBox(DialogResult.OK, lTest.PerformClick));
                    Find<TextBox>(aDialog, "edtPassword").Text = "secret";
                    Assert.Equal(Zendavio.Phobo.Properties.Resources.ucLoginOptions_Success, AnswerMessageBox(DialogResult.OK, lTest.PerformClick));

                    TreeView lPages = Find<TreeView>(aDialog, "treOptions");
                    // Selecting the tree node shows the connection page, where the block size box
                    // lives.
                    lPages.SelectedNode = lPages.Nodes.Cast<TreeNode>().Single(n => n.Text == Zendavio.Phobo.Properties.Resources.frmOptions_ConnectionOptions);
                    Find<NumericUpDown>(aDialog, "edtTransferBlockSize").Value = 64;
                    // OK saves the options to Local.cfg and closes the dialog.
                    aDialog.AcceptButton.PerformClick();
                });
                XmlDocument lDoc = new XmlDocument();
                lDoc.Load(lLocalCfg);
                // The saved file is read back as XML; the attribute names are the ones the save
                // writes.
                Assert.Equal("jan@example.org", lDoc.SelectSingleNode("LocalConfig/WebCredentials/@Email").Value);
                Assert.Equal("64", lDoc.SelectSingleNode("LocalConfig/WebConnection/@TrasferBlockSize").Value);
                // Config already returns the new block size without a restart.
                Assert.Equal(64, Config.GetTransferBlockSize());
                // The connection string is written back exactly as it was read before hashing, not
                // in the hashed form that Config.Local returned.
                Assert.Equal(lConnectionString, lDoc.SelectSingleNode("LocalConfig/Database/@ConnectionString").Value);
                // Restores UseHash="false" and clears the cache again, so later tests read the
                // connection string as before.
                File.WriteAllText(lLocalCfg, File.ReadAllText(lLocalCfg).Replace("UseHash=\"true\"", "UseHash=\"false\""));
                lLocal.SetValue(null, null);
                lSheet.Close();
            }
        }

        [Fact]
        public void RegistrationListsRenamesAndDeletesPublications()
        {
            // Both rows are inserted before the sheet opens, so Page0 lists them when it loads.
            int lFirst = InsertPublication("Summer"), lSecond = InsertPublication("Winter");
            using (PhoboSheet lSheet = new PhoboSheet())
            {
                lSheet.Show();
                Page0Registration lPage = PhoboSheet.Page0;
                DevExpress.XtraGrid.GridControl lGrid = Find<DevExpress.XtraGrid.GridControl>(lPage, "gridControl");
                // Reads the grid's current data source each time, because renames and deletes can
                // give the grid a new list.
                Func<DataPublications> lList = () => (DataPublications)lGrid.DataSource;
                Assert.Contains("Summer", lList().Select(p => p.Name));
                Assert.Contains("Winter", lList().Select(p => p.Name));
                // Each column of a row shows its value: product, name, date and state.
                DataGridViewRow lRow = lGrid.Controls.OfType<DataGridView>().Single().Rows[lList().FindID(lFirst)];
                Assert.All(lRow.Cells.Cast<DataGridViewCell>(), c => Assert.False(string.IsNullOrEmpty((string)c.FormattedValue), c.OwningColumn.Name));

                // The name box of the top panel, as on Enter or leaving it.
                ((DevExpress.XtraGrid.Views.Base.ColumnView)lGrid.MainView).FocusedRowHandle = lList().FindID(lSecond);
                Assert.Equal(lSecond, DataPublication.GPublication.PublicationID);
                // Leading and trailing spaces are trimmed: "  Winter 2026 " is stored as "Winter
                // 2026" in both the list and the database.
                lSheet.TopPanel.PublicationNameControl.EditValue = "  Winter 2026 ";
                lPage.ProcessPublicationNameChanged();
                Assert.Equal("Winter 2026", lList()[lList().FindID(lSecond)].Name);
                Assert.Equal("Winter 2026", Scalar("SELECT pubName FROM Publication WHERE pubID = @pubID", "pubID", lSecond));

                // A name of only a space is refused. The message shows the pubName field size from
                // the database description, and the stored name stays unchanged.
                lSheet.TopPanel.PublicationNameControl.EditValue = " ";
                string lMessage = AnswerMessageBox(DialogResult.OK, lPage.ProcessPublicationNameChanged);
                Assert.Equal(string.Format(Zendavio.Phobo.Properties.Resources.Page0Registration_InvalidName,
                    DataCommon.DBClient.Connection.DatabaseDescription["pubName"].FieldSize), lMessage);
                Assert.Equal("Winter 2026", Scalar("SELECT pubName FROM Publication WHERE pubID = @pubID", "pubID", lSecond));

                // Delete hides the publication (Set Publication.pubHidden); its rows stay.
                ToolStripMenuItem lDelete = (ToolStripMenuItem)typeof(Page0Registration)
                    .GetField("mniDeletePublication", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lPage);
                // Delete asks for confirmation first, and the box is answered Yes.
                AnswerMessageBox(DialogResult.Yes, lDelete.PerformClick);
                // FindID returns -1 when the ID is not in the list; the other publication stays
                // listed.
                Assert.Equal(-1, lList().FindID(lSecond));
                Assert.NotEqual(-1, lList().FindID(lFirst));
                Assert.Equal(1, Convert.ToInt32(Scalar("SELECT pubHidden FROM Publication WHERE pubID = @pubID", "pubID", lSecond)));
                lSheet.Close();
            }
        }

        [Fact]
        public void InsertedPicturesGetCacheCopiesSizesAndThumbnails()
        {
            int lPubID = InsertPublication("Pictures");
            // Four inputs: a 640 x 480 JPEG, a 200 x 300 PNG, a text file with a .jpg name, and a
            // 1200 x 2 PNG.
            string[] lFiles = { Path.Combine(fixture.Folder, "red.jpg"), Path.Combine(fixture.Folder, "blue.png"), Path.Combine(fixture.Folder, "note.jpg"), Path.Combine(fixture.Folder, "strip.png") };
            using (Bitmap lBitmap = new Bitmap(640, 480))
            {
                // A red upper-left quarter shows which way the thumbnail is turned.
                using (Graphics lGraphics = Graphics.FromImage(lBitmap)) { lGraphics.Clear(Color.White); lGraphics.FillRectangle(Brushes.Red, 0, 0, 320, 240); }
                lBitmap.Save(lFiles[0], ImageFormat.Jpeg);
            }
            // Blank bitmaps are enough here; only their sizes are checked.
            using (Bitmap lBitmap = new Bitmap(200, 300)) { lBitmap.Save(lFiles[1], ImageFormat.Png); }
            using (Bitmap lBitmap = new Bitmap(1200, 2)) { lBitmap.Save(lFiles[3], ImageFormat.Png); }
            File.WriteAllText(lFiles[2], "not an image");

            List<int> lCreated = new List<int>();
            // Collects the oimID of each notification; the lock guards the list in case the event
            // is raised off the UI thread.
            ThreadProcessingThumbsNewItemNotify lHandler = (s, aOimID) => { lock (lCreated) lCreated.Add(aOimID); };
            ImageProcessing.Init();
            // Started on the UI thread as RunSheet does: the threads post their news to its loop.
            SynchronizationContext lContext = SynchronizationContext.Current;
            // The processing threads take the current context when they start, so the context must
            // be installed before StartThreads.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            ProcessingThreads.StartThreads(Config.UserIdentity);
            // The handler is attached after the threads start but before the files are queued, so
            // no notification for them can be missed.
            ProcessingThreads.ThumbCreated += lHandler;
            try
            {
                // Returns true when the files are accepted; the processing itself then happens on
                // the threads.
                Assert.True(ImageProcessing.GImageProcessing.ProcessNewInsertedImages(lFiles, lPubID));
                // Waits at most 300 x 100 ms = 30 s, pumping the loop so posted notifications run.
                // All four files, including the failed one and the thin strip, must notify.
                for (int i = 0; i < 300 && lCreated.Count < 4; i++) { Thread.Sleep(100); Application.DoEvents(); }
            }
            finally
            {
                // The handler is detached before StopThreads, and the old context is restored even
                // if an assert or a wait fails.
                SynchronizationContext.SetSynchronizationContext(lContext);
                ProcessingThreads.ThumbCreated -= lHandler;
                ProcessingThreads.StopThreads();
            }
            Assert.Equal(4, lCreated.Count);

            DataPicture.DataPictures lPictures = new DataPicture.DataPictures();
            lPictures.InitFromDB(lPubID);
            // Pictures are matched by their full source path, which InitFromDB returns as Name.
            DataPicture lJpeg = lPictures.Single(p => p.Name == lFiles[0]), lPng = lPictures.Single(p => p.Name == lFiles[1]);
            Assert.Equal(new int?[] { 640, 480, 200, 300 }, new[] { lJpeg.PicWidth, lJpeg.PicHeight, lPng.PicWidth, lPng.PicHeight });
            // Each picture is copied into the user cache folder, and OimFileName points at that
            // copy.
            Assert.All(new[] { lJpeg, lPng }, p => Assert.True(p.OimCached && p.OimFileName.StartsWith(Config.UserCacheDirectory) && File.Exists(p.OimFileName)));
            // Thumbnails are scaled so that the longer side is 108: 640 x 480 gives 108 x 81 and
            // 200 x 300 gives 72 x 108.
            Assert.All(new[] { lJpeg, lPng }, p => Assert.Equal(108, Math.Max(p.Picture.Width, p.Picture.Height)));
            // The file that is no image is marked ProcessingError and gets no size.
            DataPicture lNote = lPictures.Single(p => p.Name == lFiles[2]);
            Assert.Null(lNote.PicWidth);
            Assert.Equal((int)enOfflineImageState.ProcessingError, Convert.ToInt32(Scalar("SELECT oimState FROM OfflineImages WHERE oimID = @oimID", "oimID", lNote.ID)));
            // A strip too thin for a thumbnail is still a picture, without a thumbnail.
            DataPicture lStrip = lPictures.Single(p => p.Name == lFiles[3]);
            Assert.Equal(1200, lStrip.PicWidth);
            Assert.Equal((int)enOfflineImageState.Processed, Convert.ToInt32(Scalar("SELECT oimState FROM OfflineImages WHERE oimID = @oimID", "oimID", lStrip.ID)));

            // Page4Pictures: a click on the JPEG's thumbnail chooses it alone, Rotate clockwise turns it clockwise.
            DataPublication.GPublication.InitPublication(lPubID);
            using (PhoboSheet lSheet = new PhoboSheet())
            {
                lSheet.Show();
                lSheet.SwitchToPage(typeof(Page4Pictures).Name);
                Zendavio.Controls.RListView lList = Find<Zendavio.Controls.RListView>(lSheet, "livPictures");
                int lIndex = PhoboSheet.PictureList.FindID(lJpeg.ID);
                Rectangle lRect = lList.GetItemRect(lIndex);
                // Mono's ListView handles clicks on a non-public inner control, item_control, so
                // the mouse-down goes there, 5 pixels inside the item's rectangle.
                Control lItems = (Control)typeof(ListView).GetField("item_control", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lList);
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(lItems, new object[] { new MouseEventArgs(MouseButtons.Left, 1, lRect.X + 5, lRect.Y + 5, 0) });
                Assert.Equal("1", Find<Control>(lSheet, "lblSelectedPicsCnt").Text);
                // The rotate handler is called directly with a null sender; it acts on the
                // selection, so only the JPEG turns.
                typeof(Page4Pictures).GetMethod("mniRotateCW_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ActivePage(lSheet), new object[] { null, EventArgs.Empty });
                Assert.Equal((int)Zendavio.SQL.Module.enEdRotation.ir90, Convert.ToInt32(Scalar("SELECT oimRotation FROM OfflineImages WHERE oimID = @oimID", "oimID", lJpeg.ID)));
                // The PNG was not selected, so its rotation in the list stays irNone.
                Assert.Equal(Zendavio.SQL.Module.enEdRotation.irNone, PhoboSheet.PictureList[PhoboSheet.PictureList.FindID(lPng.ID)].OimRotation);
                using (Bitmap lTile = new Bitmap(124, 124))
                using (Graphics lGraphics = Graphics.FromImage(lTile))
                {
                    // Draws the JPEG's item into a 124 x 124 tile. The thumbnail is centred: (124
                    // - 81) / 2 gives x 21 and (124 - 108) / 2 gives y 8.
                    Page5PicturePos.DrawDataPictureListViewItem(lList, false, PhoboSheet.PictureList[lIndex], 2,
                        new DrawListViewItemEventArgs(lGraphics, lList.Items[lIndex], new Rectangle(0, 0, 124, 124), lIndex, 0));
                    // The 81 x 108 turned thumbnail stands from (21, 8): the red quarter is now upper right.
                    Assert.True(lTile.GetPixel(92, 18).G < 100 && lTile.GetPixel(31, 106).G > 150, lTile.GetPixel(92, 18) + " " + lTile.GetPixel(31, 106));
                }
                lSheet.Close();
            }
        }

        /// <summary>
        /// The web access thread's statics as a new process has them, without handlers of closed sheets.
        /// </summary>
        private static void ResetWebAccessThread()
        {
            // Field names and values alternate. Events are set to null so that handlers of closed
            // sheets are not called, and GetField throws if a name does not exist.
            object[] lValues = { "state", WebAccessThread.ThreadState.Unknown, "productPrices", null, "checkForUpdates", true,
                "restartUploads", true, "isUpdateAvailable", false, "UpdateAvailable", null, "lastCheckForOrders", DateTime.MinValue,
                "UploadsPending", null, "PublicationDataUploaded", null, "StateChanged", null };
            // Every field is static, so null is passed as the target.
            for (int i = 0; i < lValues.Length; i += 2)
                typeof(WebAccessThread).GetField((string)lValues[i], BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, lValues[i + 1]);
        }

        [Fact]
        public void NewerDataPackageIsOfferedDownloadedAndInstalled()
        {
            using (WebServiceTests.StandInServer lServer = new WebServiceTests.StandInServer())
            {
                // The server's basedata.zip of release 2: the RELEASE table alone.
                string lPackage = Path.Combine(lServer.Folder, "release2");
                Directory.CreateDirectory(Path.Combine(lPackage, "DataTables"));
                string lBase = Path.Combine(DatabaseFixture.RepoFolder, "010_ZendavioPhobo/src/basedata");
                XmlDocument lConfig = new XmlDocument();
                lConfig.Load(Path.Combine(lBase, "ReplicationPackage.xml"));
                // Removes every DataTable entry except RELEASE from the copied package
                // description.
                foreach (XmlNode lTable in lConfig.SelectNodes("//DataTable[@Name!='RELEASE']")) lTable.ParentNode.RemoveChild(lTable);
                lConfig.Save(Path.Combine(lPackage, "ReplicationPackage.xml"));
                // The base release file is copied with relID 1 changed to 2, which gives the
                // release that CurrentRelease must show afterwards.
                File.WriteAllText(Path.Combine(lPackage, "DataTables/RELEASE.xml"), File.ReadAllText(Path.Combine(lBase, "DataTables/RELEASE.xml"))
                    .Replace("<relID>1</relID>", "<relID>2</relID>").Replace("Base data 1", "Base data 2"));
                // Zips the whole folder tree, so the DataTables subfolder keeps its place in the
                // zip.
                new FastZip().CreateZip(lServer.DataFile("packages", "basedata.zip"), lPackage, true, "");
                // The server offers version 2; it needs no restart and no admin rights, so the
                // update can finish inside the running process.
                File.WriteAllText(lServer.DataFile("packages", "packages.xml"), "<Packages><Package Name=\"basedata.zip\" Version=\"2\" RequiresRestart=\"false\" NeedsAdminRights=\"false\" /></Packages>");

                // Central.cfg and PackageVersion.xml of the central folder, as the installer leaves them.
                Config.Central.WebService.Url = lServer.Url;
                FieldInfo lCentralDir = typeof(Config).GetField("centralConfigutationDirectoryName", BindingFlags.NonPublic | BindingFlags.Static);
                string lCentralBefore = (string)lCentralDir.GetValue(null);
                // Config's central folder now points at the server's folder, so the
                // PackagesFileName written next lies there. The old value is restored in finally.
                lCentralDir.SetValue(null, lServer.Folder);
                // The installed version is 1, one below the server's, which is what makes an
                // update available.
                File.WriteAllText(Config.PackagesFileName, "<Packages><Package Name=\"basedata.zip\" Version=\"1\" /></Packages>");
                // Clears anything earlier tests left in the thread's statics, so a new update
                // check runs.
                ResetWebAccessThread();

                SynchronizationContext lContext = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                using (PhoboSheet lSheet = new PhoboSheet())
                {
                    lSheet.Show();
                    Control lUpdate = (Control)typeof(Page0Registration).GetField("updateButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PhoboSheet.Page0);
                    // Disabled first, so that the enabled button afterwards shows that the offer
                    // reached the UI.
                    lUpdate.Enabled = false;
                    WebAccessThread.StartInstance();
                    try
                    {
                        // Waits at most 30 s for the thread's check, pumping the loop. The extra
                        // DoEvents then lets the posted state change enable the button.
                        for (int i = 0; i < 300 && !WebAccessThread.IsUpdateAvailable; i++) { Thread.Sleep(100); Application.DoEvents(); }
                        Application.DoEvents();
                        Assert.True(WebAccessThread.IsUpdateAvailable, "no update offered");
                        Assert.True(lUpdate.Enabled, "no update button");
                        // OnClick is protected, so it is invoked by reflection.
                        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lUpdate, new object[] { EventArgs.Empty });
                        // Waits until release 2 is installed and the updater folder is removed
                        // again, both within 30 s.
                        for (int i = 0; i < 300 && (DataCommon.CurrentRelease != 2 || Directory.Exists(Config.UpdaterPath)); i++) { Thread.Sleep(100); Application.DoEvents(); }
                    }
                    finally
                    {
                        // Stop waits for the thread, which may wait for the UI loop (StateChanged).
                        Thread lStop = new Thread(WebAccessThread.Stop);
                        lStop.Start();
                        while (!lStop.Join(50)) Application.DoEvents();
                        ResetWebAccessThread();
                        lCentralDir.SetValue(null, lCentralBefore);
                        SynchronizationContext.SetSynchronizationContext(lContext);
                    }
                    Assert.Equal(2, DataCommon.CurrentRelease);
                    // The updater folder must be gone after the install.
                    Assert.False(Directory.Exists(Config.UpdaterPath));
                    lSheet.Close();
                }
            }
        }

        [Fact]
        public void OrderInfoNeedsTheRightPasswordAndPublicationsGetPublicIDs()
        {
            using (WebServiceTests.StandInServer lServer = new WebServiceTests.StandInServer())
            {
                Config.Central.WebService.Url = lServer.Url;
                // As Page7Shopping's basket button: sign in, then public IDs for the created publications.
                Zendavio.Phobo.PhoboWebService.PhoboWebService lWS = new Zendavio.Phobo.PhoboWebService.PhoboWebService { Url = Config.Central.WebService.Url };
                lWS.WebUserAuthHeaderValue = new Zendavio.LorsaVan.PhoboWebService.WebUserAuthHeader { Email = "jan@example.org", Password = "wrong" };
                // A wrong password gives no order info, not an exception.
                Assert.Null(lWS.GetOrderInfo());
                lWS.WebUserAuthHeaderValue.Password = "secret";
                var lOrderInfo = lWS.GetOrderInfo();
                Assert.Equal("shop.example", lOrderInfo.Domain);
                // The server stores each order ticket as a file holding the signed-in e-mail
                // address.
                Assert.Equal("jan@example.org", File.ReadAllText(lServer.DataFile("tickets", lOrderInfo.OrderTicket)));

                int lLocalID = InsertPublication("Ordered book");
                // The result maps local publication IDs to public ones; the local ID of the new
                // row picks its public ID.
                int lPubID = DataCommon.AllocatePublicPubIDs(lWS, "jan@example.org", "secret")[lLocalID];
                Assert.Contains(lPubID, DataCommon.GetCreatedPublications());

                // Then the publication's data package goes up in the transfer manager, as the basket does.
                PublicationDataUpload lJob = new PublicationDataUpload(new[] { lPubID }, "jan@example.org", "secret", false);
                // The manager runs the job on its own thread. The event lets this thread block
                // until either Finished or Error arrives, and Error also records its arguments.
                ManualResetEvent lDone = new ManualResetEvent(false);
                JobErrorArgs lError = null;
                lJob.Finished += (s, e) => lDone.Set();
                lJob.Error += (s, e) => { lError = e; lDone.Set(); };
                new NetTransferManager().Jobs.Add(lJob);
                // Times out after 60 s; a recorded error fails the next assert.
                Assert.True(lDone.WaitOne(60000), "the upload did not end");
                Assert.Null(lError);
                // The uploaded data.zip must contain the package description.
                using (ZipFile lZip = new ZipFile(lServer.DataFile("pubs", lPubID.ToString(), "data.zip")))
                    Assert.NotNull(lZip.GetEntry("ReplicationPackage.xml"));

                // A picture placed on one of its pages.
                string lFile = Path.Combine(fixture.Folder, "ordered.jpg");
                using (Bitmap lBitmap = new Bitmap(64, 48)) { lBitmap.Save(lFile, ImageFormat.Jpeg); }
                // The Picture ID is the negated identity value, and both IDs come from the
                // connection's identity counters.
                int lPicID = -DataCommon.DBClient.Connection.GetIdentity("Picture"), lOimID = DataCommon.DBClient.Connection.GetIdentity("OfflineImages");
                DataCommon.DBClient.Query.Clear();
                DataCommon.DBClient.Query.CommandText = "INSERT INTO Picture (picID, picHiResFileSize, picHiResMD5) VALUES (@picID, @picHiResFileSize, @picHiResMD5)";
                DataCommon.DBClient.Query.Parameters.Add("picID", lPicID);
                DataCommon.DBClient.Query.Parameters.Add("picHiResFileSize", new FileInfo(lFile).Length);
                // The size and hash are those of the file written above, so the uploaded copy can
                // be compared with it byte for byte.
                DataCommon.DBClient.Query.Parameters.Add("picHiResMD5", Zendavio.Common.PictureUtils.CalculateHash(lFile));
                DataCommon.DBClient.Query.Execute();
                DataCommon.DBClient.Query.Clear();
                DataCommon.DBClient.Query.CommandText = "INSERT INTO OfflineImages (oimID, oimGUID, pubID, picID, ppgID, oimFileName, oimState) VALUES (@oimID, @oimGUID, @pubID, @picID, 1, @oimFileName, @oimState)";
                // The image is linked to page 1 and marked Processed, so it is ready to upload.
                object[] lValues = { "oimID", lOimID, "oimGUID", Guid.NewGuid(), "pubID", lPubID, "picID", lPicID, "oimFileName", lFile, "oimState", enOfflineImageState.Processed };
                for (int i = 0; i < lValues.Length; i += 2)
                    DataCommon.DBClient.Query.Parameters.Add((string)lValues[i], lValues[i + 1]);
                DataCommon.DBClient.Query.Execute();

                // The shop's order step (the page the order URL opens), then the web access thread's
                // order check while Page7 waits: validation, final data, and the pictures.
                using (System.Net.WebClient lShop = new System.Net.WebClient())
                    Assert.Contains(lPubID.ToString(), lShop.DownloadString(new Uri(new Uri(lServer.Url), "/order?ticket=" + lOrderInfo.OrderTicket)));
                ResetWebAccessThread();
                // The update check is turned off so the thread only runs the order check.
                typeof(WebAccessThread).GetField("checkForUpdates", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
                string lMessage = null;
                SynchronizationContext lContext = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                using (PhoboSheet lSheet = new PhoboSheet())
                {
                    lSheet.Show();
                    lSheet.SwitchToPage(typeof(Page7Shopping).Name);
                    // A wrong password on the basket button is told, and the page may start uploads again.
                    WizPage lPage7 = ActivePage(lSheet);
                    Find<Control>(lPage7, "edtEmail").Text = "jan@example.org";
                    Find<Control>(lPage7, "edtPassword").Text = "wrong";
                    // The basket button shows a message box on a wrong password, which is answered
                    // OK; the page then still allows uploads.
                    Assert.Equal(Zendavio.Phobo.Properties.Resources.Page7Shopping_WrongEMail,
                        AnswerMessageBox(DialogResult.OK, () => typeof(Page7Shopping).GetMethod("btnBasket_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lPage7, new object[] { null, EventArgs.Empty })));
                    Assert.True(lPage7.CanStartUploads);
                    // The web access thread starts after the sheet exists, so its posted messages
                    // reach this sheet.
                    WebAccessThread.StartInstance();
                    try
                    {
                        // The sheet's message that ends the upload.
                        lMessage = AnswerMessageBox(DialogResult.OK, delegate
                        {
                            string lState = lServer.DataFile("pubs", lPubID.ToString(), "state.txt");
                            for (int i = 0; i < 1200 && File.ReadAllText(lState) != "3"; i++) { Thread.Sleep(50); Application.DoEvents(); }
                            for (int i = 0; i < 40; i++) { Thread.Sleep(50); Application.DoEvents(); }
                        });
                    }
                    finally
                    {
                        // Stops the thread the same way as in the update test, pumping until Stop
                        // returns.
                        Thread lStop = new Thread(WebAccessThread.Stop);
                        lStop.Start();
                        while (!lStop.Join(50)) Application.DoEvents();
                        ResetWebAccessThread();
                        SynchronizationContext.SetSynchronizationContext(lContext);
                    }
                    lSheet.Close();
                }
                Assert.Equal(Zendavio.Phobo.Properties.Resources.PhoboSheet_PublicationUploadSuccess, lMessage);
                // The picture arrives under images, named by its picID, with the same bytes as the
                // local file.
                Assert.Equal(File.ReadAllBytes(lFile), File.ReadAllBytes(lServer.DataFile("pubs", lPubID.ToString(), "images", lPicID + ".jpg")));
                Assert.Equal("3", File.ReadAllText(lServer.DataFile("pubs", lPubID.ToString(), "state.txt")));
                // The local publication state has moved to ImagesSend.
                Assert.Equal((int)enPublicationState.ImagesSend, Convert.ToInt32(Scalar("SELECT pubState FROM Publication WHERE pubID = @pubID", "pubID", lPubID)));
            }
        }

        [Fact]
        public void DesignOnlyTheServerHoldsIsDownloadedAndInstalled()
        {
            using (WebServiceTests.StandInServer lServer = new WebServiceTests.StandInServer())
            {
                // Design 2 as only the server holds it: its package is the Design table of the base data.
                string lPackage = Path.Combine(lServer.Folder, "design2"), lBase = Path.Combine(DatabaseFixture.RepoFolder, "010_ZendavioPhobo/src/basedata");
                Directory.CreateDirectory(Path.Combine(lPackage, "DataTables"));
                XmlDocument lConfig = new XmlDocument();
                lConfig.Load(Path.Combine(lBase, "ReplicationPackage.xml"));
                foreach (XmlNode lTable in lConfig.SelectNodes("//DataTable[@Name!='Design']")) lTable.ParentNode.RemoveChild(lTable);
                lConfig.Save(Path.Combine(lPackage, "ReplicationPackage.xml"));
                File.Copy(Path.Combine(lBase, "DataTables/Design.xml"), Path.Combine(lPackage, "DataTables/Design.xml"));
                new FastZip().CreateZip(lServer.DataFile("designs", "2.zip"), lPackage, true, "");
                DataCommon.DBClient.Query.Clear();
                // A relIDLocal of -1 marks design 2 as not installed locally, as the assert below
                // confirms.
                DataCommon.DBClient.Query.CommandText = "UPDATE Design SET relIDLocal = -1 WHERE degID = 2";
                DataCommon.DBClient.Query.Execute();
                Assert.Equal(DesignAvailability.NotAvailable, DataCommon.GetDesignAvailability(2));
                Config.Central.WebService.Url = lServer.Url;

                // As Page3Design's Next: a download job into a temporary folder, then its install worker.
                string lPath = Path.Combine(lServer.Folder, "download") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(lPath);
                // Asking for design 1, which the server does not hold, throws already in the
                // constructor with a message that names the design.
                Exception lMissing = Record.Exception(() => new Zendavio.Phobo.NetTransfer.DesignDownloadJob(new[] { 1 }, lPath));
                Assert.Contains("Design 1 is not available", lMissing.Message);
                Zendavio.Phobo.NetTransfer.DesignDownloadJob lJob = new Zendavio.Phobo.NetTransfer.DesignDownloadJob(new[] { 2 }, lPath);
                ManualResetEvent lDone = new ManualResetEvent(false);
                lJob.Finished += delegate { lDone.Set(); };
                // Either event ends the wait; success is judged by the availability check after
                // the install.
                lJob.Error += delegate { lDone.Set(); };
                WebAccessThread.TransferManager.Jobs.Add(lJob);
                Assert.True(lDone.WaitOne(60000), "the download did not end");
                // The job is removed again so the shared manager does not keep it.
                WebAccessThread.TransferManager.Jobs.Remove(lJob);
                using (PhoboSheet lSheet = new PhoboSheet())
                    typeof(Page3Design).GetMethod("backgroundWorkerInstallDesign_DoWork", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(lSheet.MainPanel.Controls.OfType<Page3Design>().Single(), new object[] { null, new System.ComponentModel.DoWorkEventArgs(lJob) });
                Assert.Equal(DesignAvailability.Available, DataCommon.GetDesignAvailability(2));
                // The install deletes the download folder once it is done.
                Assert.False(Directory.Exists(lPath));
            }
        }
    }
}
