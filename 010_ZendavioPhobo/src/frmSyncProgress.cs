using Zendavio.Common;

namespace Zendavio.Phobo
{
    /// <summary>
    /// Progress dialog of the sign-in to the web service (CallaViaUtilities.CheckCredentials),
    /// which also reads the order data and synchronizes the books. It is shown from the login
    /// page of the order and synchronization wizards, so it takes the wizard colour, as
    /// frmRajceProgress does for the web-gallery wizard.
    /// </summary>
    public partial class frmSyncProgress : frmProgress
    {
        public frmSyncProgress()
            : base()
        {
            InitializeComponent();
        }

        public frmSyncProgress(string aCaptionText, IRBackgroundWorker aWorker)
            : base(aCaptionText, aWorker)
        {
            InitializeComponent();
            this.BackColor = Zendavio.Phobo.Config.cWizardBackgroundColor;
        }
    }
}
