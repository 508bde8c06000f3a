/*
 * Abstract base for upload tasks; it adds nothing to NetTransferTask itself.
 */
namespace Zendavio.Common.NetTransfer
{
    public abstract class UploadTask: NetTransferTask
    {
        protected UploadTask()
        {

        }
    }
}
