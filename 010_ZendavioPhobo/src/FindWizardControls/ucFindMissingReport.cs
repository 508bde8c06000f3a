/*
 * Final wizard page that lists the search outcome from the shared context. Entries still at None
 * go to the missing list, and entries matched by name or hash go to the found list. Each path is
 * shortened the same way as on the search page.
 */
using System.Text;
using System.Windows.Forms;
using Zendavio.Controls;

namespace Zendavio.Phobo.FindWizardControls {
  public partial class ucFindMissingReport : ucWizardPage {

    private FindMissingContext fContext;

    #region Construction

    public ucFindMissingReport() {
      InitializeComponent();
    }

    public ucFindMissingReport(FindMissingContext aContext, frmCommonWizard aWizardForm) {
      InitializeComponent();
      fContext = aContext;
      WizardForm = aWizardForm;
    }

    #endregion

    #region ucWizardPage
    
    public override void SetPageData() {
    base.SetPageData();
      StringBuilder lOutBuf;
      StringBuilder lInBuf;
      foreach (MissingFileInfo lInfo in fContext.MissingFiles) {
        lOutBuf = new StringBuilder(260);
        lInBuf = new StringBuilder(lInfo.OimFileName, 260);
        Zendavio.Common.Win32.PathCompactPathEx(lOutBuf, lInBuf, 70, 0);
        if (lInfo.MatchLevel == MissingFileMatchLevel.None) {
          lstMissingFiles.Items.Add(lOutBuf.ToString());
        } else {
          lstFoundFiles.Items.Add(lOutBuf.ToString());
        }
      }
    }

    #endregion
  }

}
