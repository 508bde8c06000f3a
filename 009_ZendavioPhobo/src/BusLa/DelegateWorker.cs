/*
 * Runs a caller-supplied delegate as the work of a background worker built from the database
 * connection parameters, and stores the delegate's boolean return as the work result; cancellation
 * is enabled and progress reporting is off.
 */
using System.ComponentModel;

using Zendavio.Common.Data;
using Zendavio.SQL.Module;

namespace Zendavio.Phobo.BusLa
{
    [DesignerCategory("code")]
    public class DelegateWorker : RDBBackgroundWorker
    {
        private DelegateWorkerDelegate fDelegate;

        public DelegateWorker(DelegateWorkerDelegate aDelegate)
            : base(DatabaseAccess.GetConnectionParams(null))
        {
            WorkerReportsProgress = false;
            WorkerSupportsCancellation = true;
            fDelegate = aDelegate;
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            // The result is assigned after base.OnDoWork, so it replaces any result set there.
            e.Result = fDelegate.Invoke(this);
        }
    }

    public delegate bool DelegateWorkerDelegate(DelegateWorker aWorker);
}
