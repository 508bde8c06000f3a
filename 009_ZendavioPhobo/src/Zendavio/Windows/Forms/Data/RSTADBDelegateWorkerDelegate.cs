/*
 * Callback receiving the running worker and returning a bool result.
 */
using Zendavio.Windows.Forms.Data;

namespace Zendavio.Windows.Forms.Data
{
    public delegate bool RSTADBDelegateWorkerDelegate ( RSTADBDelegateWorker aWorker );
}
