/*
 * Callback signature taking the worker itself and returning a bool.
 */
using Zendavio.Common;

namespace Zendavio.Windows.Forms
{
    public delegate bool RSTADelegateWorkerDelegate ( RSTADelegateWorker aWorker );
}
