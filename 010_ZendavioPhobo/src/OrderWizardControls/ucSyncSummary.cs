namespace Zendavio.Phobo.OrderWizardControls
{
    /// <summary>
    /// Formulář a dialog pro průvodce synchronizace clientské aplikace - souhrnná stránka.
    /// </summary>
    public partial class ucSyncSummary : ucWizardPage
    {
        public ucSyncSummary()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Keeps the login context and wizard form. The page itself shows only resource texts.
        /// </summary>
        public ucSyncSummary(LoginContext aLoginContext, frmCommonWizard aWizardForm)
        {
            InitializeComponent();
            fLoginContext = aLoginContext;
            WizardForm = aWizardForm;
        }
    } //class
} //namespace
