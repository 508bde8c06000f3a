using System;

namespace Zendavio.Common.NetTransfer
{
    /// <summary>
    /// Carries a job's new priority.
    /// </summary>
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

    /// <summary>
    /// Carries the task that was added.
    /// </summary>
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
    /// Carries the task that was removed.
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
    /// <summary>
    /// Carries a failed task and its exception, or only an exception with no task.
    /// </summary>
    public class JobErrorArgs : EventArgs
    {
        private NetTransferTask task;
        private Exception error;

        public NetTransferTask Task
        {
            get
            {
                return task;
            }
        }

        public Exception Error
        {
            get
            {
                return this.error;
            }
        }


        /// <summary>
        /// aTask must not be null; its Error is copied at construction and later changes are not
        /// seen.
        /// </summary>
        public JobErrorArgs(NetTransferTask aTask)
        {
            task = aTask;
            error = aTask.Error;
        }

        public JobErrorArgs(Exception aError)
        {
            task = null;
            error = aError;
        }

    }
}
