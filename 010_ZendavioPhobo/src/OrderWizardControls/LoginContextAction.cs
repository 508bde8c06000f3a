namespace Zendavio.Phobo.OrderWizardControls
{
    /// <summary>
    /// What ucOrderLogin does once the sign-in of a LoginContext succeeds and the books are
    /// synchronized: open the online order (frmWebOrder) or only report the synchronization
    /// (frmSyncPublications).
    /// </summary>
    public enum LoginContextAction
    {
        OrderOnline,
        SyncPublications
    }
}
