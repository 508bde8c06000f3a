/*
 * Runs the design-download wizard. DownloadDesigns opens the wizard dialog from frmCommonWizard
 * with a single ucSelectDesign page and a new DownloadDesignsInfo as its data. The Load and
 * FormClosed handlers wired by the designer have empty bodies.
 */
#region USINGS

using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows.Forms;

using Zendavio;
using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Common.WPF;
using Zendavio.Phobo.BusLa;
using Zendavio.Phobo.NewPublicationWizardControls;
using Zendavio.Phobo.Properties;
using Zendavio.LorsaVan.PhoboWebService;
using Zendavio.LorsaVan;
using System.Dynamic;

#endregion

namespace Zendavio.Phobo
{
  /// <summary>
  /// <para>Formulář průvodce pro stažení designů</para>
  /// </summary>
  [CLSCompliant(true)]
  public partial class frmDownloadDesigns : frmCommonWizard
  {
    /// <summary>
    /// <para>Konstruktor</para>
    /// </summary>
    public frmDownloadDesigns()
    {
      InitializeComponent();
    }

    /// <summary>
    /// <para>Metoda provede zobrazení průvodce pro stažení designů</para>
    /// </summary>
    public static void DownloadDesigns()
    {

      // Each call passes a freshly created info object to the wizard.
      NewPublicationWizardControls.DownloadDesignsInfo zNewPublicationInfo = new NewPublicationWizardControls.DownloadDesignsInfo();
            
      ShowDialog(
        typeof(frmDownloadDesigns),
        new List<Type> { typeof(ucSelectDesign) },
        zNewPublicationInfo);
    }

    private void frmDownloadDesigns_Load(object sender, EventArgs e)
    {
    }

    private void frmDownloadDesigns_FormClosed(object sender, FormClosedEventArgs e)
    {
    }
  }
}
