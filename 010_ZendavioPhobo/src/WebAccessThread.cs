/*
 * Runs one background worker that keeps the client in touch with the Phobo web service through a
 * state loop: it pings until the service is reachable, checks once for package updates, downloads
 * product prices, and then keeps looking for ordered publications to validate and upload. Static
 * fields hold the single instance, the current state, the prices, the update documents and a
 * lazily built transfer manager that queues the upload jobs. Callers start it with StartInstance,
 * end it with Stop, and follow it through static events raised on the worker thread.
 * StartPublicationUploads, StopPublicationUploads and IsPublicationUploadPending act on the image
 * upload jobs that the loop queues.
 */
using System;
using System.Collections.Generic;
using Zendavio.Common;
using Zendavio.Phobo.NetTransfer;
using Zendavio.Common.NetTransfer;
using System.IO;
using Zendavio.Phobo.PhoboWebService;
using Zendavio.SQL.Calroren;
using Zendavio.Phobo.Serialization;
using Zendavio.LorsaVan.PhoboWebService;
using static Zendavio.LorsaVan.PhoboWebService.ProductPrices;
using Zendavio.Common.Data;
using System.Diagnostics;
using System.Threading;
using System.Security.Cryptography;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace Zendavio.Phobo
{
	public delegate void WebAccessThreadStateEventHandler(WebAccessThread.ThreadState aState);

	public delegate void WebAccessThreadEventHandler();

	public class WebAccessThread : BaseThread
	{
		/* Public interface */
		
		public static void StartInstance() {
			// A second call while an instance exists does nothing, so only one worker runs.
			if (instance != null) return;
			instance = new WebAccessThread();
			instance.Start();
		}

		public static void Stop() {
			if (instance == null) return;
			// Terminate followed by WaitFor lets Run leave its loop before the transfer manager is
			// stopped and dropped; the next TransferManager read builds a fresh one.
			instance.Terminate();
			instance.WaitFor();
			instance = null;
			TransferManager.Stop();
			transferManager = null;
		}

		public static ThreadState State { get { return state; } }
		public static ProductPriceDataTable ProductPrices { get { return productPrices; } }
		public static void Abort() { if (instance != null) instance.InternalThread.Abort(); }

		/** Publication Upload Management ***************************/

		public static NetTransferManager TransferManager {
			get {
				// Created on first read with a limit of one concurrent transfer; Stop clears it.
				if (transferManager == null) {
					transferManager = new NetTransferManager();
					transferManager.MaxConcurrentTransfers = 1;
				}
				return transferManager;
			}
		}
		/// <summary>
		/// Checks every task's file before resuming the suspended image uploads: a missing file, or
		/// one whose hash differs from the checksum in the task's ImageInfo tag, is listed. The
		/// first image job with any listed file ends the method. The user sees the list, a Yes
		/// answer calls ValidatePublication with -1 for both totals and sets the publication back
		/// to Ordered, and false is returned with nothing resumed. Only when no job has problems
		/// are all its tasks unsuspended and true returned.
		/// </summary>
		public static bool StartPublicationUploads() {
			List<String> missingFileList = null;
			List<String> modifiedFileList = null;
			String fileName;
			String curHash;
			String srvHash;
			foreach (NetTransferJob job in TransferManager.Jobs) {
				if (job is PublicationImagesUpload) {
					foreach (NetTransferTask task in job.Tasks) {
						fileName = (task as WebSvcUploadTask).FileName;
						if (!File.Exists(fileName)) {
							if (missingFileList == null) { missingFileList = new List<string>(); }
							missingFileList.Add(fileName);
							continue;
						} else {
							// Both hashes are lowercased so the comparison ignores the case of the
							// hex letters.
							curHash = PictureUtils.CalculateHash(fileName).ToLower();
							srvHash = ((PublicationImagesUpload.ImageInfo)((task as WebSvcUploadTask).Tag)).Checksum.ToLower();
							if (curHash != srvHash) {
								if (modifiedFileList == null) { modifiedFileList = new List<string>(); }
								modifiedFileList.Add(fileName);
								continue;
							}
						}
					}
					if (missingFileList != null) {
						// The first open form, if there is one, owns the dialog.
						if (FormMissingFiles.ShowMissing(Application.OpenForms.Count == 0 ? null : Application.OpenForms[0], missingFileList.ToArray())
							== DialogResult.Yes) {
							instance.webService.ValidatePublication((int)job.Tag, -1, -1);
							DataCommon.UpdatePublicationState((int)job.Tag, enPublicationState.Ordered);
						}
						return false;
					} else if (modifiedFileList != null) {
						if (FormMissingFiles.ShowModified(Application.OpenForms.Count == 0 ? null : Application.OpenForms[0], modifiedFileList.ToArray())
							== DialogResult.Yes) {
							instance.webService.ValidatePublication((int)job.Tag, -1, -1);
							DataCommon.UpdatePublicationState((int)job.Tag, enPublicationState.Ordered);
						}
						return false;
					}
				}
			}

			foreach (NetTransferJob job in TransferManager.Jobs) {
				if (job is PublicationImagesUpload) {
					foreach (NetTransferTask task in job.Tasks) {
						task.Suspended = false;
					}
				}
			}
			return true;
		}
		public static void StopPublicationUploads() {
			foreach (NetTransferJob job in TransferManager.Jobs) {
				if (job is PublicationImagesUpload) {
					foreach (NetTransferTask task in job.Tasks) {
						task.Suspended = true;
					}
				}
			}
		}
		/// <summary>
		/// Returns true as soon as any image task is still suspended, and false when there are no
		/// image jobs.
		/// </summary>
		public static bool IsPublicationUploadPending() {
			foreach (NetTransferJob job in TransferManager.Jobs) {
				if (job is PublicationImagesUpload) {
					foreach (NetTransferTask task in job.Tasks) {
						if (task.Suspended) return true;
					}
				}
			}
			return false;
		}

		public static bool IsUpdateAvailable { get {return isUpdateAvailable;}}

		#region Events

		public static event WebAccessThreadStateEventHandler StateChanged;
		public static event WebAccessThreadEventHandler Offline;
		public static event WebAccessThreadEventHandler Online;
		public static event WebAccessThreadEventHandler ProductPricesDownloadFinished;
		public static event EventHandler UpdateAvailable;
		public static event EventHandler<OrderValidationFailedArgs> OrderValidationFailed;
		public static event EventHandler UploadsPending;
		public static event EventHandler PublicationDataUploaded;

		#endregion

		/* Private Members */
		private static WebAccessThread instance = null;
		private static ThreadState state = ThreadState.Unknown;
		private static DBClient dbClient;
		/// <summary>
		/// Set by CheckForUpdates from the basedata.zip package version, or to the current release
		/// when the server lists no such package.
		/// </summary>
		public static int? RemoteRelease = null;
		private static ProductPriceDataTable productPrices = null;

		private static bool checkForUpdates = true;
		private static bool restartUploads = true;

		private static DateTime lastCheckForOrders = DateTime.MinValue;

		public static TimeSpan ShortCheckForOrdersInterval = TimeSpan.FromSeconds(60);
		public static TimeSpan LongCheckForOrdersInterval = TimeSpan.FromSeconds(600);

		/// <summary>
		/// Starts at the long interval of 600 seconds; each idle pass of Run compares it against
		/// lastCheckForOrders.
		/// </summary>
		public static TimeSpan CheckForOrdersInterval = LongCheckForOrdersInterval;

		static private NetTransferManager transferManager;

		private static bool isUpdateAvailable = false;

		public static XmlDocument Updates = null;
		public static XmlDocument Packages = null;

		public enum ThreadState { Unknown, Offline, Idle, CheckingForUpdates, DownloadingProductPrices, CheckingForOrders, StartingUploads, Stopped, AuthenticationFailed }
		/// <summary>
		/// A set to the same state is ignored, so events fire only on real changes. StateChanged
		/// comes first; Offline fires on entering Offline, Online on leaving it, and
		/// ProductPricesDownloadFinished on leaving DownloadingProductPrices, in addition to the
		/// call made inside DownloadProductPrices.
		/// </summary>
		private static void SetState(ThreadState aState) {
			if (state == aState) return;
			ThreadState oldState = state;
			state = aState;
			if (StateChanged != null) { StateChanged(state); }
			if (state == ThreadState.Offline ) {
				if (Offline != null) { Offline(); }
			} else if (oldState == ThreadState.Offline) {
				if (Online != null) { Online(); }
			}
			if (oldState == ThreadState.DownloadingProductPrices) {
				if (ProductPricesDownloadFinished != null) { ProductPricesDownloadFinished(); }
			}
		}

		/// <summary>
		/// PingCompleted writes pingResult and remoteDatabaseVersion and the worker reads them,
		/// both under pingLocker.
		/// </summary>
		private bool? pingResult = null;
		private int? remoteDatabaseVersion = null;
		private object pingLocker = new object();
		public static int? RemoteDatabaseVersion {
			get {
				if (instance == null) { return null; }

				lock (instance.pingLocker) {
					return instance.remoteDatabaseVersion;
				}
			}
		}

		/* use web service to check if web is reachable*/
		private bool IsWebReachable {
			// Clears the previous result, starts an asynchronous ping with pingLocker as its state
			// token, and polls every 250 ms until PingCompleted fills in the result. If the thread
			// is told to terminate, the same token cancels the call, which then completes as
			// cancelled and gives false. Any exception also counts as unreachable.
			get {
				try {
					lock (pingLocker) { pingResult = null; }
					webService.PingAsync(pingLocker);
					while (!pingResult.HasValue) {
						if (Terminated) { webService.CancelAsync(pingLocker); }
						Event.WaitOne(250, false);
					}
					return pingResult.Value;
				} catch {
					return false;
				}
			}
		}

		private void PingCompleted(object sender, Zendavio.LorsaVan.PhoboWebService.PingCompletedEventArgs e) {
			lock (pingLocker) {
				// The service counts as reachable only when the call neither failed nor was
				// cancelled, and only then is the remote database version taken from the result.
				pingResult = e.Error == null && !e.Cancelled;
				if (pingResult.Value) { remoteDatabaseVersion = e.Result; }
			}
		}

		/// <summary>
		/// Sends the local packages file to the service and loads the returned Updates XML. A
		/// basedata.zip entry whose Version equals the current release is removed so it does not
		/// count as an update: server version 12 against current release 12 drops the node, while
		/// 13 keeps it. If any Package node remains, both documents are stored and UpdateAvailable
		/// is raised.
		/// </summary>
		private void CheckForUpdates() {
			string packages = string.Empty;
			using (StreamReader sr = File.OpenText(Config.PackagesFileName)) {
				packages = sr.ReadToEnd();
			}
			CheckForUpdatesResult result = webService.CheckForUpdates(packages);
			XmlDocument updates = new XmlDocument();
			updates.LoadXml(result.Updates);
		
			XmlNode node = updates.DocumentElement.SelectSingleNode("//Package[@Name='basedata.zip']");
			if (node != null) {
				RemoteRelease = Convert.ToInt32(node.Attributes["Version"].Value);
				if (RemoteRelease == DataCommon.CurrentRelease) {
					node.ParentNode.RemoveChild(node);
				}
			} else {
				RemoteRelease = DataCommon.CurrentRelease;
			}

			if (updates.DocumentElement.SelectNodes("//Package").Count > 0) {
				Updates = updates;
				Packages = new XmlDocument();
				Packages.LoadXml(result.Packages);
				isUpdateAvailable = true;
				if (UpdateAvailable != null) { UpdateAvailable(this, EventArgs.Empty); }
			}
							
		}
		private void DownloadProductPrices() {
			productPrices = webService.GetCurrentPrices();
			if (ProductPricesDownloadFinished != null) { ProductPricesDownloadFinished(); }
		}
		/// <summary>
		/// Each pass handles the current state and moves to the next. From a fresh start the path
		/// is Unknown, Idle, CheckingForUpdates, CheckingForOrders, StartingUploads, Idle,
		/// DownloadingProductPrices, Idle, StartingUploads, Idle. After that, Idle checks for
		/// orders only once the interval has passed, and it pings again every 5 seconds.
		/// </summary>
		protected override void Run() {
			while (!Terminated) {
				try {
					switch (state) {
					case ThreadState.Unknown:
					case ThreadState.Offline:
						/* try to establish connection*/
						if (IsWebReachable) { SetState(ThreadState.Idle); }
						else { 
							SetState(ThreadState.Offline);
							Thread.Sleep(5 * 1000);
						}
						break;
					case ThreadState.Idle:
						// The flags are cleared before their step runs, so a step that fails is
						// not run again.
						if (checkForUpdates) {
							checkForUpdates = false;
							SetState(ThreadState.CheckingForUpdates); 
						}
						else if (productPrices == null) { 
							SetState(ThreadState.DownloadingProductPrices); 
						}
						else if (restartUploads) {
							restartUploads = false;
							SetState(ThreadState.StartingUploads);
						}
						else {
							// The state changes before the sleep and the ping, so a failed ping in
							// the same pass replaces CheckingForOrders with Offline.
							if (DateTime.Now > lastCheckForOrders + CheckForOrdersInterval) {
								SetState(ThreadState.CheckingForOrders);
							}
							Thread.Sleep(5 * 1000);
							if (!Terminated) {
								if (!IsWebReachable) { SetState(ThreadState.Offline); }
							}
						}
						break;
					case ThreadState.CheckingForUpdates:
						CheckForUpdates();
						// Goes straight to CheckingForOrders without passing through Idle.
						SetState(ThreadState.CheckingForOrders);
						break;
					case ThreadState.DownloadingProductPrices:
						DownloadProductPrices();
						SetState(ThreadState.Idle);
						break;
					case ThreadState.CheckingForOrders:
						int[] localPublications = DataCommon.GetCreatedPublications();
						int[] orderedPublications = webService.SelectOrderedPublications(localPublications);
						// The shop's order is recorded locally; the loop below validates what it marks.
						foreach (int orderedPubID in orderedPublications) { DataCommon.UpdatePublicationState(orderedPubID, enPublicationState.Ordered); }
						List<int> pubsToUpload = new List<int>();
						pubsToUpload.AddRange(orderedPublications);

						int pubID, totPoints, totCredits;
						enPublicationState pubState;
						String name;
						// Every publication that is not Ordered or fails validation is removed
						// from the list, and the remaining ones are uploaded.
						for (int i = 0; i < pubsToUpload.Count; i++ ) {
							pubID = pubsToUpload[i];
							DataCommon.GetPublicationForValidation(pubID, out totPoints, out totCredits, out pubState, out name);
							if (pubState != enPublicationState.Ordered) {
								// Removing an item shifts the later ones down, so i steps back and
								// the next item is read at the same index.
								pubsToUpload.RemoveAt(i);
								i--;
								continue;
							}
							// A publication the service rejects is reported by name and set back
							// to psInProgress locally.
							if (!webService.ValidatePublication(pubID, totPoints, totCredits)) {
								pubsToUpload.RemoveAt(i);
								if (OrderValidationFailed != null) { OrderValidationFailed(this, new OrderValidationFailedArgs(name)); }
								DataCommon.UpdatePublicationState(pubID, enPublicationState.psInProgress);
								i--;
								continue;
							}
						}
						if (pubsToUpload.Count > 0) {
							orderedPublications = pubsToUpload.ToArray();
							PublicationDataUpload job = new PublicationDataUpload(orderedPublications, true);
							job.Finished += new EventHandler(PublicationDataUploadFinished);
							job.Error += new EventHandler<JobErrorArgs>(PublicationDataUploadError);
							TransferManager.Jobs.Add(job);
							// Blocks until PublicationDataUploadFinished or
							// PublicationDataUploadError sets Event, so the check is not recorded
							// as done before the data job ends.
							Event.WaitOne();
						}

						// Recorded even when nothing was uploaded, which restarts the wait for the
						// next check.
						lastCheckForOrders = DateTime.Now;
						SetState(ThreadState.StartingUploads);
						break;
					case ThreadState.StartingUploads:
						bool uploadsPending = false;
						// Queues an images job for each locally ordered publication that has no
						// job with its ID as Tag yet. UploadsPending is raised whenever any
						// publication is ordered, whether its job is new or was already queued.
						foreach (int orderedPubID in DataCommon.GetOrderedPublications()) {
							// kijken of er een upload is
							bool uploadStarted = false;
							foreach (NetTransferJob existingJob in TransferManager.Jobs) {
								if (existingJob is PublicationImagesUpload) {
									if  ((int)((PublicationImagesUpload)existingJob).Tag == orderedPubID) { 
										uploadStarted = true; 
										break;
									}
								}
							}
							if (!uploadStarted) {
								PublicationImagesUpload imagesJob = new PublicationImagesUpload(orderedPubID);
								imagesJob.Tag = orderedPubID;
								imagesJob.Finished += new EventHandler(ImagesJobFinished);
								TransferManager.Jobs.Add(imagesJob);
							}
							uploadsPending = true;
						}
						if (uploadsPending) {
							if (UploadsPending != null) { UploadsPending(this, EventArgs.Empty); }
						}
						SetState(ThreadState.Idle);
						break;
					}
				} catch (ThreadAbortException) {
					Thread.ResetAbort();
					SetState(ThreadState.Offline);
				} catch (Exception ex) {
					// Any other failure is logged and also sends the loop back to pinging.
					ApplicationLog.LogException(ex);
					SetState(ThreadState.Offline);
				}
			}
		}

		/// <summary>
		/// Removes the failed job and, even if that throws, sets Event to release the wait in
		/// CheckingForOrders.
		/// </summary>
		private void PublicationDataUploadError(object sender, JobErrorArgs e) {
			try {
				PublicationDataUpload job = (PublicationDataUpload)sender;
				TransferManager.Jobs.Remove(job);
			} finally {
				Event.Set();
			}
		}		
		private void ImagesJobFinished(object sender, EventArgs e) {
			NetTransferJob job = (NetTransferJob)sender;
			TransferManager.Jobs.Remove(job);
		}
		private void PublicationDataUploadFinished(object sender, EventArgs e) {
			try {
				PublicationDataUpload job = (PublicationDataUpload)sender;
				TransferManager.Jobs.Remove(job);
				if (PublicationDataUploaded != null) { PublicationDataUploaded(this, EventArgs.Empty); }
			} finally {
				Event.Set();
			}
		}
		/// <summary>
		/// Hooks PingCompleted before any ping can start, and builds the shared static dbClient
		/// from the local database settings.
		/// </summary>
		public WebAccessThread() {
			InternalThread.IsBackground = true;
			webService = new PhoboWebServiceWse();
			webService.Url = Config.Central.WebService.Url;
			webService.PingCompleted +=new PingCompletedEventHandler(PingCompleted);
			dbClient = new DBClient(new DBThreadDatabaseConnection {
					ConnectionString = Config.Local.Database.ConnectionString,
					DatabasePlatform = DBConsts.PlatformFromText(Config.Local.Database.DatabaseType),
					DatabaseName = Config.UserDatabaseFileName
				},
				DBDatabaseDescription.DescriptionForDatabase("Phobo")
			);
		}
		
		PhoboWebServiceWse webService;
	}

	/// <summary>
	/// Carries the name of the publication whose order the service rejected.
	/// </summary>
	public class OrderValidationFailedArgs : EventArgs {
		private string publicationName;
		public OrderValidationFailedArgs(string aPubName) {
			publicationName = aPubName;
		}
		public string PublicationName { get { return publicationName; } }
	}
}
