/*
 * Abstract base for a single network transfer, holding its priority, state, retry count, owning
 * job, tag and last error. Subclasses implement Start, Stop and Resume and report progress through
 * ChangeState, which records the new state under stateLocker and then raises the matching specific
 * event followed by StateChanged. The Job property keeps the task's job reference and that job's
 * task list in step, and Suspended moves the task between Suspended and Waiting.
 */
using System;
using System.Collections.Generic;

namespace Zendavio.Common.NetTransfer
{
    /// <summary>
    /// This class represents a data transfer operation between computers on a network.
    /// It is an abstract parent for upload and download operations.
    /// </summary>
    public abstract class NetTransferTask
    {
        // tag
        private object tag;

        // error
        protected Exception error;

        // the priority of the task
        protected TransferTaskPriority priority = TransferTaskPriority.Normal;

        // the state of the task
        protected TransferTaskState state;

        // the retry count of the task
        protected int retryCount = 0;

        // the job the task belongs to
        protected NetTransferJob job;

        // state locker
        protected object stateLocker = new object();

        // start the task
        public abstract void Start();
        /// <summary>
        /// Records the retry count before delegating to the parameterless Start that subclasses
        /// implement.
        /// </summary>
        public virtual void Start(int aRetryCount)
        {
            retryCount = aRetryCount;
            Start();
        }
        // stop the task
        public abstract void Stop();

        // resume the task
        public abstract void Resume();


        /// <summary>
        /// Returns/sets the priority of the task.
        /// </summary>
        public TransferTaskPriority Priority
        {
            get
            {
                return priority;
            }
            set
            {
                priority = value;
            }
        }

        /// <summary>
        /// Returns the state of the task.
        /// </summary>
        public TransferTaskState State
        {
            get
            {
                return state;
            }
        }

        /// <summary>
        /// Returns the job the transfer task belongs to.
        /// </summary>
        public NetTransferJob Job
        {
            get
            {
                return job;
            }
            set
            {
                // Setting the same job does nothing. Moving a task detaches it from the old job's
                // list first, and setting null only detaches it. The Contains check stops a second
                // entry when the new job already lists the task.
                if (job == value)
                    return;
                if (job != null)
                    job.Tasks.Remove(this);
                job = value;
                if (job != null && job.Tasks.Contains(this) == false)
                    job.Tasks.Add(this);
            }
        }

        /// <summary>
        /// Returns the error the task encountered while transfering data.
        /// </summary>
        public Exception Error
        {
            get
            {
                return error;
            }
        }

        /// <summary>
        /// Got or sets the task's tag.
        /// </summary>
        public object Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
            }
        }

        /// <summary>
        /// Returns/sets the task's suspsend state.
        /// </summary>
        public bool Suspended
        {
            get
            {
                return state == TransferTaskState.Suspended;
            }
            set
            {
                // Finished and Error are final here: suspending or resuming such a task does
                // nothing.
                if (state == TransferTaskState.Finished ||
                    state == TransferTaskState.Error)
                    return;
                if (value == true)
                {
                    if (state == TransferTaskState.Suspended)
                        return;
                    // A running transfer is stopped first so its work ends before the state
                    // becomes Suspended.
                    if (state == TransferTaskState.Runnig)
                        Stop();
                    ChangeState(TransferTaskState.Suspended);
                }
                else
                {
                    if (state != TransferTaskState.Suspended)
                        return;
                     // Resuming returns the task to Waiting, which raises Stopped and StateChanged
                     // with Waiting and makes it a candidate for anything that picks waiting
                     // tasks.
                     ChangeState(TransferTaskState.Waiting);
                }
            }
        }


        /// <summary>
        /// The retry count for the transfer task's start
        /// </summary>
        public int RetryCount
        {
            get
            {
                return retryCount;
            }
            set
            {
                retryCount = value;    
            }
        }

        #region Events
        // state changed event
        private EventHandler<TaskStateChangedArgs> stateChanged;
        public event EventHandler<TaskStateChangedArgs> StateChanged
        {
            add 
            {
                // Subscriptions are serialized by a lock on the task itself; ChangeState raises
                // the events without taking this lock.
                lock (this)
                {
                    stateChanged += value;
                }

            }
            remove
            {
                lock (this)
                {
                    stateChanged -= value;
                }
            }
        }

        // started event
        private EventHandler started;
        public event EventHandler Started
        {
            add
            {
                lock (this)
                {
                    started += value;
                }
            }
            remove
            {
                lock (this)
                {
                    started -= value;
                }
            }
        }

        // stopped event
        private EventHandler stopped;
        public event EventHandler Stopped
        {
            add
            {
                lock (this)
                {
                    stopped += value;
                }
            }
            remove
            {
                lock (this)
                {
                    stopped -= value;
                }
            }
        }

        // finished event
        private EventHandler finished;
        public event EventHandler Finished
        {
            add
            {
                lock (this)
                {
                    finished += value;
                }
            }
            remove
            {
                lock (this)
                {
                    finished -= value;
                }
            }
        }

        // failed event
        private EventHandler<TaskFailedArgs> failed;
        public event EventHandler<TaskFailedArgs> Failed
        {
            add
            {
                lock (this)
                {
                    failed += value;
                }
            }
            remove
            {
                lock (this)
                {
                    failed -= value;
                }
            }
        }
        #endregion Events

        protected void ChangeState(TransferTaskState aNewState)
        {
            // Only the compare-and-set is locked, so a state is applied once and a request for the
            // current state raises no events; handlers run outside the lock.
            lock (stateLocker)
            {
                if (aNewState == this.state)
                    return;
                this.state = aNewState;
            }
            // Each state raises its own event first and StateChanged last for every change;
            // Waiting maps to Stopped, and Suspended raises only StateChanged.
            switch (aNewState)
            {
                case TransferTaskState.Runnig:
                    if (started != null)
                        started(this, EventArgs.Empty);
                    break;
                case TransferTaskState.Waiting:
                    if (stopped != null)
                        stopped(this, EventArgs.Empty);
                    break;
                case TransferTaskState.Finished:
                    if (finished != null)
                        finished(this, EventArgs.Empty);
                    break;
                case TransferTaskState.Error:
                    // Passes the current error field, so a subclass must set error before changing
                    // to Error.
                    if (failed != null)
                        failed(this, new TaskFailedArgs(error));
                    break;
            }
            if (stateChanged != null)
                stateChanged(this, new TaskStateChangedArgs(aNewState));
        }


    }
}
