/*
 * Database-aware worker that runs one supplied delegate. OnDoWork first lets the base build the
 * database client, then calls the delegate with this worker and stores its return value as the
 * run's result. Progress reporting is off; cancellation is on.
 */
using System.Windows.Forms;
using Zendavio.Common.Data;

namespace Zendavio.Windows.Forms.Data
{
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RSTADBDelegateWorker : RSTADBBackgroundWorker
    {
        RSTADBDelegateWorkerDelegate fDelegate;

        public RSTADBDelegateWorker(Control aCreatorControl, DBThreadDatabaseConnection aConnectionParams, RSTADBDelegateWorkerDelegate aDelegate)
            : base(aCreatorControl, aConnectionParams)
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
