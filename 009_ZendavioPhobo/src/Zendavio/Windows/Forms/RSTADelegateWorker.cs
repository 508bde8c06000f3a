/*
 * Runs one supplied delegate as the background work, with no database setup. The delegate is
 * passed the worker itself, and its return value becomes the run's result. Progress reporting is
 * off; cancellation is on.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Zendavio.Windows.Forms
{
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RSTADelegateWorker : RSTABackgroundWorker
    {
        private RSTADelegateWorkerDelegate fDelegate;

        public RSTADelegateWorker(Control aCreatorControl, RSTADelegateWorkerDelegate aDelegate)
            : base(aCreatorControl)
        {
            WorkerReportsProgress = false;
            WorkerSupportsCancellation = true;
            fDelegate = aDelegate;
        }

        protected override void OnDoWork(System.ComponentModel.DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            e.Result = fDelegate(this);
        }
    }
}
