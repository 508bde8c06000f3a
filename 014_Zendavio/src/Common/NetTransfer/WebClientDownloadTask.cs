/*
 * Downloads a URL to a local file as a job task, reporting byte progress and moving through
 * Running, then Finished, Error, Suspended or Canceled. Start sends the asynchronous download to
 * the job's synchronization context, and the WebClient callbacks update progress and decide the
 * final state. A finished download is checked against the expected hash when one is given;
 * failures and hash mismatches use up a retry and delete the partial file. Each state change
 * through ChangeState is logged, and the terminal states signal the job's completed event so its
 * loop wakes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Threading;

namespace Zendavio.Common.NetTransfer
{
  public class WebClientDownloadTask : NetTransferTask, IProgressTrackable
  {
    private long fSize;
    private string fUrl;
    private string fHash;
    private WebClient fWebClient;
    private string fFileName;
    private long fBytesReceived;
    private long fBytesTotal;
    /// <summary>
    /// Volatile because it is set in Start and cleared by the completion callback, which may run on
    /// another thread.
    /// </summary>
    private volatile bool fWatchDogNeeded;
    public string FileName
    {
      get { return fFileName; }
    }
    public long Size
    {
      get { return fSize; }
    }

    public string Url
    {
      get { return fUrl; }
    }

    public string Hash
    {
      get { return fHash; }
    }

    /// <summary>
    /// Set to true when the download is started and to false when the download has completed.
    /// If WatchDogNeeded is still true the client did not report completion and might have disrupted.
    /// </summary>
    public bool WatchDogNeeded
    {
      get { return fWatchDogNeeded; }
      private set { fWatchDogNeeded = value; }
    }

    /// <summary>
    /// Contstructor prepares the download of the data from aAddress to aFileName.
    /// </summary>
    /// <param name="aAddress">address of the file to download</param>
    /// <param name="aFileName">full local path string to storing file locally "C:\temp\file.bin"</param>
    public WebClientDownloadTask( int aRetryCount, string aAddress, string aFileName, string aHash, long aSize )
      : base( aRetryCount )
    {
      fWebClient = new WebClient();
      // No caching, so every retry fetches fresh bytes from the server.
      fWebClient.CachePolicy = new RequestCachePolicy( RequestCacheLevel.NoCacheNoStore );               // Do not use caching for downloads, otherwise need to clear cache contionously
      fWebClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler( WebClient_DownloadProgressChanged );
      fWebClient.DownloadFileCompleted += new AsyncCompletedEventHandler( WebClient_DownloadFileCompleted );
      fUrl = aAddress;
      fFileName = aFileName;
      fHash = aHash;
      fSize = aSize;
      fBytesReceived = 0;
      fBytesTotal = 0;
    }

    void WebClient_DownloadFileCompleted( object sender, System.ComponentModel.AsyncCompletedEventArgs e )
    {
      try
      {
        // Cleared first so the flag reports completion even if the handling below throws.
        WatchDogNeeded = false;
        if( e.Error != null )
        {
          // A transport error uses up a retry and deletes the partial file; the Error state then
          // signals the job to pick the next task.
          RetryCount--;
          File.Delete( FileName );
          Error = e.Error;
          ChangeState( TransferTaskState.Error );
        }
        else if( e.Cancelled )
        {
          File.Delete( FileName );
          Error = null;
          ChangeState( TransferTaskState.Suspended );
        }
        else
        {
          // Stop sets Canceled before calling CancelAsync, so a download that still completes
          // normally is not marked Finished.
          if( State != TransferTaskState.Canceled )
          {
            // With no expected hash the file is accepted without an integrity check.
            if( Hash == null )
            {
              ChangeState( TransferTaskState.Finished );
            }
            else
            {
              string fileHash = FileUtils.CalculateFileHash( FileName );
              if( fileHash != Hash )
              {
                RetryCount--;
                File.Delete( FileName );
                Error = new ApplicationException( string.Format( "File integrity check failed. {0}", Url ) );
                ChangeState( TransferTaskState.Error );
              }
              else
              {
                ChangeState( TransferTaskState.Finished );
              }
            }
          }
          else
          {
            if( State == TransferTaskState.Canceled )
            {
              // Canceled does not signal in ChangeState, so the job is woken here directly.
              CompletedEvent.Set();
            }
          }
        }
      }
      catch( Exception exception )
      {
        // Errors from deleting or hashing the file end in Error without using up a retry.
        this.Error = exception;
        ChangeState( TransferTaskState.Error );
      }
    }

    void WebClient_DownloadProgressChanged( object sender, DownloadProgressChangedEventArgs e )
    {
      // Updates arriving after Stop are ignored so the job's progress stays at its last value.
      if( State == TransferTaskState.Canceled )
      {
        return;
      }
      fBytesReceived = e.BytesReceived;
      // WebClient reports -1 when the server gives no length, which can push the job's computed
      // percentage out of range.
      fBytesTotal = e.TotalBytesToReceive;
      if( ProgressChanged != null )
      {
        ProgressChanged( this, new TransferProgressChangedArgs( e.BytesReceived, e.TotalBytesToReceive ) );
      }
    }

    protected override void OnStateChanged( TaskStateChangedArgs e )
    {
      base.OnStateChanged( e );
      // Cancelled requests are logged as a short message, other errors with the full exception.
      if( e.State == TransferTaskState.Error && Error != null )
      {
        if( Error is WebException && ( Error as WebException ).Status == WebExceptionStatus.RequestCanceled )
        {
          ApplicationLog.Log( string.Format( "Download of file {0} {1} {2}", fFileName, e.State.ToString(), Error.Message ) );
        }
        else
        {
          ApplicationLog.LogException( Error, string.Format( "Download of file {0}", fFileName ) );
        }
      }
      else
      {
        ApplicationLog.Log( string.Format( "Download of file {0} {1}", fFileName, e.State.ToString() ) );
      }
    }

    private bool fUseSyncDownload = false;
    /// <summary>
    /// Will start download of file in Job provider which is of Type WebDownloadJob
    /// In case job provider has none it will use standard context.
    /// </summary>
    public override void Start()
    {
      // Set before the download begins, so it stays true only if the completion callback never
      // runs.
      WatchDogNeeded = true;
      ChangeState( TransferTaskState.Running );

      ( Job as WebDownloadJob ).LastURL = Url;

      if( !fUseSyncDownload )
      {
        SynchronizationContext syncContext = ( Job as WebDownloadJob ).SyncContext;

        // The asynchronous call is made in the job's context, so the WebClient raises its progress
        // and completion events there.
        ThreadUtils.InvokeDelegateInSyncContext( syncContext,
          delegate( object state )
          {
            fWebClient.DownloadFileAsync( new Uri( Url ), fFileName );
            ApplicationLog.Log( string.Format( "Download of file {0} Started", fFileName ) );
          },
          null
        );
      }
      else
      {
        ApplicationLog.Log( string.Format( "Download of file {0} Starting", fFileName ) );
        // The blocking path runs the download on the caller's thread, then runs the completion
        // logic as a clean success; an exception from DownloadFile leaves Start without a final
        // state change.
        fWebClient.DownloadFile( new Uri( Url ), fFileName );
        WebClient_DownloadFileCompleted( this, new AsyncCompletedEventArgs( null, false, null ) );
      }
    }

    /// <summary>
    /// Always uses up a retry; a running download becomes Canceled and false is returned because
    /// the cancellation finishes later in the completion callback. The lock is reentrant, so
    /// ChangeState can take it again on the same thread.
    /// </summary>
    public override bool Stop()
    {
      lock( fStateLocker )
      {
        base.Stop();
        if( State == TransferTaskState.Running )
        {
          ChangeState( TransferTaskState.Canceled );
          fWebClient.CancelAsync();
          return ( false );
        }
        return ( true );
      }
    }


    #region IProgressTrackable Members

    public event EventHandler<TransferProgressChangedArgs> ProgressChanged;

    /// <summary>
    /// For example 250 of 1000 bytes gives 25; a zero total gives 0.
    /// </summary>
    public int Percentage
    {
      get
      {
        if( fBytesTotal != 0 )
        {
          return (int) ( (float)fBytesReceived / (float)fBytesTotal * 100.0f );
        }

        return ( 0 );
      }
    }

    public long Progress
    {
      get { return ( fBytesReceived ); }
    }

    public long Total
    {
      get { return ( fBytesTotal ); }
    }

    #endregion
  }
}
