using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using Zendavio.Phobo;
using Zendavio.Phobo.Wizard;

namespace CallaVia.Tests
{
    /// <summary>
    /// The jobs of the wizard, each through the program's own pages and dialogs on the database of
    /// DatabaseFixture.
    /// </summary>
    [Collection("Database")]
    public class JobTests
    {
        public JobTests(DatabaseFixture aFixture)
        {
        }

        private static WizPage ActivePage(PhoboSheet aSheet)
        {
            return aSheet.MainPanel.Controls.OfType<WizPage>().Single(p => p.Visible);
        }

        private static T Find<T>(Control aParent, string aName) where T : Control
        {
            return (T)aParent.Controls.Find(aName, true)[0];
        }

        /// <summary>
        /// Runs aAct on the dialog that aShow opens, once the dialog's loop runs.
        /// </summary>
        private static void WithDialog<T>(Action aShow, Action<T> aAct) where T : Form
        {
            Timer lTimer = new Timer { Interval = 200 };
            lTimer.Tick += delegate
            {
                T lDialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (lDialog == null) return;
                lTimer.Stop();
                aAct(lDialog);
            };
            lTimer.Start();
            aShow();
        }

        [Fact]
        public void NewPublicationGetsTheChosenProduct()
        {
            ImageProcessing.Init();
            using (PhoboSheet lSheet = new PhoboSheet())
            {
                lSheet.Show();
                PhoboSheet.Page0.SetNewPublicationData();
                lSheet.SwitchToPage(typeof(Page2Products).Name);
                Page2Card lCard = ActivePage(lSheet).Controls[0].Controls.OfType<Page2Card>().Last();
                // A click on the card's name chooses the product.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(lCard.Controls.OfType<Label>().First(), new object[] { EventArgs.Empty });
                int lProductID = DataPublication.GPublication.ProductID;
                Assert.NotEqual(0, lProductID);

                lSheet.PressButton(WizButtonType.Next);
                Assert.IsType<Page3Design>(ActivePage(lSheet));
                // Next on Page3Design stores the publication and makes its pages from the layout's
                // page templates (EdXMLReader), which name WPF types that Mono does not have.
                lSheet.Close();
            }
        }

        [Fact]
        public void OptionsAreStoredInLocalCfgOnOkOnly()
        {
            string lLocalCfg = Path.Combine(Path.GetDirectoryName(Config.UserDatabaseFileName), "Local.cfg");
            Action lShow = delegate { using (FormConfiguration lForm = new FormConfiguration()) lForm.ShowDialog(); };

            WithDialog<FormConfiguration>(lShow, delegate(FormConfiguration aDialog)
            {
                Find<TextBox>(aDialog, "edtEmail").Text = "cancelled@example.com";
                aDialog.CancelButton.PerformClick();
            });
            Assert.NotEqual("cancelled@example.com", Config.Local.WebCredentials == null ? null : Config.Local.WebCredentials.Email);

            WithDialog<FormConfiguration>(lShow, delegate(FormConfiguration aDialog)
            {
                Find<TextBox>(aDialog, "edtEmail").Text = "user@example.com";
                Find<TextBox>(aDialog, "edtTransferBlockSize").Text = "64";
                aDialog.AcceptButton.PerformClick();
            });
            XmlDocument lDoc = new XmlDocument();
            lDoc.Load(lLocalCfg);
            Assert.Equal("user@example.com", lDoc.SelectSingleNode("LocalConfig/WebCredentials/@Email").Value);
            Assert.Equal("64", lDoc.SelectSingleNode("LocalConfig/WebConnection/@TrasferBlockSize").Value);
            Assert.Equal(64, Config.GetTransferBlockSize());
        }
    }
}
