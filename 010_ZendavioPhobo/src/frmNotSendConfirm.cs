/*
 * A fixed-size dialog whose three buttons return OK, Yes or Cancel.
 */
using System.Windows.Forms;

namespace Zendavio.Phobo
{
    public partial class frmNotSendConfirm : frmCommon
    {
        public frmNotSendConfirm()
        {
            InitializeComponent();
        }
    }
}
