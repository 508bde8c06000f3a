namespace Zendavio.Common.NetTransfer
{
    /// <summary>
    /// Summary description for NetTransferTaskCollection.
    /// </summary>
    public class NetTransferTaskCollection: InteractiveCollection<NetTransferTask>
    {
        /// <summary>
        /// Typed list of tasks; behaviour comes from InteractiveCollection.
        /// </summary>
        public NetTransferTaskCollection()
        {
        }
    }
}
