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

        /// <summary>
        /// Fades the window in when the display options ask for animated windows
        /// (Config.GetDisplayAnimateWindows).
        /// </summary>
        protected void AnimateShow()
        {
            Animate(0, 1);
        }

        /// <summary>
        /// Fades the window out when the display options ask for animated windows.
        /// </summary>
        protected void AnimateHide()
        {
            Animate(1, 0);
        }

        private void Animate(double aFrom, double aTo)
        {
            if (!Config.GetDisplayAnimateWindows())
                return;
            for (int i = 0; i <= 10; i++)
            {
                Opacity = aFrom + (aTo - aFrom) * i / 10;
                Refresh();
                System.Threading.Thread.Sleep(15);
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
