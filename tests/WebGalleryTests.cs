/*
 * Drives the web-gallery wizard end to end against a local folder standing in for the gallery
 * service. The test seeds that folder with one account and one album holding two JPEGs and a text
 * file, then opens the wizard modally. A WinForms timer waits for the dialog and steps it through
 * a refused login, a good login, album choice and picture choice. Results and any exception are
 * kept in locals and checked once ShowDialog returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zendavio.Controls;
using Zendavio.Phobo;
using Zendavio.Phobo.Rajce;
using Zendavio.Phobo.WebGalleryWizardControls;

namespace CallaVia.Tests
{
    /// <summary>
    /// The web-gallery wizard (frmWebGallery and its pages) on the gallery stand-in's folder, which
    /// App.config names under the user's folder (DatabaseFixture's temporary one).
    /// </summary>
    [Collection("Database")]
    public class WebGalleryTests
    {
        private readonly DatabaseFixture fixture;

        public WebGalleryTests(DatabaseFixture aFixture)
        {
            fixture = aFixture;
        }

        [Fact]
        public void WizardSignsInAndListsTheAlbumAndItsPictures()
        {
            string lFolder = new RajceAPIPortTypeClient().Endpoint.Address.Uri.LocalPath;
            // This keeps the folder, which is deleted at the end, inside the fixture's temporary
            // folder.
            Assert.StartsWith(fixture.Folder, lFolder);
            Directory.CreateDirectory(Path.Combine(lFolder, "jan", "Holiday"));
            File.WriteAllText(Path.Combine(lFolder, "accounts.xml"), "<Accounts><Account Login=\"jan\" Password=\"secret\" FullName=\"Jan Novak\" /></Accounts>");
            foreach (string lName in new[] { "beach.jpg", "hills.jpg" })
                using (Bitmap lBitmap = new Bitmap(16, 12))
                    lBitmap.Save(Path.Combine(lFolder, "jan", "Holiday", lName), ImageFormat.Jpeg);
            // A file that is not a picture, which the picture list is expected to leave out.
            File.WriteAllText(Path.Combine(lFolder, "jan", "Holiday", "notes.txt"), "not a picture");

            RajceInfo lInfo = new RajceInfo();
            string lRefusal = null;
            Type lPageAfterRefusal = null;
            string[] lAlbums = null, lPictures = null;
            Exception lError = null;
            // The timer ticks on the UI thread through the modal dialog's message loop, polling
            // every 200 ms until the wizard is open.
            System.Windows.Forms.Timer lTimer = new System.Windows.Forms.Timer { Interval = 200 };
            lTimer.Tick += delegate
            {
                frmWebGallery lDialog = Application.OpenForms.OfType<frmWebGallery>().FirstOrDefault();
                if (lDialog == null) return;
                // Stopped before acting because the message box and page changes pump messages,
                // which would otherwise run this handler again.
                lTimer.Stop();
                try
                {
                    Find<TextBox>(lDialog, "edtLogin").Text = "jan";
                    Find<TextBox>(lDialog, "edtPassword").Text = "wrong";
                    // With the wrong password NextPage shows a message box, which is answered OK,
                    // and the wizard must stay on the login page.
                    lRefusal = AnswerMessageBox(lDialog.NextPage);
                    lPageAfterRefusal = lDialog.ContentType;

                    Find<TextBox>(lDialog, "edtPassword").Text = "secret";
                    lDialog.NextPage();
                    ListBox lAlbumList = Find<ListBox>(lDialog, "lstAlbums");
                    lAlbums = lAlbumList.Items.Cast<object>().Select(a => lAlbumList.GetItemText(a)).ToArray();
                    lAlbumList.SelectedIndex = 0;
                    lDialog.NextPage();
                    RListView lPictureList = Find<RListView>(lDialog, "lvPictures");
                    lPictures = lPictureList.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                    // Selects the second picture, hills; the check on Thumbs later expects only
                    // that one selected.
                    lPictureList.Items[1].Selected = true;
                    lDialog.Finish();
                }
                catch (Exception ex)
                {
                    // Closing the dialog lets ShowDialog return so the error can be rethrown on
                    // the test's side.
                    lError = ex;
                    lDialog.Close();
                }
            };
            lTimer.Start();
            // Blocks until the wizard closes, and its message loop is what runs the timer above.
            DialogResult lResult = frmCommonWizard.ShowDialog(typeof(frmWebGallery),
                new List<Type> { typeof(ucRajceLogin), typeof(ucRajceSelectAlbum), typeof(ucRajceSelectPictures) }, lInfo);
            if (lError != null) throw lError;

            Assert.Equal(Zendavio.Phobo.Properties.Resources.ucRajceLogin_WrongLogin, lRefusal);
            Assert.Equal(typeof(ucRajceLogin), lPageAfterRefusal);
            Assert.Equal(DialogResult.OK, lResult);
            Assert.Equal("Jan Novak", lInfo.LoginFullname);
            Assert.Equal(new[] { "Holiday" }, lAlbums);
            // Pictures are listed by name without extension, and notes.txt is absent.
            Assert.Equal(new[] { "beach", "hills" }, lPictures);
            // The chosen picture is the one the download worker fetches, by its URL.
            Assert.Equal(new[] { false, true }, lInfo.Thumbs.Select(t => t.Selected).ToArray());
            // The selected thumb's medium URL must serve exactly the bytes of hills.jpg.
            Assert.Equal(File.ReadAllBytes(Path.Combine(lFolder, "jan", "Holiday", "hills.jpg")),
                new WebClient().DownloadData(lInfo.Thumbs[1].Medium.ImageUrl));
            Directory.Delete(lFolder, true);
        }

        private static T Find<T>(Control aParent, string aName) where T : Control
        {
            // Searches all nested controls and takes the first match; if no control has that name,
            // indexing the empty result throws.
            return (T)aParent.Controls.Find(aName, true)[0];
        }

        /// <summary>
        /// Answers the next message box (Mono's MessageBoxForm) with OK and returns its text.
        /// </summary>
        private static string AnswerMessageBox(Action aShow)
        {
            string lText = null;
            System.Windows.Forms.Timer lTimer = new System.Windows.Forms.Timer { Interval = 200 };
            lTimer.Tick += delegate
            {
                // The box is found by type name and its text read from a non-public field, since
                // the form type is not public.
                Form lBox = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (lBox == null) return;
                lTimer.Stop();
                lText = (string)lBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lBox);
                // Setting DialogResult closes the modal box, so aShow can return.
                lBox.DialogResult = DialogResult.OK;
            };
            lTimer.Start();
            aShow();
            // Stops the timer if no box appeared, so it cannot answer a later one; the result is
            // then null.
            lTimer.Stop();
            return lText;
        }
    }
}
