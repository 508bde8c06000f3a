/*
 * Static helpers that connect the application's dialogs, local database and web service. They
 * publish and remove books online, check for program and design updates, find ordered publications
 * and upload them, prepare and upgrade the local database, and paste, list and draw pictures. Most
 * network work runs in a worker delegate that receives a web service client and runs behind a
 * progress dialog, or under a time limit for startup checks; results come back through captured
 * locals that the caller reads after the worker ends. Message boxes that must appear on the UI
 * thread go through a SynchronizationContext from the caller, and the methods taking an
 * RSTADBBackgroundWorker report status text through it.
 */
namespace Zendavio.Phobo
{
	public static class CallaViaUtilities
	{
		/// <summary>
		/// Chooses how CheckForUpdates runs and reports. StartUpCheck runs the check under a time
		/// limit without a progress dialog. Emergency skips the local release and design lookups
		/// and treats updates that need no restart as nothing to install. Standalone tells the user
		/// when nothing was found. OrderWizard has no branch of its own in this class and takes the
		/// progress-dialog path.
		/// </summary>
		public enum enCheckForUpdatesMode : int
		{
			Standalone = 0,
			StartUpCheck = 1,
			OrderWizard = 2,
			Emergency = 3,
		}
		/// <summary>
		/// Chooses how CheckForOrders runs. StartUpCheck runs under a time limit and asks before
		/// uploading. Periodic polls every 30 seconds until an ordered publication appears or the
		/// worker is cancelled. Standalone tells the user when nothing is ordered. OrderWizard gets
		/// no special handling here and follows the progress-dialog path.
		/// </summary>
		public enum enCheckForOrdersMode : int
		{
			Standalone = 0,
			StartUpCheck = 1,
			OrderWizard = 2,
			Periodic = 3,
		}
		/// <summary>
		/// Callback that CheckCredentials runs inside its worker after an accepted login. It
		/// receives the worker, the open web service client and the LoginInfo, and its return value
		/// replaces the worker's own true.
		/// </summary>
		public delegate bool CheckCredentialsReadExtrasDelegate(Zendavio.Phobo.BusLa.WebServiceDBDelegateWorker aWorker, Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoapClient aWebService, Zendavio.LorsaVan.PhoboWebService.LoginInfo aLoginInfo);
		/// <summary>
		/// Removes one published book after the user confirms. The GUIDs stored locally for the
		/// book are read first. Only when an author GUID exists is the removal sent to the web
		/// service and the local record deleted, inside a progress dialog. Returns true only when
		/// that dialog reports success; a declined confirmation or a missing author GUID returns
		/// false without any network call.
		/// </summary>
		public static bool DeletePublishedBook(int aPubID)
		{
			if (Zendavio.Common.WPF.WPFMessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.CallaViaUtilities_RemovePublishedBook, Zendavio.Controls.Properties.Resources.rsMessageBoxConfirmation, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) != System.Windows.MessageBoxResult.Yes)
			{
				return false;
			}
			// Both stay empty when no local row matches aPubID, and the author GUID test below
			// depends on that.
			string lPublicGUID = "";
			string lAuthorGUID = "";
			Zendavio.Common.Data.DBClient.ThreadDBClient.AssignQueryCommandText("Read PublishedPublication.GUIDs");
			Zendavio.Common.Data.DBClient.ThreadDBClient.Query.Parameters.Add("pubID", aPubID);
			// Only the first row the reader returns is used; any further rows are ignored.
			Zendavio.Phobo.BusLa.DatabaseAccess.DBClient.Query.Execute(new Zendavio.Common.Data.DBQuery.DBQueryExecute(delegate()
			{
				using (System.Data.IDataReader lReader = Zendavio.Phobo.BusLa.DatabaseAccess.DBClient.Query.ExecuteReader())
				{
					if (lReader.Read())
					{
						lPublicGUID = lReader["ppuPublicGUID"].ToString();
						lAuthorGUID = lReader["ppuAuthorGUID"].ToString();
					}
				}
			}
			));
			if (System.String.IsNullOrEmpty(lAuthorGUID))
			{
				return false;
			}
			// The web service call comes before the local delete, so if it throws, the worker
			// stops and the local published record is kept.
			Zendavio.Phobo.BusLa.WebServiceSTADBDelegateWorker lWorker = new Zendavio.Phobo.BusLa.WebServiceSTADBDelegateWorker(Zendavio.Phobo.Program.MainForm, delegate(Zendavio.Phobo.BusLa.WebServiceSTADBDelegateWorker aWorker, Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoapClient aWebService)
			{
				aWebService.DeletePublishedBook(aPubID, lAuthorGUID);
				Zendavio.Common.Data.DBClient.ThreadDBClient.AssignQueryCommandText("Delete Published Publication");
				Zendavio.Common.Data.DBClient.ThreadDBClient.Query.Parameters.Add("pubID", aPubID);
				Zendavio.Common.Data.DBClient.ThreadDBClient.Query.Execute();
				return true;
			}
			);
			lWorker.WorkerReportsProgress = true;
			lWorker.WorkerReportsStatusOnly = true;
			// The method's result is the progress dialog's result, so a failure inside the worker
			// returns false even after the confirmation.
			if (Zendavio.Phobo.frmProgress.ShowProgress(Zendavio.Phobo.Properties.Resources.CallaViaUtilities_RemovingPublishedBook, lWorker))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Uploads the current publication through PublicationUpload.PublishBook behind a progress
		/// dialog. After a successful upload it shows a success box holding a link built from the
		/// GUIDs stored locally for the publication. A failed or stopped upload only shows a
		/// message and returns.
		/// </summary>
		public static void PublishBook()
		{
			Zendavio.Phobo.BusLa.WebServiceSTADBDelegateWorker lWorker = new Zendavio.Phobo.BusLa.WebServiceSTADBDelegateWorker(Zendavio.Phobo.Program.MainForm, delegate(Zendavio.Phobo.BusLa.WebServiceSTADBDelegateWorker aWorker, Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoapClient aWebService)
			{
				return Zendavio.Phobo.BusLa.PublicationUpload.PublishBook(aWorker, aWebService);
			}
			);
			lWorker.WorkerReportsProgress = true;
			lWorker.WorkerReportsStatusOnly = true;
			if (!Zendavio.Phobo.frmProgress.ShowProgress(Zendavio.Phobo.Properties.Resources.PublishBook_Progress, lWorker))
			{
				// A non-null Error means the worker threw, so the failure text is shown; otherwise
				// the dialog ended without an exception and the cancelled text is used.
				if (lWorker.Error != null)
				{
					System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.PublishBook_Failure, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.PublishBook_Cancelled, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
				return;
			}
			// The GUIDs are read only after a successful upload, with the same query
			// DeletePublishedBook uses, keyed by the current GPublication's ID.
			string lPublicGUID = "";
			string lAuthorGUID = "";
			Zendavio.Common.Data.DBClient.ThreadDBClient.AssignQueryCommandText("Read PublishedPublication.GUIDs");
			Zendavio.Common.Data.DBClient.ThreadDBClient.Query.Parameters.Add("pubID", Zendavio.Phobo.DataPublication.GPublication.PublicationID);
			Zendavio.Phobo.BusLa.DatabaseAccess.DBClient.Query.Execute(new Zendavio.Common.Data.DBQuery.DBQueryExecute(delegate()
			{
				using (System.Data.IDataReader lReader = Zendavio.Phobo.BusLa.DatabaseAccess.DBClient.Query.ExecuteReader())
				{
					if (lReader.Read())
					{
						lPublicGUID = lReader["ppuPublicGUID"].ToString();
						lAuthorGUID = lReader["ppuAuthorGUID"].ToString();
					}
				}
			}
			));
			// Central_PublishedBooksUrl is a format string whose {0} takes a GUID; the same
			// template produces both the author URL and the public URL.
			string lOnlineUrl = Zendavio.Phobo.Config.Central_PublishedBooksUrl;
			string lAuthorUrl = System.String.Format(lOnlineUrl, lAuthorGUID);
			string lPublicUrl = System.String.Format(lOnlineUrl, lPublicGUID);
			System.Windows.Controls.TextBlock result = Zendavio.Phobo.WPFResouces.ResourceDictionary["PublishSuccess"] as System.Windows.Controls.TextBlock;
			// The link's target is built from the author GUID, while its visible text is the
			// public URL.
			System.Windows.Documents.Hyperlink lLink = new System.Windows.Documents.Hyperlink();
			lLink.NavigateUri = new System.Uri(lAuthorUrl, System.UriKind.Absolute);
			lLink.Inlines.Add(lPublicUrl);
			lLink.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 163, 255));
			result.Inlines.Add(lLink);
			Zendavio.Common.WPF.WPFMessageBox.Show(Zendavio.Phobo.Program.MainForm, result, Zendavio.Phobo.Properties.Resources.CallaViaUtilities_PublishSuccessCaption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
		}
		/// <summary>
		/// Sends the installed package configuration to the web service to check for program
		/// updates. Outside Emergency mode it also asks for designs newer than the highest local
		/// design release. Program updates go to InstallUpdates on aSyncContext. Design releases
		/// are written to the database at once when there is nothing to install, or only after a
		/// successful install. Returns false when the check fails, times out or returns nothing, or
		/// when installing is declined or fails.
		/// </summary>
		public static bool CheckForUpdates(Zendavio.Phobo.CallaViaUtilities.enCheckForUpdatesMode aMode, System.Threading.SynchronizationContext aSyncContext)
		{
			Zendavio.Phobo.CallaViaUtilities.enCheckForUpdatesMode lMode = aMode;
			// Both stay -1 when Emergency mode skips the database; UpdatesInfo then receives -1 as
			// the current release and CheckForUpdatedDesigns is not called.
			int lCurrentRelease = -1;
			int lMaxDesignRelease = -1;
			if (lMode != Zendavio.Phobo.CallaViaUtilities.enCheckForUpdatesMode.Emergency)
			{
				// These reads run on the calling thread before the worker starts, and the worker
				// only reads the captured results.
				lCurrentRelease = Zendavio.Phobo.BusLa.DatabaseAccess.GetCurrentRelease().Value;
				Zendavio.Common.Data.DBClient.ThreadDBClient.AssignQueryCommandText("GetMaxDesignRelease");
				lMaxDesignRelease = System.Convert.ToInt32(Zendavio.Common.Data.DBClient.ThreadDBClient.Query.ExecuteScalar());
			}
			Zendavio.Phobo.BusLa.UpdatesInfo lUpdates = null;
			Zendavio.LorsaVan.PhoboWebService.DesignVersion[] lUpdatedDesigns = null;
			using (Zendavio.Phobo.BusLa.WebServiceDelegateWorker lCheckForUpdatesWorker = new Zendavio.Phobo.BusLa.WebServiceDelegateWorker(delegate(Zendavio.Phobo.BusLa.WebServiceDelegateWorker aWorker, Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoapClient aWebService)
			{
				string currentConfiguration = System.String.Empty;
				// The whole packages file is read as text and sent as the current configuration.
				using (System.IO.StreamReader reader = System.IO.File.OpenText(Zendavio.Phobo.Config.PackagesFileName))
				{
					currentConfiguration = reader.ReadToEnd();
				}
				Zendavio.LorsaVan.PhoboWebService.CheckForUpdatesResult lResult = aWebService.CheckForUpdates(currentConfiguration);
				// Results leave the worker through captured locals. lUpdates stays null if the
				// worker stops before this line, and the null test after the using block catches
				// that.
				lUpdates = new Zendavio.Phobo.BusLa.UpdatesInfo(lCurrentRelease, lResult);
				if (lMode != Zendavio.Phobo.CallaViaUtilities.enCheckForUpdatesMode.Emergency)
				{
					lUpdatedDesigns = aWebService.CheckForUpdatedDesigns(lMaxDesignRelease);
				}
				return true;
			}
			))
			{
				// At startup the worker runs under ExecuteWithTimeout with a limit of 5000 and no
				// dialog; every other mode runs it in a progress dialog.
				if (lMode == Zendavio.Phobo.CallaViaUtilities.enCheckForUpdatesMode.StartUpCheck)
				{
					// A false result ends the startup check with false and shows no message.
					if (!Zendavio.Common.RBackgroundWorker.ExecuteWithTimeout(lCheckForUpdatesWorker, 5000))
					{
						return false;
					}
				}
				else if (!Zendavio.Phobo.frmProgress.ShowProgress(Zendavio.Phobo.Properties.Resources.frmMain_CheckingForUpdates, lCheckForUpdatesWorker))
				{
					return false;
				}
			}
			if (lUpdates == null)
			{
				return false;
			}
			// Nothing to install here means no updates at all, or an Emergency check whose updates
			// need no restart. Design versions are recorded now because no install follows.
			if (lUpdates.Count == 0 || (lMode == Zendavio.Phobo.CallaViaUtilities.enCheckForUpdatesMode.Emergency && !lUpdates.RestartRequired))
			{
				Zendavio.Phobo.CallaViaUtilities.UpdateDesignVersions(lUpdatedDesigns);
				if (lMode == Zendavio.Phobo.CallaViaUtilities.enCheckForUpdatesMode.Standalone)
				{
					// With only design changes found, Standalone shows the design-only text rather
					// than the plain no-updates text.
					if (lUpdatedDesigns != null && lUpdatedDesigns.Length > 0)
					{
						System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.frmMain_NoUpdatesAvailableDesignOnly, Zendavio.Phobo.Properties.Resources.frmMain_CheckingForUpdates, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.frmMain_NoUpdatesAvailable, Zendavio.Phobo.Properties.Resources.frmMain_CheckingForUpdates, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					}
				}
				else if (lMode == Zendavio.Phobo.CallaViaUtilities.enCheckForUpdatesMode.Emergency)
				{
					System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.frmMain_NoUpdatesAvailableEmergency, Zendavio.Phobo.Properties.Resources.frmMain_CheckingForUpdates, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
				return true;
			}
			// Setting Emergency makes InstallUpdates use the emergency confirmation text.
			if (lMode == Zendavio.Phobo.CallaViaUtilities.enCheckForUpdatesMode.Emergency)
			{
				lUpdates.Emergency = true;
			}
			bool lResult2 = false;
			// InstallUpdates shows message boxes and progress dialogs, so it runs through the
			// caller's synchronization context; its result comes back through lResult2.
			Zendavio.Common.ThreadUtils.InvokeDelegateInSyncContext(aSyncContext, delegate(object state)
			{
				lResult2 = Zendavio.Phobo.CallaViaUtilities.InstallUpdates(lUpdates);
			}
			, null);
			// When InstallUpdates restarts through the updater, it exits the process. This line is
			// therefore reached only after an install that needs no restart, or after a refusal or
			// failure.
			if (lResult2)
			{
				Zendavio.Phobo.CallaViaUtilities.UpdateDesignVersions(lUpdatedDesigns);
			}
			return lResult2;
		}
		/// <summary>
		/// Writes each design's release number from the web service into the local database,
		/// running one UpdateDesignVersion command per entry; null or empty input does nothing.
		/// </summary>
		private static void UpdateDesignVersions(Zendavio.LorsaVan.PhoboWebService.DesignVersion[] aUpdatedDesigns)
		{
			if (aUpdatedDesigns == null || aUpdatedDesigns.Length == 0)
			{
				return ;
			}
			Zendavio.LorsaVan.PhoboWebService.DesignVersion[] array = aUpdatedDesigns;
			for (int i = 0; i < array.Length; i++)
			{
				Zendavio.LorsaVan.PhoboWebService.DesignVersion lDesign = array[i];
				Zendavio.Common.Data.DBClient.ThreadDBClient.AssignQueryCommandText("UpdateDesignVersion");
				Zendavio.Common.Data.DBClient.ThreadDBClient.Query.Parameters.Add("degID", lDesign.DegID);
				Zendavio.Common.Data.DBClient.ThreadDBClient.Query.Parameters.Add("relIDWWW", lDesign.RelIDWWW);
				Zendavio.Common.Data.DBClient.ThreadDBClient.Query.Execute();
			}
		}
		/// <summary>
		/// Finds publications ordered online, checks that each still matches what the web service
		/// holds, and uploads them. A backgrounded upload is brought forward first. The worker
		/// refreshes all publication states, validates every ordered publication, and stops at the
		/// first one that fails. Afterward the method reports that failure, reports that nothing is
		/// ordered, or, on aSyncContext, optionally asks the user, checks the pictures and runs the
		/// upload. Returns true when nothing needs uploading, when an upload stays backgrounded, or
		/// when the upload succeeds.
		/// </summary>
		public static bool CheckForOrders(Zendavio.Phobo.CallaViaUtilities.enCheckForOrdersMode aMode, System.Threading.SynchronizationContext aSyncContext)
		{
			bool lResult = false;
			bool lAfterUpload = false;
			// A null context falls back to the calling thread's current one; OrderOnline passes
			// null.
			if (aSyncContext == null)
			{
				aSyncContext = System.Threading.SynchronizationContext.Current;
			}
			// When an earlier upload is still running in the background, its progress dialog is
			// shown first. If the upload is still backgrounded when the dialog closes, the method
			// returns true and checks nothing. Otherwise lAfterUpload switches the later
			// nothing-ordered message to the uploaded text.
			if (Zendavio.Phobo.Program.UploadWorker.Backgrounded)
			{
				if (!Zendavio.Phobo.frmProgress.ShowProgress(Zendavio.Phobo.Properties.Resources.frmMain_UploadPublications, Zendavio.Phobo.Program.UploadWorker, true, typeof(Zendavio.Phobo.frmUploadProgress)))
				{
					return false;
				}
				if (Zendavio.Phobo.Program.UploadWorker.Backgrounded)
				{
					return true;
				}
				lAfterUpload = true;
			}
			string lInvalidPublication = null;
			using (Zendavio.Phobo.BusLa.WebServiceDBDelegateWorker lCheckForOrdersWorker = new Zendavio.Phobo.BusLa.WebServiceDBDelegateWorker(delegate(Zendavio.Phobo.BusLa.WebServiceDBDelegateWorker aWorker, Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoapClient aWebService)
			{
				if (aMode == Zendavio.Phobo.CallaViaUtilities.enCheckForOrdersMode.Periodic)
				{
					// new TimeSpan(0, 0, 0, 0, 30000).Seconds is 30, the wait between polls below,
					// shown in the status text.
					aWorker.ReportProgress(0, System.String.Format(Zendavio.Phobo.Properties.Resources.frmMain_PeriodicOrderCheck, new System.TimeSpan(0, 0, 0, 0, 30000).Seconds));
				}
				// Each pass runs while the worker has no cancel request; the worker returns true
				// when the loop ends, whether by break or by cancellation.
				while (!aWorker.CancellationPending)
				{
					// States are refreshed from the service first, so the ordered list read next
					// already includes any state changes the service reported.
					Zendavio.Phobo.CallaViaUtilities.SelectPublicationsStates(aSyncContext, aWebService);
					int[] lPubs;
					int lProID;
					int lVersion;
					Zendavio.SQL.Calroren.enPublicationState lState;
					string lName;
					lPubs = Zendavio.Phobo.BusLa.DatabaseAccess.GetOrderedPublications();
					int[] array = lPubs;
					for (int i = 0; i < array.Length; i++)
					{
						int lPubID = array[i];
						Zendavio.Phobo.BusLa.DatabaseAccess.GetPublicationForValidation(lPubID, out lProID, out lVersion, out lState, out lName);
						// A publication whose product or version no longer validates has its
						// pictures reopened and is reset to not completed. Its name is kept for
						// the error message, and the worker ends with true, leaving the remaining
						// publications unchecked.
						if (!aWebService.ValidatePublication(lPubID, lProID, lVersion))
						{
							Zendavio.Phobo.BusLa.DatabaseAccess.ReopenPublicationImages(lPubID);
							Zendavio.Phobo.BusLa.DatabaseAccess.UpdatePublicationState(lPubID, Zendavio.SQL.Calroren.enPublicationState.IsNotCompleted);
							lInvalidPublication = lName;
							return true;
						}
						// A valid publication that is not in the ordered state locally has its
						// pictures reopened and is set to ordered.
						if (lState != Zendavio.SQL.Calroren.enPublicationState.IsOrdered)
						{
							Zendavio.Phobo.BusLa.DatabaseAccess.ReopenPublicationImages(lPubID);
							Zendavio.Phobo.BusLa.DatabaseAccess.UpdatePublicationState(lPubID, Zendavio.SQL.Calroren.enPublicationState.IsOrdered);
						}
					}
					// The list is read again because the loop above may have changed states;
					// lResult is true when at least one ordered publication remains.
					lPubs = Zendavio.Phobo.BusLa.DatabaseAccess.GetOrderedPublications();
					lResult = (lPubs.Length > 0);
					// Non-periodic modes make exactly one pass. Periodic keeps going until an
					// ordered publication appears.
					if (aMode != Zendavio.Phobo.CallaViaUtilities.enCheckForOrdersMode.Periodic || lResult)
					{
						break;
					}
					// Waits 30000 ms in 100 ms sleeps, so a cancel request is noticed within about
					// 100 ms rather than after the whole wait.
					System.DateTime lStartTime = System.DateTime.Now;
					while (!aWorker.CancellationPending && (System.DateTime.Now - lStartTime).TotalMilliseconds < 30000.0)
					{
						System.Threading.Thread.Sleep(100);
					}
				}
				return true;
			}
			))
			{
				// The startup check runs without a dialog under ExecuteWithTimeout's limit of
				// 5000; other modes show a progress dialog.
				if (aMode == Zendavio.Phobo.CallaViaUtilities.enCheckForOrdersMode.StartUpCheck)
				{
					if (!Zendavio.Common.RBackgroundWorker.ExecuteWithTimeout(lCheckForOrdersWorker, 5000))
					{
						return false;
					}
				}
				else
				{
					if (!Zendavio.Phobo.frmProgress.ShowProgress(Zendavio.Phobo.Properties.Resources.frmMain_CheckingForOrders, lCheckForOrdersWorker))
					{
						return false;
					}
				}
			}
			// This is tested before lResult, so a failed validation takes precedence over any
			// publication still listed as ordered.
			if (!System.String.IsNullOrEmpty(lInvalidPublication))
			{
				Zendavio.Common.ThreadUtils.InvokeDelegateInSyncContext(aSyncContext, delegate(object state)
				{
					System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.frmMain_PublicationModifiedOrdersCanceled, Zendavio.Phobo.Properties.Resources.frmMain_CheckingForOrders, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
				, null);
				return false;
			}
			// Nothing ordered is a success. Only Standalone tells the user, and it says uploaded
			// when a backgrounded upload finished just before.
			if (!lResult)
			{
				if (aMode == Zendavio.Phobo.CallaViaUtilities.enCheckForOrdersMode.Standalone)
				{
					if (lAfterUpload)
					{
						System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.frmMain_PublicationUploaded, Zendavio.Phobo.Properties.Resources.frmMain_CheckingForOrders, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.frmMain_NoOrderedPublications, Zendavio.Phobo.Properties.Resources.frmMain_CheckingForOrders, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					}
				}
				return true;
			}
			// Reset here so that every early return inside the delegate below leaves the method
			// returning false; only the upload dialog's result can set it to true.
			lResult = false;
			Zendavio.Common.ThreadUtils.InvokeDelegateInSyncContext(aSyncContext, delegate(object state)
			{
				// Only the startup check asks first, naming the ordered publications; the other
				// modes go straight to the picture check.
				if (aMode == Zendavio.Phobo.CallaViaUtilities.enCheckForOrdersMode.StartUpCheck)
				{
					string lMessage = Zendavio.Phobo.CallaViaUtilities.GetPublicationNames(((Zendavio.Phobo.BusLa.DatabaseAccess.GetOrderedPublications())));
					if (System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, System.String.Format(Zendavio.Phobo.Properties.Resources.frmMain_OrderedPublicationExists, lMessage), Zendavio.Phobo.Properties.Resources.frmMain_CheckingForOrders, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
					{
						return ;
					}
				}
				// PublicationCheckWorker runs before the upload. Any entry in InvalidImages stops
				// the upload and shows the names of the publications concerned.
				using (Zendavio.Phobo.BusLa.PublicationCheckWorker lPublicationCheckWorker = new Zendavio.Phobo.BusLa.PublicationCheckWorker())
				{
					if (!Zendavio.Phobo.frmProgress.ShowProgress(Zendavio.Phobo.Properties.Resources.frmMain_CheckingPublicationData, lPublicationCheckWorker))
					{
						return ;
					}
					if (lPublicationCheckWorker.InvalidImages.Count > 0)
					{
						string invalidPublicationNames = Zendavio.Phobo.CallaViaUtilities.GetInvalidImagesPublicationNames(lPublicationCheckWorker.InvalidImages);
						System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, System.String.Format(Zendavio.Phobo.Properties.Resources.CallaViaUtilities_PublicationCheckInvalidPictures, invalidPublicationNames), Zendavio.Controls.Properties.Resources.rsMessageBoxError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						return ;
					}
				}
				// The upload runs through the shared Program.UploadWorker with frmUploadProgress.
				// When the upload is left running in the background, the main form shows its
				// progress instead of a success message.
				lResult = Zendavio.Phobo.frmProgress.ShowProgress(Zendavio.Phobo.Properties.Resources.frmMain_UploadPublications, Zendavio.Phobo.Program.UploadWorker, true, typeof(Zendavio.Phobo.frmUploadProgress));
				if (lResult)
				{
					if (Zendavio.Phobo.Program.UploadWorker.Backgrounded)
					{
						Zendavio.Phobo.Program.MainForm.ShowUploadProgress();
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.frmMain_PublicationUploaded, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.frmMain_PublicationNotUploaded, Zendavio.Controls.Properties.Resources.rsMessageBoxWarning, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				}
			}
			, null);
			return lResult;
		}
		/// <summary>
		/// Reduces the invalid-picture list to distinct publication IDs in first-seen order and
		/// formats their names. For example, keys 4, 4, 7 become the array [4, 7] passed to
		/// GetPublicationNames.
		/// </summary>
		private static string GetInvalidImagesPublicationNames(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>> aList)
		{
			System.Collections.ObjectModel.Collection<int> publications = new System.Collections.ObjectModel.Collection<int>();
			for (int i = 0; i < aList.Count; i++)
			{
				if (!publications.Contains(aList[i].Key))
				{
					publications.Add(aList[i].Key);
				}
			}
			return Zendavio.Phobo.CallaViaUtilities.GetPublicationNames(System.Linq.Enumerable.ToArray(publications));
		}
		/// <summary>
		/// Builds a comma-separated list of quoted names for messages, skipping IDs that
		/// GPublicationList cannot find. IDs 3 and 5 named A and B give 'A', 'B'; an empty or
		/// unmatched array gives an empty string.
		/// </summary>
		private static string GetPublicationNames(int[] lPubIDs)
		{
			string lPublicationNames = "";
			int[] array = lPubIDs;
			for (int i = 0; i < array.Length; i++)
			{
				int lPubID = array[i];
				Zendavio.Phobo.BusLa.Publication lPublication = Zendavio.Phobo.BusLa.PublicationList.GPublicationList.FindByID(lPubID);
				if (lPublication != null)
				{
					if (lPublicationNames == "")
					{
						lPublicationNames = "'" + lPublication.Name + "'";
					}
					else
					{
						lPublicationNames = lPublicationNames + ", '" + lPublication.Name + "'";
					}
				}
			}
			return lPublicationNames;
		}
		/// <summary>
		/// Confirms, downloads and installs the updates in aUpdates, each step behind its own
		/// progress dialog. When a restart is required, it starts updater.exe and ends this
		/// process. Otherwise it reloads the product list and system caches. Returns false when the
		/// user declines, a dialog fails, write access is missing where elevation is unavailable,
		/// or the updater cannot start.
		/// </summary>
		private static bool InstallUpdates(Zendavio.Phobo.BusLa.UpdatesInfo aUpdates)
		{
			// When admin rights are flagged, the executable's folder is probed by copying,
			// deleting, creating and deleting a scratch file next to the executable. Only
			// UnauthorizedAccessException counts as no access; other exceptions pass to the
			// caller.
			if (aUpdates.AdminRightsRequired)
			{
				bool writeAccess = false;
				try
				{
					System.IO.File.Copy(System.Windows.Forms.Application.ExecutablePath + ".config", System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "dummyfufu.vrr"));
					System.IO.File.Delete(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "dummyfufu.vrr"));
					using (System.IO.File.Create(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "dummyfufu.vrr")))
					{
					}
					System.IO.File.Delete(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "dummyfufu.vrr"));
					writeAccess = true;
				}
				catch (System.UnauthorizedAccessException)
				{
				}
				// Without write access, the method continues only when both CheckIsVista and
				// CheckUACEnabled return true; otherwise the insufficient-rights message is shown
				// and false is returned.
				if (!writeAccess)
				{
					if (!Zendavio.Common.WindowsChecks.CheckIsVista() || !Zendavio.Common.WindowsChecks.CheckUACEnabled())
					{
						System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.frmMain_InsufficientRights, Zendavio.Phobo.Properties.Resources.frmMain_CheckingForUpdates, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
						return false;
					}
				}
				// From here the flag means elevation is needed: a writable folder clears it, and
				// the updater is then started without runas.
				aUpdates.AdminRightsRequired = !writeAccess;
			}
			if (aUpdates.Emergency)
			{
				// Both branches show the download size through SizeToHumanReadable and go on only
				// when the answer is Yes; they differ only in the text.
				string lMsg = System.String.Format(Zendavio.Phobo.Properties.Resources.frmMain_UpdatesAvailableEmergency, Zendavio.Common.ConvertUtils.SizeToHumanReadable(aUpdates.Size));
				if (System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, lMsg, Zendavio.Phobo.Properties.Resources.frmMain_CheckingForUpdates, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
				{
					return false;
				}
			}
			else
			{
				string lMsg = System.String.Format(Zendavio.Phobo.Properties.Resources.frmMain_UpdatesAvailable, Zendavio.Common.ConvertUtils.SizeToHumanReadable(aUpdates.Size));
				if (System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, lMsg, Zendavio.Phobo.Properties.Resources.frmMain_CheckingForUpdates, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
				{
					return false;
				}
			}
			// The download worker receives the synchronization context current on the thread
			// running this method.
			Zendavio.Phobo.BusLa.DownloadUpdatesWorker lDownloadWorker = new Zendavio.Phobo.BusLa.DownloadUpdatesWorker(aUpdates, System.Threading.SynchronizationContext.Current);
			if (!Zendavio.Phobo.frmProgress.ShowProgress(Zendavio.Phobo.Properties.Resources.frmMain_DownloadingUpdates, lDownloadWorker))
			{
				return false;
			}
			using (Zendavio.Phobo.BusLa.InstallUpdatesWorker lInstallWorker = new Zendavio.Phobo.BusLa.InstallUpdatesWorker(aUpdates))
			{
				if (!Zendavio.Phobo.frmProgress.ShowProgress(Zendavio.Phobo.Properties.Resources.frmMain_InstallingUpdates, lInstallWorker))
				{
					return false;
				}
			}
			if (aUpdates.RestartRequired)
			{
				// The updater receives this process's ID, then the quoted executable path, then
				// the quoted packages file path, separated by spaces.
				System.Diagnostics.ProcessStartInfo lStartInfo = new System.Diagnostics.ProcessStartInfo(System.IO.Path.Combine(Zendavio.Phobo.Config.UpdaterPath, "updater.exe"), System.String.Format("{0} \"{1}\"  \"{2}\"", System.Diagnostics.Process.GetCurrentProcess().Id, System.Windows.Forms.Application.ExecutablePath, Zendavio.Phobo.Config.PackagesFileName));
				if (aUpdates.AdminRightsRequired)
				{
					// The runas verb makes Windows ask for elevation before starting the updater.
					lStartInfo.Verb = "runas";
				}
				try
				{
					System.Diagnostics.Process.Start(lStartInfo);
				}
				catch (System.ComponentModel.Win32Exception ex)
				{
					// A Win32Exception, for example when the elevation prompt is declined, leaves
					// the application running and returns false.
					System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, System.String.Format(Zendavio.Phobo.Properties.Resources.frmMain_UnableToStartUpdaterProcess, ex.Message), Zendavio.Phobo.Properties.Resources.frmMain_DownloadingUpdates, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					return false;
				}
				// Application.Exit closes the forms and Environment.Exit(0) ends the process at
				// once, so the return below is never reached.
				System.Windows.Forms.Application.Exit();
				System.Environment.Exit(0);
				return true;
			}
			// Without a restart, the product list and system caches are reloaded in this process.
			Zendavio.Phobo.BusLa.ProductList.Initialize();
			Zendavio.Phobo.DataPublication.InitSystemCaches();
			return true;
		}
		/// <summary>
		/// Opens the user database, retrying once a second. A missing file fails at once with
		/// ApplicationException. Each failed ConnectSafe counts down from 15: after the first
		/// failure the worker reports 14 and sleeps one second, and the 15th failure reaches 0 and
		/// throws ExceptionNoLog. That gives at most 15 attempts and 14 waits.
		/// </summary>
		public static void OpenDatabase(System.Threading.SynchronizationContext aSyncContext, Zendavio.Windows.Forms.Data.RSTADBBackgroundWorker aWorker)
		{
			string lFileName = Zendavio.Phobo.Config.UserDatabaseFileName;
			if (!System.IO.File.Exists(lFileName))
			{
				throw new System.ApplicationException(System.String.Format(Zendavio.Phobo.Properties.Resources.CallaViaUtilities_MissingDatabaseFile, lFileName));
			}
			int lCountDown = 15;
			bool lRepeat = true;
			while (lRepeat)
			{
				// Send blocks until the connect attempt has run on the context's thread, so
				// lRepeat is set before it is tested.
				aSyncContext.Send(delegate(object state)
				{
					lRepeat = !Zendavio.Phobo.BusLa.DatabaseAccess.DBClient.Connection.ConnectSafe();
				}
				, null);
				if (lRepeat)
				{
					if (--lCountDown == 0)
					{
						throw new Zendavio.Common.ExceptionNoLog(System.String.Format(Zendavio.Phobo.Properties.Resources.CallaViaUtilities_CannotOpenDatabase, lFileName));
					}
					aWorker.ReportProgress(0, System.String.Format(Zendavio.Phobo.Properties.Resources.Program_WaitingForDatabase, lCountDown));
					System.Threading.Thread.Sleep(1000);
				}
			}
		}
		
		/// <summary>
		/// Handler for the connection's GetExtraHotfixes event while UpgradeDBStructure runs, and
		/// it adds nothing on a database with no current release. Otherwise, unless aHotTable
		/// already holds a row with hotID -2, it adds each listed application hotfix that
		/// aHotfixList lacks, with IgnoreDuplicate set. It then adds the hotfix -2 named
		/// 00150020XX.
		/// </summary>
		private static void GetExtraHotfixes(Zendavio.Common.Data.DBConnection aDBConnection, System.Data.DataTable aHotTable, Zendavio.Common.Data.HotfixList aHotfixList)
		{
			if (!Zendavio.Phobo.BusLa.DatabaseAccess.GetCurrentRelease().HasValue)
			{
				return ;
			}
			bool isinstalled = false;
			foreach (System.Data.DataRow r in aHotTable.Rows)
			{
				// One row with hotID -2 is enough to skip the whole block, so the scan stops at
				// the first match.
				if (-2 == ((int)(r["hotID"])))
				{
					isinstalled = true;
					break;
				}
			}
			if (!isinstalled)
			{
				// Each name is added only when aHotfixList does not already hold it, so no hotfix
				// is added twice.
				if (aHotfixList.IndexOfKey("20081009PK") == -1)
				{
					Zendavio.Common.Data.Hotfix lHotfix = aDBConnection.CreateHotfix(2048, "20081009PK");
					((lHotfix as Zendavio.Common.Data.ApplicationHotfix)).IgnoreDuplicate = true;
					aHotfixList.Add(lHotfix.Name, lHotfix);
				}
				if (aHotfixList.IndexOfKey("20090625RK") == -1)
				{
					Zendavio.Common.Data.Hotfix lHotfix = aDBConnection.CreateHotfix(1027, "20090625RK");
					((lHotfix as Zendavio.Common.Data.ApplicationHotfix)).IgnoreDuplicate = true;
					aHotfixList.Add(lHotfix.Name, lHotfix);
				}
				if (aHotfixList.IndexOfKey("20090723PK") == -1)
				{
					Zendavio.Common.Data.Hotfix lHotfix = aDBConnection.CreateHotfix(2062, "20090723PK");
					((lHotfix as Zendavio.Common.Data.ApplicationHotfix)).IgnoreDuplicate = true;
					aHotfixList.Add(lHotfix.Name, lHotfix);
				}
				if (aHotfixList.IndexOfKey("20090915PK") == -1)
				{
					Zendavio.Common.Data.Hotfix lHotfix = aDBConnection.CreateHotfix(2069, "20090915PK");
					((lHotfix as Zendavio.Common.Data.ApplicationHotfix)).IgnoreDuplicate = true;
					aHotfixList.Add(lHotfix.Name, lHotfix);
				}
				if (aHotfixList.IndexOfKey("20090917PK") == -1)
				{
					Zendavio.Common.Data.Hotfix lHotfix = aDBConnection.CreateHotfix(2070, "20090917PK");
					((lHotfix as Zendavio.Common.Data.ApplicationHotfix)).IgnoreDuplicate = true;
					aHotfixList.Add(lHotfix.Name, lHotfix);
				}
				// Added last and without a presence test; this is the -2 entry the row scan above
				// looks for.
				Zendavio.Common.Data.Hotfix lMaxHotfix = aDBConnection.CreateHotfix(-2, "00150020XX");
				aHotfixList.Add("00150020XX", lMaxHotfix);
			}
		}
		/// <summary>
		/// When the connection reports the application as obsolete, this tells the user and runs an
		/// Emergency update check on aSyncContext. If that check returns false, the application
		/// exits. When the check installs updates or finds none that need installing, the method
		/// returns normally.
		/// </summary>
		public static void CheckObsoleteClient(System.Threading.SynchronizationContext aSyncContext, Zendavio.Windows.Forms.Data.RSTADBBackgroundWorker aWorker)
		{
			if (Zendavio.Phobo.BusLa.DatabaseAccess.DBClient.Connection.IsApplicationObsolete)
			{
				aSyncContext.Send(delegate(object state)
				{
					System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.frmMain_ObsoleteClient, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					if (!Zendavio.Phobo.CallaViaUtilities.CheckForUpdates(Zendavio.Phobo.CallaViaUtilities.enCheckForUpdatesMode.Emergency, aSyncContext))
					{
						System.Windows.Forms.Application.Exit();
						System.Environment.Exit(0);
					}
				}
				, null);
			}
		}
		public static void UpgradeDBStructure(System.Threading.SynchronizationContext aSyncContext, Zendavio.Windows.Forms.Data.RSTADBBackgroundWorker aWorker)
		{
			// GetExtraHotfixes is attached only around NeedsUpgrade and the upgrade, and is
			// detached again afterward.
			Zendavio.Phobo.BusLa.DatabaseAccess.DBClient.Connection.GetExtraHotfixes += new Zendavio.Common.Data.DBConnection.GetExtraHotfixesEvent(Zendavio.Phobo.CallaViaUtilities.GetExtraHotfixes);
			if (Zendavio.Phobo.BusLa.DatabaseAccess.DBClient.Connection.NeedsUpgrade)
			{
				aWorker.ReportProgress(0, Zendavio.Phobo.Properties.Resources.CallaViaUtilities_PreparingDatabaseUpgrade);
				Zendavio.Phobo.CallaViaUtilities.UpgradeDBStructureWithProgress(aWorker);
			}
			Zendavio.Phobo.BusLa.DatabaseAccess.DBClient.Connection.GetExtraHotfixes -= new Zendavio.Common.Data.DBConnection.GetExtraHotfixesEvent(Zendavio.Phobo.CallaViaUtilities.GetExtraHotfixes);
		}
		/// <summary>
		/// Turns hotfix progress events into status text while DatabaseAccess.UpgradeStructure
		/// runs. A Progress of -1 gives the ApplyingChangeScript1 text with the current index and
		/// count; any other value uses ApplyingChangeScript2 with the progress added.
		/// HotfixProgress is then set to null, which drops this handler and any other.
		/// </summary>
		private static void UpgradeDBStructureWithProgress(Zendavio.Windows.Forms.Data.RSTADBBackgroundWorker aWorker)
		{
			Zendavio.Common.Data.Hotfix.HotfixProgress += new System.EventHandler<Zendavio.Common.Data.HotfixProgressArgs>(delegate(object aSender, Zendavio.Common.Data.HotfixProgressArgs e)
			{
				if (e.Progress == -1)
				{
					aWorker.ReportProgress(0, System.String.Format(Zendavio.Phobo.Properties.Resources.CallaViaUtilities_ApplyingChangeScript1, Zendavio.Common.Data.Hotfix.CurrentIndex, Zendavio.Common.Data.Hotfix.CurrentCount));
				}
				else
				{
					aWorker.ReportProgress(0, System.String.Format(Zendavio.Phobo.Properties.Resources.CallaViaUtilities_ApplyingChangeScript2, Zendavio.Common.Data.Hotfix.CurrentIndex, Zendavio.Common.Data.Hotfix.CurrentCount, e.Progress));
				}
			}
			);
			Zendavio.Phobo.BusLa.DatabaseAccess.UpgradeStructure();
			Zendavio.Common.Data.Hotfix.HotfixProgress = null;
		}
		/// <summary>
		/// Installs the design packages shipped in a zip. The zip is unpacked into a new GUID-named
		/// folder under the temp path. Each file whose name is designdata, an ID, a minus and a
		/// release number is installed in one transaction, together with committing its design and
		/// generating its template images, unless the verify query returns DBNull for that release.
		/// The temp folder is removed afterward whatever happens.
		/// </summary>
		private static void PreinstallDesigns(Zendavio.Windows.Forms.Data.RSTADBBackgroundWorker aWorker, string aDesignDataFileName)
		{
			aWorker.ReportProgress(0, System.String.Format(Zendavio.Phobo.Properties.Resources.frmMain_InstallingDefaultDesigns, 0));
			string lDesignsDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString());
			System.IO.Directory.CreateDirectory(lDesignsDir);
			try
			{
				ICSharpCode.SharpZipLib.Zip.FastZip lZip = new ICSharpCode.SharpZipLib.Zip.FastZip();
				lZip.ExtractZip(aDesignDataFileName, lDesignsDir, System.String.Empty);
				string[] lDesignFiles = System.IO.Directory.GetFiles(lDesignsDir);
				for (int i = 0; i < lDesignFiles.Length; i++)
				{
					// Progress before each file is i*100/count. With 8 files the fourth reports
					// 3*100/8 = 37, and 100 is sent after the loop.
					aWorker.ReportProgress(0, System.String.Format(Zendavio.Phobo.Properties.Resources.frmMain_InstallingDefaultDesigns, i * 100 / lDesignFiles.Length));
					string lName = System.IO.Path.GetFileNameWithoutExtension(lDesignFiles[i]);
					// Names are parsed after the ten-character designdata prefix. designdata12-345
					// gives ID 12 and release 345. designdata-7-345 has its leading minus removed
					// before the split and restored afterward, giving ID -7 and release 345. Any
					// other shape or a non-numeric part is skipped.
					if (lName.StartsWith("designdata", System.StringComparison.OrdinalIgnoreCase))
					{
						lName = lName.Substring(10);
						string[] lNameParts;
						if (lName.StartsWith("-"))
						{
							lName = lName.Remove(0, 1);
							lNameParts = lName.Split(new char[]
							{
								'-'
							});
							lNameParts[0] = "-" + lNameParts[0];
						}
						else
						{
							lNameParts = lName.Split(new char[]
							{
								'-'
							});
						}
						if (lNameParts.Length == 2)
						{
							int lID;
							int lRelIDWWW;
							if (int.TryParse(lNameParts[0], out lID) && int.TryParse(lNameParts[1], out lRelIDWWW))
							{
								Zendavio.Common.Data.DBClient.ThreadDBClient.AssignQueryCommandText("Verify preinstalled design release");
								Zendavio.Common.Data.DBClient.ThreadDBClient.Query.Parameters.Add("relIDWWW", lRelIDWWW);
								object lActualRelIDWWW = Zendavio.Common.Data.DBClient.ThreadDBClient.Query.ExecuteScalar();
								// Only a DBNull result from the verify query skips the package.
								if (lActualRelIDWWW != System.DBNull.Value)
								{
									Zendavio.Common.Data.DBClient.ThreadDBClient.Query.ExecuteInTransaction(delegate()
									{
										Zendavio.Phobo.Replication.ReplicationPackage.Install(lDesignFiles[i], Zendavio.Common.Data.DBClient.ThreadDBClient.Connection, false);
										Zendavio.Phobo.BusLa.DatabaseAccess.CommitDesignUpdate(lID);
										Zendavio.Phobo.DataPublication.GenerateTemplatesPNG(lID);
									}
									);
								}
							}
						}
					}
				}
			}
			finally
			{
				// Deleting the temp folder is best effort. Any exception here is swallowed, so it
				// cannot replace an exception coming from the try block.
				try
				{
					System.IO.Directory.Delete(lDesignsDir, true);
				}
				catch
				{
				}
			}
			aWorker.ReportProgress(0, System.String.Format(Zendavio.Phobo.Properties.Resources.frmMain_InstallingDefaultDesigns, 100));
		}
		/// <summary>
		/// Fills a database that has no current release yet; a database that already has one is
		/// left untouched. basedata.zip from the central config directory is required and is
		/// installed with percent progress, after which the hotfix named 00150020XX is applied.
		/// designdata.zip, if present, is then preinstalled. The log line records the release that
		/// results.
		/// </summary>
		public static void FirstTimeInit(Zendavio.Windows.Forms.Data.RSTADBBackgroundWorker aWorker)
		{
			if (!Zendavio.Phobo.BusLa.DatabaseAccess.GetCurrentRelease().HasValue)
			{
				aWorker.ReportProgress(0, System.String.Format(Zendavio.Phobo.Properties.Resources.frmMain_PerformingFirstTimeInit, 0));
				string lBasedataSA = System.IO.Path.Combine(Zendavio.Phobo.Config.CentralConfigDirectory, "basedata.zip");
				if (System.IO.File.Exists(lBasedataSA))
				{
					Zendavio.Phobo.Replication.ReplicationPackage.Install(lBasedataSA, Zendavio.Phobo.BusLa.DatabaseAccess.DBClient.Connection, delegate(int aProgress)
					{
						aWorker.ReportProgress(0, System.String.Format(Zendavio.Phobo.Properties.Resources.frmMain_PerformingFirstTimeInit, aProgress));
						return true;
					}
					);
					Zendavio.Phobo.BusLa.DatabaseAccess.DBClient.Connection.ApplicationHotfixes["00150020XX"].Apply(Zendavio.Phobo.BusLa.DatabaseAccess.DBClient.Connection);
				}
				else
				{
					// Without basedata.zip the first start cannot continue, so this throws with
					// the expected file path.
					throw new System.Exception(System.String.Format(Zendavio.Phobo.Properties.Resources.CallaViaUtilities_FirstTimeInitializationFailed, lBasedataSA));
				}
				string lDesignsSA = System.IO.Path.Combine(Zendavio.Phobo.Config.CentralConfigDirectory, "designdata.zip");
				if (System.IO.File.Exists(lDesignsSA))
				{
					Zendavio.Phobo.CallaViaUtilities.PreinstallDesigns(aWorker, lDesignsSA);
				}
				Zendavio.Common.ApplicationLog.Log("First time init finished with basedata {0}", new object[]
				{
					Zendavio.Phobo.BusLa.DatabaseAccess.GetCurrentRelease()
				});
			}
		}
		/// <summary>
		/// Replaces the stored monitor list with the current screens: all rows are deleted, then
		/// one row per screen is inserted with its index and bounds. Screens of 1920x1080 and
		/// 1280x1024 give the rows (0, 1920, 1080) and (1, 1280, 1024).
		/// </summary>
		public static void UpdateMonitors()
		{
			Zendavio.Common.Data.DBClient.ThreadDBClient.AssignQueryCommandText("Delete Monitors");
			Zendavio.Common.Data.DBClient.ThreadDBClient.Query.Execute();
			for (int i = 0; i < System.Windows.Forms.Screen.AllScreens.Length; i++)
			{
				Zendavio.Common.Data.DBClient.ThreadDBClient.AssignQueryCommandText("Insert Monitor");
				Zendavio.Common.Data.DBClient.ThreadDBClient.Query.Parameters.Add("monOrder", i);
				Zendavio.Common.Data.DBClient.ThreadDBClient.Query.Parameters.Add("monWidth", System.Windows.Forms.Screen.AllScreens[i].Bounds.Width);
				Zendavio.Common.Data.DBClient.ThreadDBClient.Query.Parameters.Add("monHeight", System.Windows.Forms.Screen.AllScreens[i].Bounds.Height);
				Zendavio.Common.Data.DBClient.ThreadDBClient.Query.Execute();
			}
		}
		/// <summary>
		/// Fetches the server's state for every local publication and copies any state that differs
		/// into the database. Publications that become ordered or not completed also get their
		/// pictures reopened. If anything changed, the main form re-reads publication states
		/// through Send, which waits until that has run. CheckForOrders calls this on every pass of
		/// its worker.
		/// </summary>
		public static void SelectPublicationsStates(System.Threading.SynchronizationContext aSyncContext, Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoapClient aWebService)
		{
			int[] lPubs = Zendavio.Phobo.BusLa.DatabaseAccess.GetAllPublications();
			bool lChanged = false;
			Zendavio.LorsaVan.PhoboWebService.PublicationState[] lStates = aWebService.SelectPublicationsStates(lPubs);
			Zendavio.LorsaVan.PhoboWebService.PublicationState[] array = lStates;
			for (int i = 0; i < array.Length; i++)
			{
				Zendavio.LorsaVan.PhoboWebService.PublicationState lState = array[i];
				// The service's number is cast straight to the local enum, so both sides must use
				// the same numbering.
				Zendavio.SQL.Calroren.enPublicationState lNewState = ((Zendavio.SQL.Calroren.enPublicationState)lState.State);
				int lProID;
				int lVersion;
				Zendavio.SQL.Calroren.enPublicationState lOldState;
				string lPubName;
				Zendavio.Phobo.BusLa.DatabaseAccess.GetPublicationForValidation(lState.ID, out lProID, out lVersion, out lOldState, out lPubName);
				if (lOldState != lNewState)
				{
					lChanged = true;
					Zendavio.Phobo.BusLa.DatabaseAccess.UpdatePublicationState(lState.ID, lNewState);
					if (lNewState == Zendavio.SQL.Calroren.enPublicationState.IsOrdered || lNewState == Zendavio.SQL.Calroren.enPublicationState.IsNotCompleted)
					{
						Zendavio.Phobo.BusLa.DatabaseAccess.ReopenPublicationImages(lState.ID);
					}
				}
			}
			if (lChanged)
			{
				aSyncContext.Send(delegate(object state)
				{
					Zendavio.Phobo.Program.MainForm.ReReadPublicationsState();
				}
				, null);
			}
		}
		/// <summary>
		/// Installs the data packages the updater left behind: basedata_updater.zip first, then
		/// every file in the datapkg folder in GetFiles order. Nothing happens when neither exists.
		/// The first failing package is logged and shown, and the remaining ones are skipped. Once
		/// the loop has been entered, the whole updater folder is deleted afterward; if that fails
		/// with an I/O or access error, the user is told on aSyncContext.
		/// </summary>
		public static void FinishUpgrade(System.Threading.SynchronizationContext aSyncContext, Zendavio.Windows.Forms.Data.RSTADBBackgroundWorker aWorker)
		{
			string lUpdaterPath = Zendavio.Phobo.Config.UpdaterPath;
			string lBasedataPkgUpdater = System.IO.Path.Combine(lUpdaterPath, "basedata_updater.zip");
			string lDataPkgUpdater = System.IO.Path.Combine(lUpdaterPath, "datapkg");
			System.Collections.Generic.List<string> lFinishPackages = new System.Collections.Generic.List<string>();
			if (System.IO.File.Exists(lBasedataPkgUpdater))
			{
				lFinishPackages.Add(lBasedataPkgUpdater);
			}
			if (System.IO.Directory.Exists(lDataPkgUpdater))
			{
				lFinishPackages.AddRange(System.IO.Directory.GetFiles(lDataPkgUpdater));
			}
			if (lFinishPackages.Count == 0)
			{
				return ;
			}
			aWorker.ReportProgress(0, System.String.Format(Zendavio.Phobo.Properties.Resources.CallaViaUtilities_PerformingDataUpgrade, 0));
			try
			{
				// Packages are installed one after another on the same connection, each reporting
				// its own percentage from 0.
				foreach (string finishPackage in lFinishPackages)
				{
					try
					{
						Zendavio.Phobo.Replication.ReplicationPackage.Install(finishPackage, Zendavio.Phobo.BusLa.DatabaseAccess.DBClient.Connection, delegate(int aProgress)
						{
							aWorker.ReportProgress(0, System.String.Format(Zendavio.Phobo.Properties.Resources.CallaViaUtilities_PerformingDataUpgrade, aProgress));
							return true;
						}
						);
					}
					catch (System.Exception ex)
					{
						Zendavio.Controls.WinFormsUtils.LogAndShowException(ex);
						return ;
					}
				}
			}
			finally
			{
				try
				{
					System.IO.Directory.Delete(lUpdaterPath, true);
				}
				catch (System.IO.IOException)
				{
					aSyncContext.Send(delegate(object state)
					{
						System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, System.String.Format(Zendavio.Phobo.Properties.Resources.CallaViaUtilities_UnableToRemoveTmpDir, lUpdaterPath), Zendavio.Controls.Properties.Resources.rsMessageBoxError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					, null);
				}
				catch (System.UnauthorizedAccessException)
				{
					aSyncContext.Send(delegate(object state)
					{
						System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, System.String.Format(Zendavio.Phobo.Properties.Resources.CallaViaUtilities_UnableToRemoveTmpDir, lUpdaterPath), Zendavio.Controls.Properties.Resources.rsMessageBoxError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					, null);
				}
			}
		}
		/// <summary>
		/// Inserts dropped or pasted files into publication aPubID under a wait cursor. A FileDrop
		/// gives file paths directly. Outlook attachments, recognized by FileGroupDescriptor, are
		/// first saved to files by OutlookAttachmentDropCatcher, and those files are deleted after
		/// processing. With neither format, null is passed on as the file list. The cursor is reset
		/// in finally, even when processing throws.
		/// </summary>
		public static Zendavio.Phobo.BusLa.OfflineImageCopied PasteFiles(System.Windows.Forms.IDataObject aDataObject, int aPubID)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			string[] lFiles;
			Zendavio.Phobo.BusLa.OfflineImageCopied lCopied;
			try
			{
				bool lOutlookAttachments = false;
				if (aDataObject.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
				{
					lFiles = ((string[])(aDataObject.GetData(System.Windows.Forms.DataFormats.FileDrop)));
				}
				else
				{
					if (aDataObject.GetDataPresent("FileGroupDescriptor", false))
					{
						lFiles = Zendavio.Controls.OutlookAttachmentDropCatcher.GetFiles(((System.Windows.Forms.DataObject)(aDataObject)));
						lOutlookAttachments = true;
					}
					else
					{
						lFiles = null;
					}
				}
				Zendavio.Phobo.BusLa.OfflineImageCopied lResult = Zendavio.Phobo.BusLa.ImageProcessing.ProcessNewInsertedImages(lFiles, aPubID);
				if (lOutlookAttachments)
				{
					string[] array = lFiles;
					for (int i = 0; i < array.Length; i++)
					{
						string lFile = array[i];
						System.IO.File.Delete(lFile);
					}
				}
				lCopied = lResult;
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			return lCopied;
		}
		/// <summary>
		/// Tells the user that inserted pictures were copied, with separate texts and separate
		/// don't-show-again settings for the IsCopied and IsCopiedRemovable cases. Ticking the box
		/// sets that case's flag and saves the configuration at once; any other value shows
		/// nothing.
		/// </summary>
		public static void ShowCopiedInfo(Zendavio.Phobo.BusLa.OfflineImageCopied aCopied)
		{
			if (aCopied == Zendavio.Phobo.BusLa.OfflineImageCopied.IsCopied && !Zendavio.Phobo.Config.DontShowImageCopyWarning)
			{
				bool lChecked = false;
				Zendavio.Common.WPF.WPFMessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.frmMain_msgPicturesCachedAllways, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk, Zendavio.Common.WPF.WPFMessageBoxDefaultButton.OK, true, ref lChecked);
				if (lChecked)
				{
					Zendavio.Phobo.Config.DontShowImageCopyWarning = true;
					Zendavio.Phobo.Config.UpdateConfiguration();
				}
			}
			else if (aCopied == Zendavio.Phobo.BusLa.OfflineImageCopied.IsCopiedRemovable && !Zendavio.Phobo.Config.DontShowImageCopyWarningRemovable)
			{
				bool lChecked = false;
				Zendavio.Common.WPF.WPFMessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.frmMain_msgPicturesChachedRemovable, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk, Zendavio.Common.WPF.WPFMessageBoxDefaultButton.OK, true, ref lChecked);
				if (lChecked)
				{
					Zendavio.Phobo.Config.DontShowImageCopyWarningRemovable = true;
					Zendavio.Phobo.Config.UpdateConfiguration();
				}
			}
		}
		/// <summary>
		/// The WPF drop and clipboard formats PasteFiles reads: Explorer files or Outlook
		/// attachments, as WinFormsUtils.IsKnownClipboardFormat checks them on a WinForms data object.
		/// </summary>
		public static bool IsKnownClipboardFormat(System.Windows.IDataObject aDataObject)
		{
			if (aDataObject == null)
			{
				return false;
			}
			// FileDrop is tested before FileGroupDescriptor, the same order PasteFiles reads them
			// in.
			if (aDataObject.GetDataPresent(System.Windows.DataFormats.FileDrop))
			{
				return true;
			}
			if (aDataObject.GetDataPresent("FileGroupDescriptor"))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Called before new pictures are inserted, with what GetNewFilesSize found. When the
		/// pictures are copied to the program cache, false with a warning if their aSize bytes do
		/// not fit in the cache's free space, otherwise the copy information of ShowCopiedInfo.
		/// True when the insert goes on.
		/// </summary>
		public static bool AskFileCopy(Zendavio.Phobo.BusLa.OfflineImageCopied aCopied, long aSize, int aCount, ulong aCacheFreeSpace)
		{
			// When nothing is copied, no cache space is used, so the size test and the copy
			// information are skipped.
			if (aCopied == Zendavio.Phobo.BusLa.OfflineImageCopied.No)
			{
				return true;
			}
			// Sizes are shown in whole MiB by integer division by 1048576 (1024*1024); 3,670,016
			// bytes shows as 3.
			if ((ulong)aSize > aCacheFreeSpace)
			{
				Zendavio.Common.WPF.WPFMessageBox.Show(Zendavio.Phobo.Program.MainForm, string.Format(Zendavio.Phobo.Properties.Resources.CallaViaUtilities_AskFileCopy_NoSpace, aCount, aSize / 1048576, aCacheFreeSpace / 1048576), Zendavio.Controls.Properties.Resources.rsMessageBoxWarning, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
				return false;
			}
			ShowCopiedInfo(aCopied);
			return true;
		}
		/// <summary>
		/// Redraws only the first list item whose AlbumPicture has ID aOimID; no match redraws
		/// nothing. Every item's Data must be an AlbumPicture for the cast to succeed.
		/// </summary>
		public static void InvalidateAlbumPicture(int aOimID, Zendavio.Controls.RListView aListView)
		{
			for (int i = 0; i < aListView.Items.Count; i++)
			{
				Zendavio.Phobo.BusLa.AlbumPicture lPicture = ((Zendavio.Phobo.BusLa.AlbumPicture)((Zendavio.Controls.RListViewItem)(aListView.Items[i])).Data);
				if (lPicture.ID == aOimID)
				{
					aListView.RedrawItems(i, i, true);
					break;
				}
			}
		}
		/// <summary>
		/// Logs in to the web service with aLogin and aPassword in the frmSyncProgress dialog.
		/// Returns the LoginInfo only for a complete registration that has a SubID. For a wrong
		/// login, an incomplete registration or a missing SubID it shows the matching message and
		/// returns null. aReadExtras runs inside the worker only in the accepted case.
		/// </summary>
		public static Zendavio.LorsaVan.PhoboWebService.LoginInfo CheckCredentials(string aLogin, string aPassword, Zendavio.Phobo.CallaViaUtilities.CheckCredentialsReadExtrasDelegate aReadExtras)
		{
			Zendavio.LorsaVan.PhoboWebService.LoginInfo lLoginInfo = null;
			using (Zendavio.Phobo.BusLa.WebServiceDBDelegateWorker lWorker = new Zendavio.Phobo.BusLa.WebServiceDBDelegateWorker(delegate(Zendavio.Phobo.BusLa.WebServiceDBDelegateWorker aWorker, Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoapClient aWebService)
			{
				Zendavio.LorsaVan.PhoboWebService.WebUserAuthHeader lAuth = new Zendavio.LorsaVan.PhoboWebService.WebUserAuthHeader();
				lAuth.Email = aLogin;
				lAuth.Password = aPassword;
				lLoginInfo = aWebService.GetLoginInfo(lAuth);
				if (lLoginInfo != null)
				{
					if (lLoginInfo.RegistrationComplete)
					{
						if (lLoginInfo.SubID != null)
						{
							if (aReadExtras != null)
							{
								return aReadExtras(aWorker, aWebService, lLoginInfo);
							}
						}
					}
				}
				return true;
			}
			))
			{
				// When ShowProgress returns false, null is returned without any message here.
				if (!Zendavio.Phobo.frmProgress.ShowProgress(Zendavio.Phobo.Properties.Resources.CallaViaUtilities_CheckCredentials_Progress, lWorker, false, typeof(Zendavio.Phobo.frmSyncProgress)))
				{
					return null;
				}
			}
			if (lLoginInfo == null)
			{
				System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.CallaViaUtilities_CheckCredentials_WrongLogin, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				return null;
			}
			if (!lLoginInfo.RegistrationComplete)
			{
				System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.CallaViaUtilities_CheckCredentials_NoActiveAccount, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				return null;
			}
			if (lLoginInfo.SubID == null)
			{
				System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.ucOrderLogin_NoSubject, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				return null;
			}
			return lLoginInfo;
		}
		/// <summary>
		/// Offsets a tooltip from aPoint so it stays inside the working area of the main form's
		/// screen, judged at aScreenPoint. Vertically it goes 20 px below, or up by its height plus
		/// 8 if it would cross the bottom. Horizontally it goes 8 px right, or left by its width
		/// plus 8. With a bottom of 1000, Y 950 and a 100 px tall tip, 950+100+20 &gt; 1000, so the
		/// Y offset is -108.
		/// </summary>
		public static System.Drawing.Point GetSafeTipMousePosition(System.Drawing.Point aPoint, System.Drawing.Point aScreenPoint, System.Drawing.Size aSize)
		{
			System.Windows.Forms.Screen lScreen = System.Windows.Forms.Screen.FromControl(Zendavio.Phobo.Program.MainForm);
			if (lScreen == null)
			{
				lScreen = System.Windows.Forms.Screen.PrimaryScreen;
			}
			System.Drawing.Size lOffset = new System.Drawing.Size(0, 0);
			if (aScreenPoint.Y + aSize.Height + 20 > lScreen.WorkingArea.Bottom)
			{
				lOffset.Height -= aSize.Height + 8;
			}
			else
			{
				lOffset.Height += 20;
			}
			if (aScreenPoint.X + aSize.Width + 8 > lScreen.WorkingArea.Right)
			{
				lOffset.Width -= aSize.Width + 8;
			}
			else
			{
				lOffset.Width += 8;
			}
			return System.Drawing.Point.Add(aPoint, lOffset);
		}
		/// <summary>
		/// Draws a rounded rectangle with 3-unit corners, filled with a vertical gradient from
		/// aNorthColor at the top to aSouthColor at the bottom and outlined in aBorderColor. A
		/// second outline in aBorderColorInner follows a path inset by 1 px on every side. Each
		/// path, brush and pen is disposed after use.
		/// </summary>
		public static void FilledRoundedRect(System.Drawing.Graphics aGraphics, System.Drawing.Rectangle aRectangle, System.Drawing.Color aNorthColor, System.Drawing.Color aSouthColor, System.Drawing.Color aBorderColor, System.Drawing.Color aBorderColorInner)
		{
			using (System.Drawing.Drawing2D.GraphicsPath lPath = new System.Drawing.Drawing2D.GraphicsPath())
			{
				Zendavio.Common.DrawingUtils.AddRoundRectPath(lPath, aRectangle, 3f);
				using (System.Drawing.Drawing2D.LinearGradientBrush lBrush = new System.Drawing.Drawing2D.LinearGradientBrush(aRectangle, aNorthColor, aSouthColor, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
				{
					aGraphics.FillPath(lBrush, lPath);
				}
				using (System.Drawing.Pen lPen = new System.Drawing.Pen(aBorderColor, 1f))
				{
					aGraphics.DrawPath(lPen, lPath);
				}
			}
			using (System.Drawing.Drawing2D.GraphicsPath lPath = new System.Drawing.Drawing2D.GraphicsPath())
			{
				Zendavio.Common.DrawingUtils.AddRoundRectPath(lPath, System.Drawing.Rectangle.Inflate(aRectangle, -1, -1), 3f);
				using (System.Drawing.Pen lPen = new System.Drawing.Pen(aBorderColorInner, 1f))
				{
					aGraphics.DrawPath(lPen, lPath);
				}
			}
		}
		/// <summary>
		/// The default frame uses a white inner ring and a grey outer ring of RGB 191, 191, 191.
		/// </summary>
		public static void DrawPictureFrame(System.Drawing.Graphics aGraphics, System.Drawing.Rectangle aPictureRectangle)
		{
			Zendavio.Phobo.CallaViaUtilities.DrawPictureFrame(aGraphics, aPictureRectangle, System.Drawing.Color.White, System.Drawing.Color.FromArgb(191, 191, 191));
		}
		/// <summary>
		/// Draws two one-pixel rings just outside aPictureRectangle, aColor1 next to the picture
		/// and aColor2 around it. Width and height are first reduced by 1 because DrawRectangle
		/// with a 1 px pen covers width+1 pixels. For a picture at (10,10) sized 50x40, the first
		/// ring spans 9..60 by 9..50 and the second 8..61 by 8..51.
		/// </summary>
		public static void DrawPictureFrame(System.Drawing.Graphics aGraphics, System.Drawing.Rectangle aPictureRectangle, System.Drawing.Color aColor1, System.Drawing.Color aColor2)
		{
			System.Drawing.Rectangle r = aPictureRectangle;
			r.Width--;
			r.Height--;
			using (System.Drawing.Pen lPen = new System.Drawing.Pen(aColor1))
			{
				r.Inflate(1, 1);
				aGraphics.DrawRectangle(lPen, r);
				r.Inflate(1, 1);
				lPen.Color = aColor2;
				aGraphics.DrawRectangle(lPen, r);
			}
		}
		/// <summary>
		/// The shadow is aMasterSize/21 thick by integer division, capped at the width of the
		/// thumbShadow_cornerSE image and then raised to at least 2. 210 gives 10; 30 gives 1,
		/// which is raised to 2.
		/// </summary>
		public static int ShadowWidth(int aMasterSize)
		{
			int lShadowWidth = aMasterSize / 21;
			if (lShadowWidth > Zendavio.Phobo.Properties.Resources.thumbShadow_cornerSE.Width)
			{
				lShadowWidth = Zendavio.Phobo.Properties.Resources.thumbShadow_cornerSE.Width;
			}
			if (lShadowWidth < 2)
			{
				lShadowWidth = 2;
			}
			return lShadowWidth;
		}
		/// <summary>
		/// Draws the drop shadow along the bottom and right edges from five image pieces, using the
		/// thumbShadowSel set when aFocused. For a rectangle of (0,0,100,80) after the 1 px shrink
		/// and a width of 10: SW corner at (5,80), bottom strip from x 15 for 85 px, SE corner at
		/// (100,80), NE corner at (100,5), and right strip from y 15 for 65 px, ending at the
		/// rectangle's bottom.
		/// </summary>
		public static void DrawPictureShade(System.Drawing.Graphics aGraphics, System.Drawing.Rectangle aRect, int aMasterSize, bool aFocused)
		{
			aRect.Inflate(-1, -1);
			int lShadowWidth = Zendavio.Phobo.CallaViaUtilities.ShadowWidth(aMasterSize);
			// Both modes stay set on aGraphics after the method returns.
			aGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			aGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bicubic;
			System.Drawing.Rectangle r = new System.Drawing.Rectangle(aRect.X + lShadowWidth / 2, aRect.Bottom, lShadowWidth, lShadowWidth);
			if (aFocused)
			{
				aGraphics.DrawImage(Zendavio.Phobo.Properties.Resources.thumbShadowSel_cornerSW, r);
			}
			else
			{
				aGraphics.DrawImage(Zendavio.Phobo.Properties.Resources.thumbShadow_cornerSW, r);
			}
			r.X = r.Right;
			r.Width = aRect.Width - lShadowWidth - lShadowWidth / 2;
			if (aFocused)
			{
				aGraphics.DrawImage(Zendavio.Phobo.Properties.Resources.thumbShadowSel_bottom, r);
			}
			else
			{
				aGraphics.DrawImage(Zendavio.Phobo.Properties.Resources.thumbShadow_bottom, r);
			}
			r.X = r.Right;
			r.Width = lShadowWidth;
			if (aFocused)
			{
				aGraphics.DrawImage(Zendavio.Phobo.Properties.Resources.thumbShadowSel_cornerSE, r);
			}
			else
			{
				aGraphics.DrawImage(Zendavio.Phobo.Properties.Resources.thumbShadow_cornerSE, r);
			}
			r.Y = aRect.Y + lShadowWidth / 2;
			r.Height = lShadowWidth;
			if (aFocused)
			{
				aGraphics.DrawImage(Zendavio.Phobo.Properties.Resources.thumbShadowSel_cornerNE, r);
			}
			else
			{
				aGraphics.DrawImage(Zendavio.Phobo.Properties.Resources.thumbShadow_cornerNE, r);
			}
			r.Y = r.Bottom;
			r.Height = aRect.Height - lShadowWidth - lShadowWidth / 2;
			if (aFocused)
			{
				aGraphics.DrawImage(Zendavio.Phobo.Properties.Resources.thumbShadowSel_right, r);
			}
			else
			{
				aGraphics.DrawImage(Zendavio.Phobo.Properties.Resources.thumbShadow_right, r);
			}
		}
		/// <summary>
		/// The WPF picture list's selected pictures, in selection order. A null list gives an
		/// empty collection.
		/// </summary>
		public static System.Collections.ObjectModel.Collection<Zendavio.Phobo.BusLa.AlbumPicture> GetSelectedPictures(Zendavio.Phobo.AlbumBrowserControls.wcAlbumPictureList aAlbumPictureList)
		{
			System.Collections.ObjectModel.Collection<Zendavio.Phobo.BusLa.AlbumPicture> result = new System.Collections.ObjectModel.Collection<Zendavio.Phobo.BusLa.AlbumPicture>();
			if (aAlbumPictureList != null)
			{
				for (int i = 0; i < aAlbumPictureList.livPictures.SelectedItems.Count; i++)
				{
					result.Add(((Zendavio.Phobo.BusLa.AlbumPicture)(aAlbumPictureList.livPictures.SelectedItems[i])));
				}
			}
			return result;
		}
		/// <summary>
		/// Returns the selected items' AlbumPicture data in SelectedIndices order. A null list
		/// gives an empty collection, and every selected item's Data must be an AlbumPicture.
		/// </summary>
		public static System.Collections.ObjectModel.Collection<Zendavio.Phobo.BusLa.AlbumPicture> GetSelectedPictures(Zendavio.Controls.RListView aListView)
		{
			System.Collections.ObjectModel.Collection<Zendavio.Phobo.BusLa.AlbumPicture> result = new System.Collections.ObjectModel.Collection<Zendavio.Phobo.BusLa.AlbumPicture>();
			if (aListView != null)
			{
				for (int i = 0; i < aListView.SelectedIndices.Count; i++)
				{
					Zendavio.Controls.RListViewItem lItem = ((Zendavio.Controls.RListViewItem)(aListView.Items[aListView.SelectedIndices[i]]));
					result.Add(((Zendavio.Phobo.BusLa.AlbumPicture)(lItem.Data)));
				}
			}
			return result;
		}
		/// <summary>
		/// Fetches order info for the login from the web service and builds the order URL from
		/// Config.Central.OrderUrl, with the domain as {0} and the ticket as {1}, then opens it. It
		/// then starts a Periodic order check with a null context, which CheckForOrders replaces
		/// with the current one, so polling continues until an ordered publication appears or the
		/// worker is cancelled.
		/// </summary>
		public static void OrderOnline(string aLogin, string aPassword)
		{
			string lOrderUrl = "";
			using (Zendavio.Phobo.BusLa.WebServiceDBDelegateWorker lOrderWorker = new Zendavio.Phobo.BusLa.WebServiceDBDelegateWorker(delegate(Zendavio.Phobo.BusLa.WebServiceDBDelegateWorker aWorker, Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoapClient aWebService)
			{
				Zendavio.LorsaVan.PhoboWebService.WebUserAuthHeader lAuth = new Zendavio.LorsaVan.PhoboWebService.WebUserAuthHeader();
				lAuth.Email = aLogin;
				lAuth.Password = aPassword;
				Zendavio.LorsaVan.PhoboWebService.OrderInfo lLoginInfo = aWebService.GetOrderInfo(lAuth);
				lOrderUrl = System.String.Format(Zendavio.Phobo.Config.Central.OrderUrl, lLoginInfo.Domain, lLoginInfo.OrderTicket);
				return true;
			}
			))
			{
				if (!Zendavio.Phobo.frmProgress.ShowProgress(Zendavio.Phobo.Properties.Resources.CallaViaUtilites_OrderOnline, lOrderWorker))
				{
					return ;
				}
				// lOrderUrl stays empty when the worker never reaches the format; then neither the
				// URL nor the order check is opened.
				if (lOrderUrl != null && lOrderUrl != "")
				{
					Zendavio.Controls.WinFormsUtils.OpenUrl(lOrderUrl);
					Zendavio.Phobo.CallaViaUtilities.CheckForOrders(Zendavio.Phobo.CallaViaUtilities.enCheckForOrdersMode.Periodic, null);
				}
			}
		}
		/// <summary>
		/// Explains why a publication cannot be edited: ReadOnlyOrdered selects the ordered text,
		/// otherwise the uploaded text is shown.
		/// </summary>
		public static void ShowReadOnlyReason(Zendavio.Phobo.DataPublication aPublication)
		{
			Zendavio.Phobo.CallaViaUtilities.ShowReadOnlyReason(aPublication.ReadOnlyOrdered);
		}
		public static void ShowReadOnlyReason(bool aReadOnlyOrdered)
		{
			if (aReadOnlyOrdered)
			{
				System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.CallaViaUtilities_ReadOnlyOrdered, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.CallaViaUtilities_ReadOnlyUploaded, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
		}
		/// <summary>
		/// Rebuilds a WinForms submenu with one item per product variant of aPublication. Each item
		/// carries its variant in Tag for aOnClick and is checked when it matches the publication's
		/// PvaID. The items are cleared first so repeated calls do not stack, and ProID must have a
		/// value.
		/// </summary>
		public static void InitVariantSubmenu(System.Windows.Forms.ToolStripItemCollection aDropDownItems, Zendavio.Phobo.BusLa.Publication aPublication, System.EventHandler aOnClick)
		{
			aDropDownItems.Clear();
			Zendavio.Phobo.BusLa.DataProductVariants lVariants = new Zendavio.Phobo.BusLa.DataProductVariants();
			lVariants.ReRead(aPublication.ProID.Value);
			if (lVariants.Count == 0)
			{
				return ;
			}
			for (int i = 0; i < lVariants.Count; i++)
			{
				System.Windows.Forms.ToolStripMenuItem menuVariant = new System.Windows.Forms.ToolStripMenuItem(System.String.Format(Zendavio.Phobo.Properties.Resources.frmMain_VariantMenuItem, lVariants[i].ToString()));
				menuVariant.Click += aOnClick;
				menuVariant.Tag = lVariants[i];
				menuVariant.Checked = (aPublication.PvaID.HasValue && lVariants[i].PvaID == aPublication.PvaID.Value);
				aDropDownItems.Add(menuVariant);
			}
		}
		/// <summary>
		/// The WPF menu's variant submenu, as InitVariantSubmenu fills the WinForms one.
		/// </summary>
		public static void InitVariantSubmenu(System.Windows.Controls.ItemCollection aItems, Zendavio.Phobo.BusLa.Publication aPublication, System.Windows.RoutedEventHandler aOnClick)
		{
			aItems.Clear();
			Zendavio.Phobo.BusLa.DataProductVariants lVariants = new Zendavio.Phobo.BusLa.DataProductVariants();
			lVariants.ReRead(aPublication.ProID.Value);
			for (int i = 0; i < lVariants.Count; i++)
			{
				System.Windows.Controls.MenuItem menuVariant = new System.Windows.Controls.MenuItem();
				menuVariant.Header = System.String.Format(Zendavio.Phobo.Properties.Resources.frmMain_VariantMenuItem, lVariants[i].ToString());
				menuVariant.Click += aOnClick;
				menuVariant.Tag = lVariants[i];
				menuVariant.IsChecked = (aPublication.PvaID.HasValue && lVariants[i].PvaID == aPublication.PvaID.Value);
				aItems.Add(menuVariant);
			}
		}
		/// <summary>
		/// Fills a WPF context menu with the same variant list, taking the product and variant IDs
		/// directly instead of a Publication; a null aPvaID leaves every item unchecked.
		/// </summary>
		public static void InitVariantContextMenu(System.Windows.Controls.ContextMenu aContextMenu, int aProID, System.Nullable<int> aPvaID, System.Windows.RoutedEventHandler aOnClick)
		{
			aContextMenu.Items.Clear();
			Zendavio.Phobo.BusLa.DataProductVariants lVariants = new Zendavio.Phobo.BusLa.DataProductVariants();
			lVariants.ReRead(aProID);
			if (lVariants.Count == 0)
			{
				return ;
			}
			for (int i = 0; i < lVariants.Count; i++)
			{
				System.Windows.Controls.MenuItem menuVariant = new System.Windows.Controls.MenuItem();
				menuVariant.Header = System.String.Format(Zendavio.Phobo.Properties.Resources.frmMain_VariantMenuItem, lVariants[i].ToString());
				menuVariant.Click += aOnClick;
				menuVariant.Tag = lVariants[i];
				menuVariant.IsChecked = (aPvaID.HasValue && lVariants[i].PvaID == aPvaID.Value);
				aContextMenu.Items.Add(menuVariant);
			}
		}
		/// <summary>
		/// Convert.ToInt32 rounds to the nearest integer, with halves going to the even neighbour,
		/// so 2.5 becomes 2, 3.5 becomes 4 and 2.4 becomes 2.
		/// </summary>
		public static System.Drawing.Point Point2Point(System.Windows.Point aPoint)
		{
			return new System.Drawing.Point(System.Convert.ToInt32(aPoint.X), System.Convert.ToInt32(aPoint.Y));
		}
		/// <summary>
		/// The reverse conversion is exact, because every int fits in a double.
		/// </summary>
		public static System.Windows.Point Point2Point(System.Drawing.Point aPoint)
		{
			return new System.Windows.Point((double)aPoint.X, (double)aPoint.Y);
		}
		/// <summary>
		/// Hooks the exception form's send-report and update events to the handlers below. The
		/// events are static, so each call adds both handlers once more.
		/// </summary>
		public static void InitializeExceptionReporting()
		{
			Zendavio.Controls.FormShowException.SendReportClick += new System.EventHandler(Zendavio.Phobo.CallaViaUtilities.FormShowException_SendReportClick);
			Zendavio.Controls.FormShowException.UpdateClick += new System.EventHandler(Zendavio.Phobo.CallaViaUtilities.FormShowException_UpdateClick);
		}
		public static void SetExceptionReportingState(bool aAllowUpdate, bool aAllowSend)
		{
			Zendavio.Controls.FormShowException.AllowUpdate = aAllowUpdate;
			Zendavio.Controls.FormShowException.AllowSendReport = aAllowSend;
		}
		/// <summary>
		/// The update button runs an Emergency update check with no synchronization context.
		/// </summary>
		private static void FormShowException_UpdateClick(object sender, System.EventArgs e)
		{
			Zendavio.Phobo.CallaViaUtilities.CheckForUpdates(Zendavio.Phobo.CallaViaUtilities.enCheckForUpdatesMode.Emergency, null);
		}
		/// <summary>
		/// Sends the exception form's report text under a new GUID, then offers a second form for
		/// an email address and a description. That form is prefilled with the last web login
		/// email, if one is configured. The second message reuses the same GUID and joins the
		/// email, CR LF and the description, so both reports share one ID. A failed first send
		/// shows an error and never opens the second form.
		/// </summary>
		private static void FormShowException_SendReportClick(object sender, System.EventArgs e)
		{
			System.Guid lGUID = System.Guid.NewGuid();
			Zendavio.Controls.FormShowException lForm = ((Zendavio.Controls.FormShowException)(sender));
			using (Zendavio.Phobo.BusLa.WebServiceDelegateWorker lSender = new Zendavio.Phobo.BusLa.WebServiceDelegateWorker(delegate(Zendavio.Phobo.BusLa.WebServiceDelegateWorker aWorker, Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoapClient aWebService)
			{
				aWebService.ReportException(lGUID.ToString(), lForm.txtReport.Text);
				return true;
			}
			))
			{
				if (!Zendavio.Phobo.frmProgress.ShowProgress(Zendavio.Phobo.Properties.Resources.frmMain_SendingExceptionReport, lSender))
				{
					System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.frmMain_ReportNotSent, Zendavio.Controls.Properties.Resources.rsMessageBoxError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					return ;
				}
				lForm.ReportSuccessfullySent();
				string lLastUsedEmail = null;
				// Local or its WebCredentials may be null, in which case the form opens without an
				// email.
				if (Zendavio.Phobo.Config.Local != null && Zendavio.Phobo.Config.Local.WebCredentials != null)
				{
					lLastUsedEmail = Zendavio.Phobo.Config.Local.WebCredentials.Email;
				}
				using (Zendavio.Phobo.frmSendExceptionInfo lSendInfoForm = new Zendavio.Phobo.frmSendExceptionInfo(lLastUsedEmail))
				{
					if (lSendInfoForm.ShowDialog(Zendavio.Phobo.Program.MainForm) == System.Windows.Forms.DialogResult.OK)
					{
						using (Zendavio.Phobo.BusLa.WebServiceDelegateWorker lSenderInfo = new Zendavio.Phobo.BusLa.WebServiceDelegateWorker(delegate(Zendavio.Phobo.BusLa.WebServiceDelegateWorker aWorker, Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoapClient aWebService)
						{
							aWebService.ReportException(lGUID.ToString(), lSendInfoForm.edtEmail.Text + "\r\n" + lSendInfoForm.edtDescription.Text);
							return true;
						}
						))
						{
							if (Zendavio.Phobo.frmProgress.ShowProgress(Zendavio.Phobo.Properties.Resources.frmMain_SendingExceptionInfo, lSenderInfo))
							{
								System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.frmMain_ReportInfoSucessfullySent, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
							}
							else
							{
								System.Windows.Forms.MessageBox.Show(Zendavio.Phobo.Program.MainForm, Zendavio.Phobo.Properties.Resources.frmMain_ReportInfoNotSent, Zendavio.Controls.Properties.Resources.rsMessageBoxError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
							}
						}
					}
				}
			}
		}
	}
}
