using System;

namespace Zendavio.Common.NetTransfer
{
    /// <summary>
    /// This class represents the data sent on a task failed event.
    /// </summary>
    public class TaskFailedArgs: EventArgs
    {
        // error
        private Exception error;

        public Exception Error
        {
            get
            {
                return error;
            }
        }

        /// <summary>
        /// Holds the exception the task had when it entered the Error state.
        /// </summary>
        public TaskFailedArgs(Exception aError)
        {
            error = aError;
        }
    }
}
