using System;
using System.IO;
using System.Security.Cryptography;
using System.Web.Services.Protocols;
using Zendavio.Common;
using Zendavio.Common.NetTransfer;
using Zendavio.Phobo.PhoboWebService;

namespace Zendavio.Phobo.NetTransfer
{
	/// <summary>
	/// Represents a file upload using a Web Service.
	/// </summary>
	public class WebSvcUploadTask : UploadTask, IProgressTrackable
	{
		private string address;

		private string fileName;

		private string targetFileName;

		private long offset;

		private int progress;

		private long fileSize;

		private WebSvcFileUploadThread uploadThread;

		/// <summary>
		/// Creates a file upload task. The file located at <paramref name="aFileName"/> of the client will be
		/// uploaded as the file with the same name in the configured upload directory of the server.
		/// </summary>
		/// <param name="aAddress">The address of the Web Service to be used for uploading.</param>
		/// <param name="aFileName">The file name of the file to be uploaded.</param>
		public WebSvcUploadTask(string aAddress, string aFileName)
		{
			// Only the file name part of the target is used on the server, because the thread
			// strips the path.
			targetFileName = aFileName;
			Create(aAddress, aFileName);
		}

		/// <summary>
		/// Creates a file upload task where a part of the file located at <paramref name="aFileName"/> (controlled
		/// by <paramref name="aOffset"/>) will be uploaded and appended to the already uploaded file with the same
		/// name in the configured upload directory of the server.
		/// </summary>
		/// <param name="aAddress">The address of the Web Service to be used for uploading.</param>
		/// <param name="aFileName">The file name of the file to be uploaded.</param>
		/// <param name="aOffset">The offset where the upload will start.</param>
		public WebSvcUploadTask(string aAddress, string aFileName, long aOffset)
		{
			targetFileName = aFileName;
			offset = aOffset;
			Create(aAddress, aFileName);
		}

		/// <summary>
		/// Creates a file upload task. The file located at <paramref name="aFileName"/> of the client will be
		/// uploaded as the file with the name of <paramref name="aTargetFileName"/> in the configured upload
		/// directory of the server.
		/// </summary>
		/// <param name="aAddress">The address of the Web Service to be used for uploading.</param>
		/// <param name="aFileName">The file name of the file to be uploaded.</param>
		/// <param name="aTargetFileName">The target file name that will be used for storing the file.</param>
		public WebSvcUploadTask(string aAddress, string aFileName, string aTargetFileName)
		{
			targetFileName = aTargetFileName;
			Create(aAddress, aFileName);
		}

		/// <summary>
		/// Creates a file upload task where a part of the file located at <paramref name="aFileName"/> (controlled
		/// by <paramref name="aOffset"/>) will be uploaded and appended as the file with the name of
		/// <paramref name="aTargetFileName"/> in the configured upload directory of the server.
		/// </summary>
		/// <param name="aAddress">The address of the Web Service to be used for uploading.</param>
		/// <param name="aFileName">The file name of the file to be uploaded.</param>
		/// <param name="aTargetFileName">The target file name that will be used for storing the file.</param>
		/// <param name="aOffset">The offset where the upload will start.</param>
		public WebSvcUploadTask(string aAddress, string aFileName, string aTargetFileName, long aOffset)
		{
			targetFileName = aTargetFileName;
			offset = aOffset;
			Create(aAddress, aFileName);
		}

		protected void Create(string aAddress, string aFileName)
		{
			address = aAddress;
			fileName = aFileName;

			// A missing file leaves FileSize at 0. The failure appears only when the thread opens
			// the file.
			if (File.Exists(fileName))
			{
				// Save the size of the file in case we want to access this information later on.
				FileInfo fileInfo = new FileInfo(fileName);
				fileSize = fileInfo.Length;
			}
		}

		public override void Start()
		{
			try
			{
				// Create the upload thread.
				uploadThread = new WebSvcFileUploadThread(address, fileName, targetFileName, offset);

				// Attach event handlers.
				uploadThread.UploadFinished += new WebSvcFileUploadThreadFinishedEventHandler(uploadThread_UploadFinished);
				uploadThread.ProgressChanged += new EventHandler<TransferProgressChangedArgs>(uploadThread_ProgressChanged);
				uploadThread.Error += new WebSvcFileUploadThreadErrorEventHandler(uploadThread_Error);

				// Start the thread.
				uploadThread.Start();

				// Update state.
				ChangeState(TransferTaskState.Running);
			}
			catch (Exception e)
			{
				Error = e;
				ChangeState(TransferTaskState.Error);
			}
		}

		/// <summary>
		/// Gets the file name of the local file.
		/// </summary>
		public string FileName
		{
			get { return fileName; }
		}

		/// <summary>
		/// Gets the file size of the local file.
		/// </summary>
		public long FileSize
		{
			get { return fileSize; }
		}

		#region Event Handlers

		private void uploadThread_ProgressChanged(object sender, TransferProgressChangedArgs e)
		{
			// Recording the confirmed byte count in offset lets a Resume after Stop start the new
			// thread at the last stored chunk.
			offset = e.TransferedUnits;
			progress = e.Percentage;
			if (ProgressChanged != null)
				ProgressChanged(this, e);
		}

		private void uploadThread_UploadFinished()
		{
			uploadThread = null;
			ChangeState(TransferTaskState.Completed);
		}

		private void uploadThread_Error(Exception e)
		{
			uploadThread = null;
			// The decrement happens after the test, so retryCount 2 gives two Pending retries
			// before the task ends in Error.
			if (RetryCount-- > 0)
				ChangeState(TransferTaskState.Pending);
			else
			{
				Error = e;
				ChangeState(TransferTaskState.Error);
			}
		}

		#endregion
		#region IUploadTask interface

		public override bool Stop()
		{
			if (uploadThread != null)
			{
				uploadThread.Terminate();
				// Waiting for the thread means no chunk is still in flight when the state goes
				// back to Pending.
				uploadThread.WaitFor();
				uploadThread = null;
			}
			ChangeState(TransferTaskState.Pending);
			return true;
		}

		public override void Resume()
		{
			Start();
		}

		public event EventHandler<TransferProgressChangedArgs> ProgressChanged;

		public int Percentage
		{
			get { return progress; }
		}

		public long Progress
		{
			get { return offset; }
		}

		public long Total
		{
			get { return fileSize; }
		}

		#endregion
	}

	public delegate void WebSvcFileUploadThreadFinishedEventHandler();

	public delegate void WebSvcFileUploadThreadErrorEventHandler(Exception e);

	/// <summary>
	/// The <see cref="WebSvcFileUploadThread"/> class uploads a file to the server Web Service
	/// </summary>
	internal class WebSvcFileUploadThread : BaseThread
	{
		private int fUploadChunkSize;

		private PhoboWebServiceWse webSvc;
		private string fileName;
		private string targetFileName;
		private long offset;

		/// <summary>
		/// Represents the buffer size (in bytes) when uploading a file using this thread.
		/// </summary>
		public static int UploadChunkSize = 48 * 1024;

		public WebSvcFileUploadThread(string aAddress, string aFileName, string aTargetFileName, long aOffset)
		{
			// A background thread does not keep the process alive on exit.
			InternalThread.IsBackground = true;

			webSvc = new PhoboWebServiceWse();
			webSvc.RequireMtom = true;
			webSvc.Url = aAddress;
			fileName = aFileName;
			targetFileName = aTargetFileName;
			offset = aOffset;

			// The static size is copied here, so a later change to UploadChunkSize affects only
			// threads created afterwards.
			fUploadChunkSize = UploadChunkSize;
		}

		#region Events

		public event WebSvcFileUploadThreadFinishedEventHandler UploadFinished;

		public event EventHandler<TransferProgressChangedArgs> ProgressChanged;

		public event WebSvcFileUploadThreadErrorEventHandler Error;
		#endregion

		protected override void Run()
		{
			try
			{
				// The whole-file hash reads the entire file even when resuming from an offset. It
				// is sent to the server only with FinishFileUpload.
				var hash = CalculateFileHash(fileName);

				// Determine some preliminary values.
				FileInfo FileInfo = new FileInfo(fileName);
				long fileLength = FileInfo.Length;
				string fileNameStripped = Path.GetFileName(targetFileName);

				// index is the offset reported to the server for each chunk, so it must stay equal
				// to the stream position.
				int index = (int)offset;
				bool finished = false;

				FileStream FileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				try
				{
					FileStream.Seek(offset, SeekOrigin.Begin);

					// We upload the file chunk by chunk.
					while (!finished && !Terminated)
					{
						// Create a buffer. Make it smaller if we are about to reach the end of the file.
						byte[] chunk = new byte[fileLength - index > fUploadChunkSize ? fUploadChunkSize : fileLength - index];

						// Fill the buffer.
						if (chunk.Length > 0)
						{
							// The chunk length is the smaller of the remaining bytes and the chunk
							// size. A 100 000-byte file with 49 152-byte chunks sends 49 152, 49
							// 152, then 1 696 bytes.
							FileStream.Read(chunk, 0, chunk.Length);

							// Transfer the buffer.
							try
							{
								// Each chunk carries its byte offset and its own MD5 hex. On a
								// SoapException, index stays the same, the stream is moved back,
								// and the exception is passed on so that Error is raised.
								webSvc.StoreFileChunk(fileNameStripped, chunk, index, CalculateChunkHash(chunk));

								// Update the index.
								index += chunk.Length;

								// Raise the thread safe progress event.
								if (ProgressChanged != null)
									ProgressChanged(this, new TransferProgressChangedArgs(index, fileLength));
							}
							catch (SoapException)
							{
								// Back to where we started since the chunk was not transfered.
								FileStream.Seek(-chunk.Length, SeekOrigin.Current);
								throw;
							}
						}

						// For an empty file with offset 0, no chunk is sent and only
						// FinishFileUpload is called.
						if (index == fileLength)
						{
							try
							{
								webSvc.FinishFileUpload(fileNameStripped, hash);
								finished = true;
							}
							catch (SoapException)
							{
								// Progress is reset to 0 before the exception is rethrown into the
								// outer catch, which raises Error.
								if (ProgressChanged != null)
									ProgressChanged(this, new TransferProgressChangedArgs(0, fileLength));

								throw;
							}
						}
					}
				}
				finally
				{
					FileStream.Close();

				}

				// UploadFinished is raised only after the stream is closed, and never when the
				// loop ended through Terminated.
				if (finished)
					UploadFinished();
			}
			catch (Exception e)
			{
				if (Error != null)
					Error(e);
			}
		}

		private int GetNextChunk(FileStream aFileStream, int aOffset, byte[] aChunkData)
		{
			// Read the next chunk.
			aFileStream.Seek(aOffset, SeekOrigin.Begin);
			return aFileStream.Read(aChunkData, 0, aChunkData.Length);
		}

		#region Hash Functions

		private string ConvertToHexString(byte[] aBytes)
		{
			if (aBytes == null)
				return null;

			// BitConverter yields dash-separated pairs. Removing the dashes leaves 32 uppercase
			// hex characters for an MD5.
			return BitConverter.ToString(aBytes).Replace("-", String.Empty);
		}

		private string CalculateFileHash(string aFileName)
		{
			using (var md5 = MD5.Create())
			{
				using (var stream = new FileStream(aFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					return ConvertToHexString(md5.ComputeHash(stream));
				}
			}
		}

		private string CalculateChunkHash(byte[] aChunkData)
		{
			using (var md5 = MD5.Create())
			{
				return ConvertToHexString(md5.ComputeHash(aChunkData));
			}
		}
		#endregion
	}
}
