using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Zendavio.Common.NetTransfer
{
  public class TaskFailedArgs : EventArgs
  {
    private Exception fError;

    public Exception Error
    {
      get { return ( fError ); }
    }

    public TaskFailedArgs( Exception aError )
    {
      fError = aError;
    }
  }

  public class TaskStateChangedArgs : EventArgs
  {
    private TransferTaskState fState;

    public TransferTaskState State
    {
      get { return ( fState ); }
    }

    public TaskStateChangedArgs( TransferTaskState aState )
    {
      fState = aState;
    }
  }

  /// <summary>
  /// Class encapsulates the handling of a transfer task in order to download data over a bad/unreliable network connection.
  /// </summary>
  /// <remarks>
  /// The cause of requesting the transfer may be some update of the ioBRICK, any new sequences or updates for sequences, dll´s reqired for script execution, etc.
  /// A NetTransferJob object is used to control a pool of required tasks.
  /// Transfered units and total units may be different units, for instance one might use kiloByte units and the other byte units, anything concrete is left for the implementers of the tasks to decide.
  /// The order of the units implies a method of calculating percentages of progress.
  /// </remarks>
  public abstract class NetTransferTask
  {
    /// <summary>
    /// Guards fState. ChangeState raises its events while holding this lock.
    /// </summary>
    protected object fStateLocker = new object();


    public NetTransferTask( int aRetryCount )
    {
      RetryCount = aRetryCount;
    }

    protected NetTransferTask()
    {
    }

    /// <summary>
    /// The TransferTaskPriority the task has been assigned to.
    /// </summary>
    private TransferTaskPriority fPriority = TransferTaskPriority.Normal;
    public TransferTaskPriority Priority
    {
      get { return ( fPriority ); }
      set { fPriority = value; }
    }

    private TransferTaskState fState;
    private int fRetryCount = 1;

    /// <summary>
    /// Executable task starting all the work transfering the required data.
    /// </summary>
    public abstract void Start();

    /// <summary>
    /// Signals to the task that a stop was requested.
    /// This method is to do all that is necessary to request the task to stop in a soft way.
    /// In case a user is pressing the stop button.
    /// </summary>
    /// <returns>true if the request has been processed successfully</returns>
    public virtual bool Stop()
    {
      // Every stop request uses up one retry, even when no transfer is running.
      RetryCount--;
      return ( true );
    }

    /// <summary>
    /// Resumes the transfer from where it ended last time.
    /// </summary>
    public virtual void Resume()
    {
      Start();
    }

    /// <summary>
    /// Fired when State is changed.
    /// </summary>
    public event EventHandler<TaskStateChangedArgs> StateChanged;



    /// <summary>
    /// This method is called when the fState value is to be changed.
    /// </summary>
    /// <param name="aNewState">the new state of the task</param>
    protected virtual void OnStateChanged( TaskStateChangedArgs aNewState )
    {
      if( StateChanged != null )
      {
        StateChanged( this, aNewState );
      }
    }

    /// <summary>
    /// Is called from internal code when the process of transfer needs to be changed. Fires events when the state changes.
    /// </summary>
    /// <param name="aNewState">the new state of the task</param>
    protected void ChangeState( TransferTaskState aNewState )
    {
      // State events and handlers run under the lock; a handler that waits on another thread which
      // needs State can deadlock.
      lock( fStateLocker )
      {
        if( aNewState != fState )
        {
          fState = aNewState;
        }
        else
        {
          return;                             // No Change in State return, so that events are fired only once 
        }

        this.OnStateChanged( new TaskStateChangedArgs( aNewState ) );

        switch( aNewState )
        {
          case TransferTaskState.Running:
            if( Started != null )
            {
              Started( this, EventArgs.Empty );
            }
            break;
          case TransferTaskState.Waiting:
            if( Stopped != null )
            {
              Stopped( this, EventArgs.Empty );
            }
            break;
          case TransferTaskState.Finished:
            if( Finished != null )
            {
              Finished( this, EventArgs.Empty );
            }
            break;
          case TransferTaskState.Error:
            if( Failed != null )
            {
              Failed( this, new TaskFailedArgs( Error ) );
            }
            break;
        }

        // These end states wake the job's wait; Canceled and Waiting do not.
        if( aNewState == TransferTaskState.Error || aNewState == TransferTaskState.Finished || aNewState == TransferTaskState.Suspended )
        {
          // Throws NullReferenceException if the task has no Job, because CompletedEvent is then
          // null.
          CompletedEvent.Set();
        }
      }
    }

    /// <summary>
    /// Current state of the task.
    /// This value is set to fState which is also then used internaly.
    /// </summary>
    public TransferTaskState State
    {
      get
      {
        lock( fStateLocker )
        {
          return ( fState );
        }
      }
    }

    /// <summary>
    /// Returns/sets the task's suspend state. Finished and Error are final, so suspending or
    /// resuming a task in those states does nothing; resuming only returns the task to Waiting.
    /// </summary>
    public bool Suspended
    {
      get { return ( State == TransferTaskState.Suspended ); }
      set
      {
        if( State == TransferTaskState.Finished || State == TransferTaskState.Error )
        {
          return;
        }
        if( value )
        {
          if( State == TransferTaskState.Suspended )
          {
            return;
          }
          if( State == TransferTaskState.Running )
          {
            Stop();
          }
          ChangeState( TransferTaskState.Suspended );
        }
        else if( State == TransferTaskState.Suspended )
        {
          ChangeState( TransferTaskState.Waiting );
        }
      }
    }

    public Exception Error
    {
      get;
      set;
    }

    private NetTransferJob fJob;

    public AutoResetEvent CompletedEvent;

    /// <summary>
    /// Keeps the link two-way: changing Job moves the task between the jobs' Tasks lists, and the
    /// Contains check prevents re-entry from ItemInserted from adding it twice.
    /// </summary>
    public NetTransferJob Job
    {
      get { return ( fJob ); }
      set
      {
        if( fJob == value )
        {
          return;
        }

        if( fJob != null )
        {
          fJob.Tasks.Remove( this );
        }

        fJob = value;

        if( fJob != null && !fJob.Tasks.Contains( this ) )
        {
          fJob.Tasks.Add( this );
        }

        // Taken once here, so a later CreateNewCompletedEvent on the job is not seen by this task.
        this.CompletedEvent = ( fJob != null ) ? fJob.TaskCompletedEvent : null;
      }
    }

    /// <summary>
    /// Number of retries left to execute the task.
    /// </summary>
    public int RetryCount
    {
      get { return ( fRetryCount ); }
      set { fRetryCount = value; }
    }

    public object Tag;

    /// <summary>
    /// Event will be fired if state tranisitions to Running
    /// </summary>
    public event EventHandler Started;

    /// <summary>
    /// Event will be fired if state tranisitions to Waiting
    /// </summary>
    public event EventHandler Stopped;

    public event EventHandler Finished;
    public event EventHandler<TaskFailedArgs> Failed;
  }
}
