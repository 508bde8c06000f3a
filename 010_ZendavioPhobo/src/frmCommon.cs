using System.Windows.Forms;
using Zendavio.Controls;

namespace Zendavio.Phobo
{
    /// <summary>
    /// Base of the program's dialogs and of the main window: a form with a curtain that covers a
    /// control while it is rebuilt. The curtain is made on first use and disposed with the form.
    /// </summary>
    public class frmCommon : Form
    {
        private RCurtain fCurtain;

        public RCurtain Curtain
        {
            get
            {
                if (fCurtain == null)
                {
                    fCurtain = new RCurtain();
                }
                return fCurtain;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && fCurtain != null)
            {
                fCurtain.Dispose();
                fCurtain = null;
            }
            base.Dispose(disposing);
        }
    }
}
