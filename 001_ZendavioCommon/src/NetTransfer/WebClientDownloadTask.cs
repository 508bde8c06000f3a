using System;

namespace Zendavio.Common.NetTransfer
{
    /// <summary>
    /// Downloads one address into one file with WebClient and reports byte progress.
    /// </summary>
    public class WebClientDownloadTask: DownloadTask, IProgressTrackable
    {
        // server address
        private string address;

        // bytes received
        private long bytesReceived;

        // bytes total to receive
        private long bytesTotal;

        // file name
        protected string fileName;

        // web client
        private System.Net.WebClient webClient;

        public WebClientDownloadTask(string aAddress, string aFileName)
        {
            this.webClient = new System.Net.WebClient();
            this.webClient.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(webClient_DownloadProgressChanged);
            this.webClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(webClient_DownloadFileCompleted);
            this.address = aAddress;
            this.fileName = aFileName;
            this.bytesReceived = 0;
            this.bytesTotal = 0;
        }

        /// <summary>
        /// Returns the name of the file to download.
        /// </summary>
        public string FileName
        {
            get
            {
                return this.fileName;
            }
        }

        #region Event handling
        // web client download file completed
        void webClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                // The error is stored before the state change so Failed handlers receive it
                // through TaskFailedArgs.
                error = e.Error;
                ChangeState(TransferTaskState.Error);
                return;
            }
            if (e.Cancelled)
            {
                // After Stop() the task is already Waiting, so this raises no second Stopped
                // event.
                this.ChangeState(TransferTaskState.Waiting);
                return;
            }
            this.ChangeState(TransferTaskState.Finished);
        }

        // event used to track download progress
        private EventHandler<TransferProgressChangedArgs> progressChanged;
        public event EventHandler<TransferProgressChangedArgs> ProgressChanged
        {
            add
            {
                lock (this)
                {
                    this.progressChanged += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.progressChanged -= value;
                }
            }
        }
        #endregion Event handling


        #region Task implementation

        /// <summary>
        /// Starts downloading the data to a file at fileName.
        /// </summary>
        public override void Start()
        {
            // new Uri throws for a malformed address before the state changes, so the task keeps
            // its state.
            this.webClient.DownloadFileAsync(new Uri(this.address), this.fileName);
            this.ChangeState(TransferTaskState.Runnig);
        }


        // web client download progress updated
        private void webClient_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            // The last reported counts are kept for Progress; the event carries the same values.
            this.bytesReceived = e.BytesReceived;
            this.bytesTotal = e.TotalBytesToReceive;
            if (this.progressChanged != null)
                this.progressChanged(this, new TransferProgressChangedArgs(e.BytesReceived, e.TotalBytesToReceive));
        }

        /// <summary>
        /// Stops the task, and cancels the download process.
        /// </summary>
        public override void Stop()
        {
            this.webClient.CancelAsync();
            ChangeState(TransferTaskState.Waiting);
        }

        /// <summary>
        /// Resumes the downloads from where it ended last time.
        /// </summary>
        public override void Resume()
        {
            Start();
        }


        #endregion Task implementation


        #region Progress String

        /// <summary>
        /// Returns the progress as a percentage.
        /// </summary>
        public int Progress
        {
            get 
            {
                // A total of zero or below, for example when the length is unknown, reports 0
                // instead of dividing.
                if (bytesTotal <= 0)
                    return 0;
                // Float division, for example 512 of 2048 bytes gives 25.
                return (int) ((float) bytesReceived / (float) bytesTotal * 100.0f);
            }
        }

        #endregion Progress String

    }
}
