namespace Zendavio.Phobo
{
    /// <summary>
    /// Asked after an error report has been sent: the user's e-mail address (the one last used for
    /// signing in, if any) and a description of what led to the error. OK means send; the caller
    /// reads edtEmail and edtDescription and sends them with the report's GUID through the web
    /// service.
    /// </summary>
    public partial class frmSendExceptionInfo : frmCommon
    {
        public frmSendExceptionInfo(string aEmail)
        {
            InitializeComponent();
            edtEmail.Text = aEmail;
        }
    }
}
