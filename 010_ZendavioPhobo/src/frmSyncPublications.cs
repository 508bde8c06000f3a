using System;
using System.Collections.Generic;
using Zendavio.Phobo.OrderWizardControls;

namespace Zendavio.Phobo
{
    /// <summary>
    /// Wizard that synchronizes the user's books with the web service: the login page signs in
    /// and uploads the books' data when it is left, then the summary page ends the wizard. The
    /// callers re-read the publication states afterwards.
    /// </summary>
    public partial class frmSyncPublications : frmCommonWizard
    {
        public frmSyncPublications()
        {
            InitializeComponent();
        }

        public static void SyncPublicationsWizard()
        {
            LoginContext lLoginContext = new LoginContext(LoginContextAction.SyncPublications);
            ShowDialog(typeof(frmSyncPublications), new List<Type> { typeof(ucOrderLogin), typeof(ucSyncSummary) }, lLoginContext);
        }
    }
}
