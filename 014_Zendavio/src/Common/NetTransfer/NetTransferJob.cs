/*
 * Runs a set of transfer tasks one at a time and combines their progress and results. Adding a
 * task to Tasks hooks its state and progress events and binds the task to this job, so each state
 * change recalculates progress and may raise Error or Finished. ProcessTasks drives a loop from a
 * background worker or thread: it starts a task, waits on the completed event that tasks signal
 * when they finish, fail or suspend, then starts the next. The loop ends when no task can start,
 * the caller cancels, or the processing timeout runs out; the task list is then cleared.
 */
using System.ServiceModel;

using System;
using System.Linq;
using System.Threading;

namespace Zendavio.Common.NetTransfer
{
  public class NetTransferJob : IProgressTrackable
  {
    /// <summary>
    /// Whole-number percentage last computed by CalculateProgress, clamped to 0 when out of range.
    /// </summary>
    private int fPercentage;
    /// <summary>
    /// Sum of task progress units from the last recalculation, compared against new sums to decide
    /// whether to raise ProgressChanged.
    /// </summary>
    private long fProgress;
    private long fTotal;
    private InteractiveCollection<NetTransferTask> fTasks;
    private NetTransferTask fCurrentTask;
    /// <summary>
    /// Shared with every task through its Job setter; tasks set it on Error, Finished or Suspended
    /// and ProcessTasks waits on it, and as an AutoResetEvent each wait consumes one signal.
    /// </summary>
    private AutoResetEvent fTaskCompletedEvent;
    /// <summary>
    /// Error of the previous current task, captured by TryStartNextTask before it picks another
    /// task.
    /// </summary>
    private Exception fLastError;

    // Used to determine the maximal time span till the background process wakes up and checks if there is a new task
    private TimeSpan fCancelCheckTimeout = TimeSpan.FromMilliseconds(100);
    /// <summary>
    /// Milliseconds, with -1 meaning no limit; used as the WaitAny timeout in the thread path and
    /// as the elapsed limit in the worker path.
    /// </summary>
    private int fProcessingTimeout = -1;

    public NetTransferJob()
    {
      this.CreateNewCompletedEvent();
      fTasks = new InteractiveCollection<NetTransferTask>();
      fTasks.ItemInserted += new EventHandler<ItemInsertedArgs<NetTransferTask>>( Tasks_ItemInserted );
      fTasks.ItemRemoved += new EventHandler<ItemRemovedArgs<NetTransferTask>>( Tasks_ItemRemoved );
    }

    public InteractiveCollection<NetTransferTask> Tasks
    {
      get { return ( fTasks ); }
    }

    public AutoResetEvent TaskCompletedEvent
    {
      get { return ( fTaskCompletedEvent ); }
    }

    public NetTransferTask CurrentTask
    {
      get { return ( fCurrentTask ); }
    }

    public Exception LastError
    {
      get { return ( fLastError ); }
    }

    private TransferJobPriority fPriority = TransferJobPriority.Normal;

    public TransferJobPriority Priority
    {
      get { return ( fPriority ); }
      set { fPriority = value; }
    }

    public object Tag;

    public event EventHandler Finished;
    public event EventHandler<JobErrorArgs> Error;

    /// <summary>
    /// True only when every task is Finished, so an empty task list also counts as successful.
    /// </summary>
    public bool IsSuccessfull
    {
      get
      {
        foreach( NetTransferTask task in Tasks )
        {
          if( task.State != TransferTaskState.Finished )
          {
            return ( false );
          }
        }

        return ( true );
      }
    }

    /// <summary>
    /// Time in Milliseconds, after that the transfer job is cancelled
    /// if no cancel request was sent within the time span.
    /// Default value is -1 (infinite).
    /// </summary>
    public int ProcessingTimeout
    {
      get { return fProcessingTimeout; }
      set { fProcessingTimeout = value; }
    }

    /// <summary>
    /// Timespan how often to check for cancellation.
    /// Default value is 100 milliseconds.
    /// </summary>
    public TimeSpan CancelCheckTimeout
    {
      get { return fCancelCheckTimeout; }
      set { fCancelCheckTimeout = value; }
    }

    /// <summary>
    /// Subscribes the job to the new task's events before setting task.Job; the Job setter finds
    /// the task already in Tasks and does not add it again, but takes the job's completed event.
    /// </summary>
    protected virtual void Tasks_ItemInserted( object sender, ItemInsertedArgs<NetTransferTask> e )
    {
      NetTransferTask task = e.Item;

      task.StateChanged += new EventHandler<TaskStateChangedArgs>( Task_StateChanged );

      if( task is IProgressTrackable )
      {
        (task as IProgressTrackable).ProgressChanged += new EventHandler<TransferProgressChangedArgs>( Task_ProgressChanged );
      }

      task.Job = this;
      CalculateProgress( true );
    }

    /// <summary>
    /// Removing handlers with new delegate instances works because delegates compare equal by
    /// target and method.
    /// </summary>
    protected virtual void Tasks_ItemRemoved( object sender, ItemRemovedArgs<NetTransferTask> e )
    {
      NetTransferTask task = e.Item;

      if( task is IProgressTrackable )
      {
        (task as IProgressTrackable).ProgressChanged -= new EventHandler<TransferProgressChangedArgs>( Task_ProgressChanged );
      }

      task.StateChanged -= new EventHandler<TaskStateChangedArgs>( Task_StateChanged );

      task.Job = null;

      CalculateProgress( true );
    }

    void Task_ProgressChanged( object sender, TransferProgressChangedArgs e )
    {
      CalculateProgress( false );
    }

    /// <summary>
    /// Progress is forced first so listeners see the updated state before Finished or Error is
    /// raised.
    /// </summary>
    protected void Task_StateChanged( object sender, TaskStateChangedArgs e )
    {
      CalculateProgress( true );
      if( e.State == TransferTaskState.Finished )
      {
        OnTaskFinished( (NetTransferTask) sender );
      }
      else if( e.State == TransferTaskState.Error )
      {
        OnError( new JobErrorArgs( (NetTransferTask) sender ) );
      }
    }

    /// <summary>
    /// Called when a task has finished; once every task has finished, the job finishes.
    /// </summary>
    protected virtual void OnTaskFinished( NetTransferTask aTask )
    {
      if( IsSuccessfull )
      {
        OnFinished();
      }
    }

    protected virtual void OnError( JobErrorArgs aArgs )
    {
      if( Error != null )
      {
        Error( this, aArgs );
      }
    }

    protected virtual void OnFinished()
    {
      if( Finished != null )
      {
        Finished( this, EventArgs.Empty );
      }
    }

    public virtual void Clear()
    {
      fCurrentTask = null;
      Tasks.Clear();
      fLastError = null;
    }

    public void CreateNewCompletedEvent()
    {
      fTaskCompletedEvent = new AutoResetEvent( false );
    }

    #region IProgressTrackable Members

    /// <summary>
    /// Sums progress and total over all tasks; a task that cannot report progress counts as 100
    /// units, all done once Finished. Example: one download at 500 of 1000 bytes plus one
    /// unfinished plain task gives 500 of 1100, so 45 percent. Units of different tasks are simply
    /// added, so the percentage is only meaningful when they are comparable.
    /// </summary>
    protected virtual void CalculateProgress( bool aForceChange )
    {
      long progress = 0;
      long total = 0;

      foreach( NetTransferTask task in fTasks )
      {
        if( task is IProgressTrackable )
        {
          progress += ( task as IProgressTrackable ).Progress;
          total += ( task as IProgressTrackable ).Total;
        }
        else                                       // if task does NOT support progress we assume it as finished after completdion => 100%
        {
          progress += ( task.State == TransferTaskState.Finished ) ? 100 : 0;
          total += 100;
        }
      }

      // With aForceChange the event fires even when the sums are unchanged, as on inserts,
      // removals and state changes.
      if( progress != fProgress || total != fTotal || aForceChange )
      {
        fTotal = total;
        fProgress = progress;

        // A zero total gives 0 instead of dividing by zero; float division then truncation to int,
        // so 999 of 1000 yields 99.
        fPercentage = ( fTotal != 0 ) ? (int) ( (float) fProgress / (float) fTotal * 100.0f ) : 0;

        // A negative task total, or progress above total, lands here; the value is logged and
        // reset to 0 rather than passed on.
        if( fPercentage < 0 || fPercentage > 100 )
        {
          ApplicationLog.Log( "Percentage {0} is out of range 0..100. Calculated from Progress={1}, Total={2}", fPercentage, fProgress, fTotal );
          fPercentage = 0;
        }
        fProgress = progress;

        if( ProgressChanged != null )
        {
          ProgressChanged( this, new TransferProgressChangedArgs( fProgress, fTotal ) );
        }
      }
    }

    #endregion

    /// <summary>
    /// Returns null as soon as any task in the list, finished or not, has no retries left, which
    /// stops the whole job. Otherwise every task that is not Finished is a candidate, including
    /// Error, Suspended and Canceled ones, scored by its priority value plus retries left: priority
    /// value 1 with 3 retries scores 4 and beats value 2 with 1 retry at 3. Ties go to the earlier
    /// task because the comparison is strict.
    /// </summary>
    private NetTransferTask GetHighestPriorityWaitingTask()
    {
      NetTransferTask topTask = null;
      int topPriority = int.MinValue;

      foreach( NetTransferTask checkTask in fTasks )
      {
        if( checkTask.RetryCount <= 0 )
        {
          return ( null );
        }

        if( checkTask.State != TransferTaskState.Finished )
        {
          int priorityAndRetry = (int) checkTask.Priority + checkTask.RetryCount;

          if( topTask == null || priorityAndRetry > topPriority )
          {
            topPriority = priorityAndRetry;
            topTask = checkTask;
          }
        }
      }

      return ( topTask );
    }

    /// <summary>
    /// Returns true while a task is running or after starting one, false when the list is empty or
    /// no task qualifies; a still running current task is left alone, so spurious wakeups in
    /// ProcessTasks just loop again.
    /// </summary>
    public bool TryStartNextTask()
    {
      if( Tasks.Count == 0 )
      {
        return ( false );
      }

      if( fCurrentTask != null && CurrentTask.State == TransferTaskState.Running )
      {
        return ( true );
      }

      // The previous task has stopped, so its error is kept and progress refreshed before it is
      // replaced.
      if( fCurrentTask != null )
      {
        fLastError = fCurrentTask.Error;
        CalculateProgress( true );
      }

      NetTransferTask nextTask = GetHighestPriorityWaitingTask();

      if( nextTask == null )
      {
        fCurrentTask = null;
        return ( false );
      }

      fCurrentTask = nextTask;

      nextTask.Start();
      return ( true );
    }

    public bool ProcessTasks( IRBackgroundWorker aCallingWorker )
    {
      return ( ProcessTasks( aCallingWorker, null ) );
    }

    public bool ProcessTasks( BaseThread aCallingThread )
    {
      return ( ProcessTasks( null, aCallingThread ) );
    }

    protected virtual bool CancelProcessing()
    {
      return ( false );
    }

    /// <summary>
    /// Exactly one of the two callers is expected to be non-null; with both null the loop condition
    /// is false at once and the method returns false without doing anything.
    /// </summary>
    private bool ProcessTasks( IRBackgroundWorker aCallingWorker, BaseThread aCallingThread )
    {
      bool result = false;
      long start = DateTime.Now.Ticks;

      // Checked once per wakeup, so cancellation is noticed within CancelCheckTimeout on the
      // worker path, or when the thread's own event is signalled on the thread path.
      while( !CancelProcessing() && ( aCallingThread != null && !aCallingThread.Terminated || aCallingWorker != null && !aCallingWorker.CancellationPending ) )
      {
        if( !TryStartNextTask() )
        {
          // Only an all-Finished list counts as success; the list is cleared in either case.
          if( IsSuccessfull )
          {
            result = true;
          }
          Clear();
          break;
        }

        int taskDoneEvent = -1;

        if( aCallingThread != null )
        {
          // The thread path also wakes on the thread's own event, so termination requests
          // interrupt the wait; here ProcessingTimeout is the whole wait limit.
          taskDoneEvent = WaitHandle.WaitAny( new WaitHandle[] { aCallingThread.Event, this.TaskCompletedEvent }, this.ProcessingTimeout );
        }
        else
        {
          // The worker path waits in short slices so CancellationPending is rechecked, and the
          // overall timeout is measured separately from start.
          taskDoneEvent = WaitHandle.WaitAny( new WaitHandle[] { this.TaskCompletedEvent }, fCancelCheckTimeout );
        }

        // 258 is the value of WaitHandle.WaitTimeout, meaning no handle was signalled within the
        // timeout.
        if( taskDoneEvent == 258 )
        {
          if( aCallingWorker != null && !aCallingWorker.CancellationPending )
          {
            if( this.ProcessingTimeout == -1 )
            {
              continue;
            }

            // Elapsed time counts from the start of ProcessTasks, not of the current task; with a
            // 5000 ms limit and 100 ms slices, about 50 empty wakeups pass before the task is
            // stopped.
            if( TimeSpan.FromTicks( DateTime.Now.Ticks - start ) <= TimeSpan.FromMilliseconds( this.ProcessingTimeout ) )
            {
              continue;
            }
          }

          // Reached on the thread path after any timeout, or on the worker path once cancellation
          // is pending or the limit is exceeded; a fresh completed event replaces the old one so a
          // late signal from the stopped task cannot wake a later run.
          this.CurrentTask.Stop();
          this.Clear();
          this.CreateNewCompletedEvent();

          break;
        }
      }

      return ( result );
    }

    #region IProgressTrackable Members

    public event EventHandler<TransferProgressChangedArgs> ProgressChanged;

    public int Percentage
    {
      get { return ( fPercentage ); }
    }

    public long Progress
    {
      get { return ( fProgress ); }
    }

    public long Total
    {
      get { return ( fTotal ); }
    }

    #endregion
  }

  public class JobErrorArgs : EventArgs
  {
    NetTransferTask task;
    Exception error;

    public NetTransferTask Task
    {
      get { return ( task ); }
    }

    public Exception Error
    {
      get { return ( error ); }
    }

    /// <summary>
    /// Copies the task's Error at construction, so later changes to the task's Error are not
    /// reflected.
    /// </summary>
    public JobErrorArgs( NetTransferTask aTask )
    {
      task = aTask;
      error = aTask.Error;
    }

    public JobErrorArgs( Exception aError )
    {
      task = null;
      error = aError;
    }
  }

  public class JobFinishedArgs : EventArgs
  {
    public NetTransferTask Task;

    public JobFinishedArgs( NetTransferTask aTask )
    {
      Task = aTask;
    }
  }
}
