/*
 * Event argument types that each carry one value, set in the constructor and exposed read-only: a
 * new job priority, or the task that was added to or removed from a collection.
 */
using System;

namespace Zendavio.Common.NetTransfer
{
    public class JobPriorityChangedArgs : EventArgs
    {
        private TransferJobPriority priority;
        public TransferJobPriority Priority
        {
            get
            {
                return this.priority;
            }
        }

        public JobPriorityChangedArgs(TransferJobPriority aPriority)
        {
            priority = aPriority;
        }

    }

    public class TaskAddedArgs : EventArgs
    {
        private NetTransferTask task;
        public NetTransferTask Task
        {
            get
            {
                return this.task;
            }
        }
        public TaskAddedArgs(NetTransferTask aTask)
        {
            task = aTask;
        }
    }
    /// <summary>
    /// Same shape as TaskAddedArgs; a separate type lets handlers tell removal from insertion by
    /// signature.
    /// </summary>
    public class TaskRemovedArgs : EventArgs
    {
        private NetTransferTask task;
        public NetTransferTask Task
        {
            get
            {
                return this.task;
            }
        }
        public TaskRemovedArgs(NetTransferTask aTask)
        {
            task = aTask;
        }
    }
}
