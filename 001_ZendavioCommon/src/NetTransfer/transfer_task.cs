namespace Zendavio.Common.NetTransfer
{
    /// <summary>
    /// Larger values mean higher priority, from Lowest 0 to Highest 4.
    /// </summary>
    public enum TransferJobPriority {
        Lowest = 0,
        Low = 1,
        Normal = 2,
        High = 3,
        Highest = 4
    }
    /// <summary>
    /// Waiting and Suspended come before the end states, Finished for success and Error for
    /// failure.
    /// </summary>
    public enum TransferTaskState {
        Waiting = 0,			//in queue
        Runnig = 1,
        Suspended = 2,
        Finished = 3,			//success
        Error = 4,
    }
    public enum TransferTaskPriority {
        Lowest = 0,
        Low = 1,
        Normal = 2,
        High = 3,
        Highest = 4
    }
}
