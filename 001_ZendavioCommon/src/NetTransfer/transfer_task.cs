namespace Zendavio.Common.NetTransfer
{
    /// <summary>
    /// Larger values mean higher priority, from Lowest 0 to Highest 5.
    /// </summary>
    public enum TransferJobPriority {
        Lowest = 0,
        Low = 1,
        Normal = 2,
        AboveNormal = 3,
        High = 4,
        Highest = 5
    }
    /// <summary>
    /// Waiting and Suspended come before the end states, Finished for success and Error for
    /// failure.
    /// </summary>
    public enum TransferTaskState {
        Waiting = 0,			//in queue
        Running = 1,
        Suspended = 2,
        Finished = 3,			//success
        Error = 4,
        Canceled = 5,
        Runnig = Running,
        Started = Running,
        Pending = Waiting,
        Completed = Finished,
    }
    public enum TransferTaskPriority {
        Lowest = 0,
        Low = 1,
        Normal = 2,
        High = 3,
        Highest = 4
    }
}
