/*
 * Defines a transfer job whose cancellation check returns what
 * ImageProcessing.GetRestartImageProcessing reports, and event arguments that carry the OimID of a
 * finished image task to subscribers.
 */
using Zendavio.Common.Data;
using Zendavio.Common.NetTransfer;
using ApplicationConfig = Zendavio.Phobo.Config;
using System;
using System.Drawing.Drawing2D;
using Zendavio.Common;

namespace Zendavio.Phobo.BusLa
{
	class ImageProcessingJob : NetTransferJob
	{
        protected override bool CancelProcessing()
        {
            return ImageProcessing.GetRestartImageProcessing();
        }
	}

    public class ImageProcessingTaskFinishedArgs : EventArgs
    {
        public Int32 OimID { get; private set; }
        public ImageProcessingTaskFinishedArgs(Int32 aOimID)
        {
            OimID = aOimID;
        }
    }
}
