/*
 * Abstract base for download tasks; it adds nothing to NetTransferTask itself.
 */
namespace Zendavio.Common.NetTransfer
{
    public abstract class DownloadTask: NetTransferTask
    {
        protected DownloadTask()
        {

        }
    }
}
