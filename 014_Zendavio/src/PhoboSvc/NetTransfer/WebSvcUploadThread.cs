/*
 * Uploads a local file to the web service in chunks on a background BaseThread. Run resumes from
 * the byte count the service reports, sends each chunk with its offset and hash, and retries a
 * chunk rejected with a SoapException. When every byte is sent, it finishes the upload with the
 * whole-file hash. The outcome is raised through ProgressChanged, UploadFinished or UploadFailed.
 */
using System;
using System.IO;
using System.Web.Services.Protocols;
using Zendavio.Common;
using Zendavio.Common.NetTransfer;
using Zendavio.LorsaVan;
using Zendavio.LorsaVan.PhoboWebService;

namespace Zendavio.PhoboSvc.NetTransfer
{
  public class WebSvcUploadThread :  BaseThread
  {
    /// <summary>
    /// Each thread copies this value in its constructor, so changing it affects only threads
    /// created afterwards.
    /// </summary>
    public static int UploadChunkSizeDefault = 49152;
    int fUploadChunkSize;
    #region WebService
    PhoboWebServiceSoapClient fWebService;
    #endregion
    string fFileName;
    string fTargetFileName;

    public event EventHandler UploadFinished;
    public event EventHandler<TransferProgressChangedArgs> ProgressChanged;
    public event EventHandler<UploadFailedArgs> UploadFailed;

    public WebSvcUploadThread(string aAddress, string aFileName, string aTargetFileName)
    {
      // A background thread does not keep the process alive.
      InternalThread.IsBackground = true;
      fWebService = WebSvcInterface.CreateWebService();
      fFileName = aFileName;
      fTargetFileName = aTargetFileName;
      fUploadChunkSize = UploadChunkSizeDefault;
    }
    
    protected override void Run()
    {
      try
      {
        string fileHash = FileUtils.CalculateFileHash(fFileName);
        FileInfo uploadFile = new FileInfo(fFileName);
        long fSize = uploadFile.Length;
        string fName = System.IO.Path.GetFileName(fTargetFileName);
        long bytesUploaded = fWebService.CheckFileResume(fName);
        // A server count larger than the local file is ignored, and the upload restarts from 0.
        if (fSize < bytesUploaded )
        {
          bytesUploaded = 0;
        }                 
        bool uploadComplete = false;
        using (FileStream fileStream = new System.IO.FileStream(fFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
        {
          fileStream.Seek(bytesUploaded, System.IO.SeekOrigin.Begin);
          while ((!uploadComplete) && (!Terminated))
          {   
            // Chunks are capped at fUploadChunkSize. For example, 100000 bytes go as 49152, 49152
            // and 1696.
            byte[] chunk = new byte[(fSize - bytesUploaded) > fUploadChunkSize ? fUploadChunkSize : (fSize - bytesUploaded)];
            if (chunk.Length > 0)
            {
              fileStream.Read(chunk, 0, chunk.Length);
              try
              {
                fWebService.StoreFileChunk(fName, chunk, (int)bytesUploaded, ByteUtils.CalculateHash(chunk)); 
                bytesUploaded += chunk.Length;
                if (ProgressChanged != null)
                  ProgressChanged(this, new TransferProgressChangedArgs(bytesUploaded, fSize));
              }
              catch  (SoapException)
              {
                // Rewinding the stream while leaving bytesUploaded unchanged makes the next pass
                // resend the same chunk.
                fileStream.Seek(-chunk.Length, System.IO.SeekOrigin.Current);
              }

            }
            // An empty file skips chunking and goes straight to the finish call.
            if (bytesUploaded == fSize)
            {
              try
              {
                fWebService.FinishFileUpload(fName, fileHash);
                uploadComplete = true;
              }
              catch  (SoapException)
              {
                // The listener sees progress drop to 0 before the rethrow reaches the outer catch
                // and raises UploadFailed.
                TransferProgressChangedArgs args = new TransferProgressChangedArgs(0,fSize);
                if (ProgressChanged != null)
                  ProgressChanged(this, args);                
                throw;
              }
            }
          }
        }
        // When the loop ends through Terminated, no completion or failure event is raised.
        if (uploadComplete)
          UploadFinished(this, EventArgs.Empty);         
      }
      catch (Exception e)
      {
        if (UploadFailed != null)
          UploadFailed(this, new UploadFailedArgs(e));        
      }
    }
  }

  public class UploadFailedArgs : EventArgs
  {
    private Exception fError;


    public Exception Error
    {
      get { return fError; }
    }

    public UploadFailedArgs(Exception aError)
    {
      fError = aError;
    }
  }
}
