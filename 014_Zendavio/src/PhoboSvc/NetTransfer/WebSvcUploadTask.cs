/*
 * Wraps one file upload as a NetTransferTask by running a WebSvcUploadThread and turning its
 * events into task states. Start wires the thread's progress, finish and failure events. The
 * progress handler keeps fUploadedSize current for Percentage and Progress, and the finish and
 * failure handlers drop the thread reference and set the final state. Every state change is
 * written to ApplicationLog.
 */
using System;
using Zendavio.Common;
using Zendavio.Common.NetTransfer;
using Zendavio.LorsaVan;
using Zendavio.LorsaVan.PhoboWebService;
using System.IO;
using System.Web.Services;

namespace Zendavio.PhoboSvc.NetTransfer
{
  public class WebSvcUploadTask : NetTransferTask, IProgressTrackable
  {
    string  fAddress;
    string fFileName;
    string fTargetFileName;
    private long fUploadedSize;
    private long fFileSize;
    private WebSvcUploadThread fUploadThread;
#region Public properties
		public string FileName
		{
      get{return fFileName;} 			
		}
    public long FileSize
    {
      get { return fFileSize; }
    }
    public string TargetFileName
    {
      get { return fTargetFileName; }
    }
#endregion

public WebSvcUploadTask(int aRetryCount, string aAddress, string aFileName) : base(aRetryCount)
{
  // The target name is the same as the local file name.
  Create(aAddress,aFileName,aFileName);
}

public WebSvcUploadTask(int aRetryCount, string aAddress, string aFileName, string aTargetFileName)
  : base(aRetryCount)
  {
    Create(aAddress, aFileName, aTargetFileName);
  }

  protected void Create(string aAddress, string aFileName, string aTargetFileName)
  {
    fAddress = aAddress;
    fFileName = aFileName;
    fTargetFileName = aTargetFileName;
    // A missing file leaves fFileSize at 0, so Percentage reports 0.
    if (File.Exists(fFileName))
    {
      FileInfo fileInfo = new FileInfo(fFileName);
      fFileSize = fileInfo.Length;
    } 
  }

private void uploadThread_ProgressChanged(object aSender, TransferProgressChangedArgs e)
{
  fUploadedSize = e.TransferedUnits;
  if (ProgressChanged!= null)
    ProgressChanged(this, e);
}

private void uploadThread_UploadFinished(object aSender, EventArgs e)
{
  fUploadThread = null;
  ChangeState(TransferTaskState.Finished);    
}

private void uploadThread_UploadFailed(object aSender, UploadFailedArgs aArgs)
{  
  // Each failure uses up one retry and keeps the exception in Error for logging.
  RetryCount = RetryCount - 1;
  fUploadThread = null; 
  Error = aArgs.Error;
  ChangeState(TransferTaskState.Error);
}


protected override void OnStateChanged(TaskStateChangedArgs e)
{
  // WebException failures log only their message; other errors log the full exception.
  if ((e.State == TransferTaskState.Error) && Error != null)
    if (Error is System.Net.WebException)
      ApplicationLog.Log(string.Format("Upload of file {0} {1} {2}", fFileName, e.State.ToString(), Error.Message));
    else
      ApplicationLog.LogException(Error, string.Format("Upload of file {0}", fFileName));
  else
    ApplicationLog.Log(string.Format("Upload of file {0} {1}", fFileName, e.State.ToString())); 
}

#region Overriden members
public override void Start()
{
  ChangeState(TransferTaskState.Running);  
  
  fUploadThread = new WebSvcUploadThread(fAddress,fFileName, fTargetFileName);
  fUploadThread.UploadFinished += uploadThread_UploadFinished;
  fUploadThread.ProgressChanged  += uploadThread_ProgressChanged;
  fUploadThread.UploadFailed += uploadThread_UploadFailed;
  fUploadThread.Start();
  ApplicationLog.Log(string.Format("Upload of file {0} Started", fFileName)); 
}
   
/// <summary>
/// The lock serialises concurrent Stop calls. WaitFor blocks until the upload thread exits, and the
/// method returns false in every case.
/// </summary>
public override bool Stop()
{
  base.Stop();
  lock(this)
  {
   if (fUploadThread != null)
  {
    ChangeState(TransferTaskState.Canceled);
    fUploadThread.Terminate();
    fUploadThread.WaitFor();
    fUploadThread = null;
  }
  }
  return false;
}

#endregion
#region IProgressTrackable Members
public event EventHandler<TransferProgressChangedArgs> ProgressChanged;

public int Percentage
{
  get
  {
    // The float division is truncated by the cast, so 1 byte of 3 gives 33 and 24576 of 49152
    // gives 50.
    if (fFileSize != 0)
      return (int)(((float)fUploadedSize / (float)fFileSize) * 100);
    else
      return 0;
  }
}

public  long Progress
{
  get { return fUploadedSize; }
}

public  long Total
{
  get { return fFileSize; }
}
#endregion
}
}
