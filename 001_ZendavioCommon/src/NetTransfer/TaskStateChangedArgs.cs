using System;

namespace Zendavio.Common.NetTransfer
{
    /// <summary>
    /// This class represents the data sent on a task state change event.
    /// </summary>
    public class TaskStateChangedArgs: EventArgs
    {
        // state
        private TransferTaskState state;

        /// <summary>
        /// Holds the state the task has just entered, as raised by ChangeState.
        /// </summary>
        public TaskStateChangedArgs(TransferTaskState aState)
        {
            state = aState;
        }

        /// <summary>
        /// Returns the new state.
        /// </summary>
        public TransferTaskState State
        {
            get
            {
                return state;
            }
        }

    }
}
