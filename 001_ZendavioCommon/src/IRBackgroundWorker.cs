using System;
using System.ComponentModel;

namespace Zendavio.Common
{
	/// <summary>
	/// Represents a RBackgroundWorker.
	/// </summary>
	public interface IRBackgroundWorker
	{
        /// <summary>
        /// Gets a value that indicates whether the application has requested cancellation.
        /// </summary>
        bool CancellationPending { get; }


        /// <summary>
        /// Gets a value that indicates whether the application wants to work in backgound mode or not. Default is false.
        /// </summary>
        bool Backgrounded { get; set; }
        /// <summary>
        /// Gets a value that indicates whether the DoWork event is still in process
        /// </summary>
        bool IsBusy { get; }
        /// <summary>
        /// Returns any exception that occured during DoWork
        /// </summary>
        Exception Error { get; }
        /// <summary>
        /// The defined result value, even trough e assigned dowork.result
        /// </summary>
        bool Result { get; }
        /// <summary>
        /// Gets or sets a value that indicates whether the application reports progress.
        /// </summary>
        bool WorkerReportsProgress { get; set; }
        /// <summary>
        /// Gets or sets a value that indicates whether the application supports cancellation.
        /// </summary>
        bool WorkerSupportsCancellation { get; set; }
        /// <summary>
        /// If this will be defined to true, only the values used to show the statusprogress will be reported. The initialtasks of doWork will still be processed
        /// </summary>
        bool WorkerReportsStatusOnly { get; set; }
        /// <summary>
        /// Raised when RunWorkerAsync() is called
        /// </summary>
        event DoWorkEventHandler DoWork;
        /// <summary>
        /// Raised when ReportProgress() is called
        /// </summary>
		event ProgressChangedEventHandler ProgressChanged;
        /// <summary>
        /// Raised when doWork is completed.
        /// </summary>
        event RunWorkerCompletedEventHandler RunWorkerCompleted;
        /// <summary>
        /// Requests cancellation of a pending background operation.
        /// </summary>
        void CancelAsync();
        /// <summary>
        /// Starts execution of a background operation.
        /// </summary>
        void RunWorkerAsync();
	}
}
