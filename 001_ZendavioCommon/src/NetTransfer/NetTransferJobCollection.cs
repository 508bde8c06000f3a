namespace Zendavio.Common.NetTransfer
{
    /// <summary>
    /// Summary description for NetTransferJobCollection.
    /// </summary>
    public class NetTransferJobCollection: InteractiveCollection<NetTransferJob>
    {
        /// <summary>
        /// Typed list of jobs; behaviour comes from InteractiveCollection.
        /// </summary>
        public NetTransferJobCollection()
        {
        }
    }
}
