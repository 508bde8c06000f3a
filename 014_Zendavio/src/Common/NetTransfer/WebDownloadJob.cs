/*
 * Runs a queue of web download tasks for a calling thread or background worker, keeping file and
 * per-task byte counters and reporting each phase through DownloadStatusChanged. AddDownloadTask
 * queues tasks and hooks their progress and finish events, which feed the counters. Download
 * starts tasks one at a time and waits on TaskCompletedEvent. When a wait times out,
 * CheckDownloadTimeout compares progress with the previous snapshot under fProgressLock. A task
 * that made no progress is stopped through Stop, which clears the job if the task outlives
 * StopTimeout.
 */
using System;
using Zendavio.PhoboSvc.NetTransfer;
using System.Threading;

namespace Zendavio.Common.NetTransfer
{
  public class WebDownloadJob : NetTransferJob
  {
    private object fProgressLock = new object();
    private TimeSpan fDownloadTimeout = TimeSpan.FromSeconds(60);
    private TimeSpan fStopTimeout = TimeSpan.FromSeconds(60);
    /// <summary>
    /// Progress seen at the previous watchdog check; CheckDownloadTimeout compares against and
    /// overwrites these, and Clear resets them so a new run is not judged against stale figures.
    /// </summary>
    private long fFilesLastProgress = 0;
    private long fTaskLastProgress = 0;
#region Public fields

    public int FilesCount { get; set; }
    public int FilesCompleted { get; set; }
    public long FilesTotalSize { get; set; }
    public long FilesProgress { get; set; }
    public long TaskTotal { get; set; }
    public long TaskProgress { get; set; }
    public TimeSpan DownloadTimeout
    {
      get { return fDownloadTimeout; }
      set { fDownloadTimeout = value; }
    }

    public TimeSpan StopTimeout
    {
      get { return fStopTimeout; }
      set { fStopTimeout = value; }
    }
    #region Background worker Syncronization
    public SynchronizationContext SyncContext { get; set; }
    public string LastURL { get; set; }
    #endregion
#endregion

#region Public events

    public EventHandler<DownloadStatusChangedArgs> DownloadStatusChanged;
    protected void OnDownloadStatusChanged(DownloadStatusChangedArgs aArgs)
    {
      if (DownloadStatusChanged != null)
        DownloadStatusChanged(this, aArgs);
    }
  
#endregion

  public override void Clear()
    {
      base.Clear();      
      FilesCount = 0;
      FilesCompleted = 0;
      FilesTotalSize = 0;
      FilesProgress = 0;
      fFilesLastProgress = 0;
      TaskTotal = 0;
      TaskProgress = 0;
      fTaskLastProgress = 0;
    }

  public bool Download(IRBackgroundWorker aCallingWorker, SynchronizationContext aSyncContext)
    {
      return Download(aCallingWorker, null, aSyncContext);
    }

    public bool Download(BaseThread aCallingThread, SynchronizationContext aSyncContext)
    {
      return Download(null, aCallingThread, aSyncContext);
    }

    /// <summary>
    /// Returns true only when TryStartNextTask finds no more tasks and IsSuccessfull holds. If
    /// neither caller is supplied, the loop never runs and the result is false.
    /// </summary>
    bool Download(IRBackgroundWorker aCallingWorker, BaseThread aCallingThread, SynchronizationContext aSyncContext)
    {
      SyncContext = aSyncContext;
      bool retVal = false;
      long lastReporterInvocation = DateTime.Now.Ticks;
      OnDownloadStatusChanged(new DownloadStatusChangedArgs(DownloadState.Downloading));
      while (((aCallingThread != null && !aCallingThread.Terminated) || (aCallingWorker != null && !aCallingWorker.CancellationPending)))       
      {
        if (!TryStartNextTask())
        {
          if (IsSuccessfull)
            retVal = true;                    
          Clear();
          break;
        }
        else
          if ((CurrentTask != null) && (CurrentTask as WebClientDownloadTask).WatchDogNeeded)
            OnDownloadStatusChanged(new DownloadStatusChangedArgs(DownloadState.Downloading));
        int eventIndex;       
        // A calling thread can wake this wait through its Event, after which the loop condition
        // rechecks Terminated. A worker has no handle, so its wait is cut into CancelCheckTimeout
        // slices to poll CancellationPending.
        if (aCallingThread != null)
         eventIndex =  WaitHandle.WaitAny(new WaitHandle[] {aCallingThread.Event, TaskCompletedEvent}, fDownloadTimeout);
        else
          eventIndex = WaitHandle.WaitAny(new WaitHandle[] { TaskCompletedEvent }, CancelCheckTimeout);
          if (eventIndex == WaitHandle.WaitTimeout)
          {
           //We are not interested in CancelCheckTimeout expired events from background worker. Lets start waiting again.
            if (aCallingWorker != null)
            {
              // Worker slices skip the stall check until DownloadTimeout has passed since the last
              // one, so with the default 60 seconds the watchdog runs about once a minute.
              if (TimeSpan.FromTicks((DateTime.Now.Ticks - lastReporterInvocation)) <= fDownloadTimeout)
                continue;
            }
            lastReporterInvocation = DateTime.Now.Ticks;
            if (CheckDownloadTimeout())
              continue;
            // False means the stop timed out and the job was cleared, so the loop ends; otherwise
            // the next pass calls TryStartNextTask again.
            if (!Stop(aCallingThread,DownloadState.StoppingStalledDownload))
              break;
            OnDownloadStatusChanged(new DownloadStatusChangedArgs(DownloadState.ResumingDownload));            
          }              
      }
      if (((aCallingThread != null) && aCallingThread.Terminated) || ((aCallingWorker != null) && aCallingWorker.CancellationPending))
        Stop(aCallingThread, DownloadState.StoppingDownload);       
      return retVal;
    }

    /// <summary>
    /// Returns true if there is no task, the task stops at once, or an event fires within
    /// StopTimeout; on timeout it clears the job and returns false.
    /// </summary>
    bool Stop(BaseThread aCallingThread, DownloadState aStopState)
    {
      if (CurrentTask == null)
        return true;
      OnDownloadStatusChanged(new DownloadStatusChangedArgs(aStopState));
      if (CurrentTask.Stop())
        return true;
      OnDownloadStatusChanged(new DownloadStatusChangedArgs(DownloadState.WaitingForStop));
      int eventIndex;
      if (aCallingThread != null)
        eventIndex = WaitHandle.WaitAny(new WaitHandle[] { aCallingThread.Event, TaskCompletedEvent }, fStopTimeout);
      else
        eventIndex = WaitHandle.WaitAny(new WaitHandle[] { TaskCompletedEvent }, fStopTimeout);
      if (eventIndex == WaitHandle.WaitTimeout)
      {
        OnDownloadStatusChanged(new DownloadStatusChangedArgs(DownloadState.AbortingDownload));
        Clear();
        CreateNewCompletedEvent();
        return false;
      }
      return true;
    }

    /// <summary>
    /// Returns false, meaning stalled, only for a watchdog task whose FilesProgress and
    /// TaskProgress both equal the last snapshot. For example, a snapshot of 1000/500 with current
    /// values of 1000/500 gives false, while 1000/700 gives true and stores 700.
    /// </summary>
    public bool CheckDownloadTimeout()
    {
      if ((CurrentTask == null) || !(CurrentTask as WebClientDownloadTask).WatchDogNeeded)
        return true;
      bool timedOut;
      bool locked = false;     
      try
      {
        Monitor.Enter(fProgressLock, ref locked);
        timedOut =(FilesProgress == fFilesLastProgress && TaskProgress == fTaskLastProgress);        
        fFilesLastProgress = FilesProgress;
        fTaskLastProgress = TaskProgress;
        return !timedOut; 
      }
      finally
      {
        if (locked)
          Monitor.Exit(fProgressLock);
      }
    }

    public void AddDownloadTask(string aUrl, string aFileName)
    {
      AddDownloadTask(aUrl, aFileName, null, 0);
    }

    /// <summary>
    /// aSize is added to FilesTotalSize as given, so tasks from the two-argument overload add 0.
    /// </summary>
    public void AddDownloadTask(string aUrl, string aFileName, string aHash, long aSize)
    {
      WebClientDownloadTask task = new WebClientDownloadTask(5, aUrl, aFileName, aHash, aSize);      
      task.ProgressChanged +=  DownloadTaskProgressChanged;
      task.Finished += DownloadTaskFinished;
      FilesTotalSize += aSize;
      FilesCount += 1;      
      Tasks.Add(task);
    }

    void DownloadTaskFinished(object sender, EventArgs e)
    {
     FilesCompleted += 1;
     // TaskTotal holds the finished task's last reported TotalUnits. For example, FilesProgress
     // 3000 plus TaskTotal 2048 becomes 5048, and the per-task counters restart at 0.
     FilesProgress += TaskTotal;
     TaskProgress = 0;
     TaskTotal = 0;
    }

    void DownloadTaskProgressChanged(object sender, TransferProgressChangedArgs e)
    {
      WebClientDownloadTask task = (WebClientDownloadTask)sender;
      bool locked = false;
      try
      {
        // This is the same lock CheckDownloadTimeout takes, so it reads TaskTotal and TaskProgress
        // as a matching pair.
        Monitor.Enter(fProgressLock, ref locked);
        TaskTotal = e.TotalUnits;
        TaskProgress = e.TransferedUnits;
      }
      finally
      {
        if (locked)
          Monitor.Exit(fProgressLock);
      }
    }
  }

  #region Public classes

  public enum DownloadState
  {
    Downloading,
    StoppingStalledDownload,
    ResumingDownload,
    StoppingDownload,
    WaitingForStop,
    AbortingDownload,
    /// <summary>
    /// These later names are aliases for the earlier values, so only six distinct states exist and
    /// Stalled equals StoppingStalledDownload.
    /// </summary>
    Stalled = StoppingStalledDownload,
    Resuming = ResumingDownload,
    Stopping = StoppingDownload,
    WaitingToStop = WaitingForStop,
    AbortCausedByDownloadError = AbortingDownload
  }

  public class DownloadStatusChangedArgs : EventArgs
  {
    private DownloadState fState;

    public DownloadState State
    {
      get { return fState; }
    }

    public DownloadStatusChangedArgs(DownloadState aState)
    {
      fState = aState;
    }
  }
  #endregion
}
