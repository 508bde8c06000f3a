using System;
using System.Collections.Generic;
using Zendavio.Phobo.OrderWizardControls;

namespace Zendavio.Phobo
{
    /// <summary>
    /// Wizard of the online order: the login page signs in, synchronizes the books with the web
    /// service and opens the shop's order page (CallaViaUtilities.OrderOnline).
    /// </summary>
    public partial class frmWebOrder : frmCommonWizard
    {
        public frmWebOrder()
        {
            InitializeComponent();
        }

        public static void WebOrderWizard()
        {
            LoginContext lLoginContext = new LoginContext(LoginContextAction.OrderOnline);
            ShowDialog(typeof(frmWebOrder), new List<Type> { typeof(ucOrderLogin) }, lLoginContext);
        }
    }
}
