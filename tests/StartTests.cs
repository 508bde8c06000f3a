using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zendavio.Phobo;
using Zendavio.Phobo.Wizard;

namespace CallaVia.Tests
{
    /// <summary>
    /// The program's data access is static, so the classes that start it share one DatabaseFixture.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }

    /// <summary>
    /// The start of Program.Main after its database steps (DatabaseFixture: Config, DataCommon,
    /// the base data, the identity): the image processing and the wizard with its seven pages.
    /// </summary>
    [Collection("Database")]
    public class StartTests
    {
        public StartTests(DatabaseFixture aFixture)
        {
        }

        [Fact]
        public void WizardOpensOnTheFirstPage()
        {
            Assert.NotNull(Config.UserIdentity);
            ImageProcessing.Init();
            using (PhoboSheet lSheet = new PhoboSheet())
            {
                lSheet.Show();
                Application.DoEvents();
                WizPage[] lPages = lSheet.MainPanel.Controls.OfType<WizPage>().ToArray();
                Assert.Equal(new[] { "Page0Registration", "Page2Products", "Page3Design", "Page4Pictures", "Page5PicturePos", "Page6View", "Page7Shopping" },
                    lPages.Select(p => p.GetType().Name).ToArray());
                Assert.Same(PhoboSheet.Page0, lPages.Single(p => p.Visible));
                lSheet.Close();
            }
        }
    }
}
