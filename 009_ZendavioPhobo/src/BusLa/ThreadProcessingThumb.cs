/*
 * Runs a database-connected background loop that builds a job of thumbnail tasks and processes it.
 * It raises ImageProcessing events when processing starts and when each task finishes or fails.
 * Tasks come from images flagged for thumb creation, from images whose thumbs must be recreated
 * for the configured sizes, and from per-publication checks of cached files against their state
 * and their recorded date, size and MD5. The first pass also removes hidden publications and
 * deleted offline images, together with their cached files. The thread registers itself as
 * ImageProcessing.ThumbThread while running and, between passes, waits on Event or WakeUpEvent.
 */
using System;
using Zendavio.Common.Data;
using Zendavio.Common.NetTransfer;
using Zendavio.Common;
using ApplicationConfig = Zendavio.Phobo.Config;
using System.IO;
using System.Threading;
using System.Printing;
using System.Data;
using Zendavio.Phobo.BusLa;
using Zendavio.SQL.Calroren;

namespace Zendavio.Phobo.BusLa
{
    public sealed class ThreadProcessingThumb : BaseDBThread
    {
        #region Private Variables

        private AutoResetEvent fWakeUpEvent;
        ImageProcessingJob fJob;
        SynchronizationContext fSyncContext;
        /// <summary>
        /// Starts false; set to true just before the one-time cleanup, so a cleanup that throws is
        /// not retried on later passes.
        /// </summary>
        bool fCleanUpDone;
		#endregion
		#region Private Properties

        public AutoResetEvent WakeUpEvent
        {
            get { return fWakeUpEvent; }
        }

		#endregion
        #region Constructors

        public ThreadProcessingThumb(DBThreadDatabaseConnection aConnectionParams,
            SynchronizationContext aSyncContext) :
            base(aConnectionParams)
        {
            fSyncContext = aSyncContext;
			fWakeUpEvent = new AutoResetEvent(false);
            Start();
        }

		#endregion
		public string Status;
		
		#region Private Methods
        protected override void BeforeRun()
        {
			base.BeforeRun();
			// Exposes this instance through ImageProcessing while Run executes; AfterRun resets it
			// to null.
			ImageProcessing.ThumbThread = this;
			}

		protected override void AfterRun()
		{
			base.AfterRun();
			ImageProcessing.ThumbThread = null;
			}


		protected override void Run()
		{
			Connect();

			fJob = new ImageProcessingJob();

			while (!Terminated)
			{
				try 
				{
					Status = "Scanning for pending thumb creation tasks";
					if (PrepareThumbTasks()) 
					{
						Status = "Creating thumbs";
						OnProcessingStarted();
						// A false result skips the wait, so the loop rescans immediately.
						if (!fJob.ProcessTasks(this))
						{
							continue;
							}
						}
					Status = "Idle";
					}
				catch (Exception e)
				{
					if (e is System.Threading.ThreadAbortException)
					{
						Status = "Thread aborted";
						}
					else
					{
						Status = "Error: " + e.Message;
						}
					CheckExceptionWithReconnect(e);
					}

                WaitHandle.WaitAny(new WaitHandle[] { Event, WakeUpEvent });
				}
			Status = "Disconnecting";
			Disconnect();
			Status = "Terminated";
			}

		void OnProcessingStarted()
		{
			// Raised only when a handler is attached, with this thread as the sender.
			if (ImageProcessing.ProcessingStarted != null)
			{
				ImageProcessing.ProcessingStarted(this, EventArgs.Empty);
				}
			}

		/// <summary>
		/// Turns a task's Finished event into TaskCreationFinished carrying the task's OimID; the
		/// sender is cast to ImageProcessingThumbTask because AddTask attaches this handler only to
		/// such tasks.
		/// </summary>
		void ThumbTask_Finished(object aSender, EventArgs e)
		{
			if (ImageProcessing.TaskCreationFinished != null)
			{
				ImageProcessing.TaskCreationFinished(aSender, new ImageProcessingTaskFinishedArgs((aSender as ImageProcessingThumbTask).OimID));
				}
			}


		private void ThumbTask_Failed(object aSender, TaskFailedArgs e)
		{
			if (ImageProcessing.TaskCreationFailed != null)
			{
				ImageProcessing.TaskCreationFailed(aSender, e);
				}
			}


		/// <summary>
		/// Every task is wired to both handlers before it joins the job, so each image reports its
		/// own success or failure.
		/// </summary>
		void AddTask(int aOimID, string aFileName)
		{
			ImageProcessingThumbTask lTask = new ImageProcessingThumbTask(DBClient, 
				aOimID, aFileName);
			lTask.Finished += new EventHandler(ThumbTask_Finished);
			lTask.Failed += new EventHandler<TaskFailedArgs>(ThumbTask_Failed);
			fJob.Tasks.Add(lTask);
			}

		bool PrepareThumbTasks()
		{
			// Clearing first means the return value reflects only tasks found in this pass.
			fJob.Clear();
			DataTable lTable = new DataTable();
			DBClient.AssignQueryCommandText("SelectAllImagesToThumbCreate");
			DBClient.Query.ExecuteDataTable(lTable);
			foreach (DataRow lRow in lTable.Rows)
			{
				AddTask((int)lRow["oimID"], lRow["oimFileName"].ToString());
				}
			// process fixed sized thumbs
			DBClient.AssignQueryCommandText("SelectAllImagesToThumbReCreate");
			// Recreate candidates are chosen relative to the configured normal and fixed thumb
			// sizes.
			DBClient.Query.Parameters.Add("ThumbSize", DBTypes.dbtInt, ApplicationConfig.GetThumbSize());
			DBClient.Query.Parameters.Add("ThumbSizeFixed", DBTypes.dbtInt, ApplicationConfig.GetThumbSizeFixed());
			DBClient.Query.ExecuteDataTable(lTable);
			foreach (DataRow lRow in lTable.Rows)
			{
				AddTask((int)lRow["oimID"], lRow["oimFileName"].ToString());
				}

			int[] lPubs = ImageProcessing.GetPublicationsToCheck();
			DataTable lImageTable = new DataTable();
			foreach (int lPubID in lPubs)
			{
				DBClient.AssignQueryCommandText("SelectImagesToCheck");
				DBClient.Query.Parameters.Add("pubID", lPubID);
				// lImageTable is shared by all publications and is read only after this loop ends.
				DBClient.Query.ExecuteDataTable(lImageTable, true, true);
				}

			foreach (DataRow lRow in lImageTable.Rows)
			{
				var lFileName = (string)lRow["oimFileName"];
				var lPubID = (int)lRow["pubID"];
				var lPicID = (int)lRow["picID"];
				var lOimID = (int)lRow["oimID"];

				var lOimState = (enOfflineImageState)(short)lRow["oimState"];
				var lFileDate = (DateTime)lRow["piCHiResFileDate"];
				var lFileSize = Convert.ToInt64(lRow["piCHiResFileSize"]);

				// A file missing from disk gets a task unless the image is being deleted or is in
				// ScheduleCache; for example, state Ok with no file yields a task, while
				// ScheduleCache with no file yields nothing. Either way the row ends here.
				if ((lOimState != enOfflineImageState.ScheduleDelete)&&
					(lOimState != enOfflineImageState.Deleted)&&
					(!File.Exists(lFileName)))
				{
					if (lOimState != enOfflineImageState.ScheduleCache)
					{
						AddTask(lOimID, lFileName);
						}
					continue;
					}

				// Files that exist are sorted by state: the listed in-progress, error and deletion
				// states are skipped, ScheduleCache always gets a task, and Ok gets one only when
				// ppgID is null. Any other state falls through to verification.
				switch (lOimState)
				{
					case enOfflineImageState.Deleted:
					case enOfflineImageState.ScheduleDelete:
					case enOfflineImageState.Error:
					case enOfflineImageState.Queued:
					case enOfflineImageState.Requested:
					case enOfflineImageState.Transferring:
						continue;
					case enOfflineImageState.ScheduleCache:
						AddTask(lOimID, lFileName);
						continue;
					case enOfflineImageState.Ok:
						if (lRow["ppgID"] == DBNull.Value)
						{
							AddTask(lOimID, lFileName);
							}
						continue;
					}

				// When the file no longer matches its recorded date and size, the MD5 decides: a
				// different hash queues a task, while an equal hash only stores the file's current
				// date and size.
				if (!FileUtils.VerifyFile(lFileName, lFileDate, lFileSize))
				{
					string lChecksum = (string)lRow["piCHiResMD5"];
					string lNewChecksum;
					lNewChecksum = FileUtils.CalculateFileHash(lFileName);
					if (lChecksum != lNewChecksum)
					{
						AddTask(lOimID, lFileName);
						}
					else
					{
						// Overwrites the locals with the file's current values, which the update
						// below stores for picID.
						FileUtils.SafeQueryFileInformation(lFileName, out lFileDate, out lFileSize);

						// update database

						DBClient.AssignQueryCommandText("UpdatePictureFileInfo");
						DBClient.Query.Parameters.Add("picID", lPicID);
						DBClient.Query.Parameters.Add("picHiResFileDate", lFileDate);
						DBClient.Query.Parameters.Add("picHiResFileSize", lFileSize);
						DBClient.Query.Execute();
						}
					}
				}
			// Runs once per thread lifetime. It uses the shared DatabaseAccess.DBClient rather
			// than this thread's DBClient.
			if (!fCleanUpDone)
			{
				fCleanUpDone = true;

				// Delete Hidden Publications

				DatabaseAccess.DBClient.AssignQueryCommandText("Select Hidden Publications");
				DataTable lHiddenTable = new DataTable();
				DatabaseAccess.DBClient.Query.ExecuteDataTable(lHiddenTable);
				foreach (DataRow lPublicationRow in lHiddenTable.Rows)
				{
					var lPubID = (int)lPublicationRow["pubID"];
					ApplicationLog.Log(String.Format("Deleting cached pictures of hidden publication {0}", lPubID));

					DatabaseAccess.DBClient.AssignQueryCommandText("Select Cached Publication Images");
					DatabaseAccess.DBClient.Query.Parameters.Add("pubID", lPubID);
					DataTable lFileTable = new DataTable();
					DatabaseAccess.DBClient.Query.ExecuteDataTable(lFileTable);
					foreach (DataRow lRow in lFileTable.Rows)
					{
						try
						{
							string lFileName = lRow["oimFileName"].ToString();
							ApplicationLog.Log(String.Format("Deleting cached file {0}", lFileName));
							// Each file is tried separately and errors are logged, so one failing
							// delete does not stop the rest.
							if (File.Exists(lFileName)) File.Delete(lFileName);
							}
						catch (Exception e)
						{
							ApplicationLog.Log(e.Message);
							}
						}

					ApplicationLog.Log(String.Format("Deleting hidden publication {0}", lPubID));
					try
					{
						// The publication row is deleted in a transaction; a failure is logged and
						// the "deleted" message is still written.
						DatabaseAccess.DBClient.Query.ExecuteInTransaction(() =>
							{
							DatabaseAccess.DBClient.AssignQueryCommandText("Delete Publication");
							DatabaseAccess.DBClient.Query.Parameters.Add("pubID", (int)lPublicationRow["pubID"]);
							DatabaseAccess.DBClient.Query.Execute();
							});
						}
					catch (Exception e)
					{
						ApplicationLog.LogException(e);
						}
					ApplicationLog.Log(String.Format("Hidden publication {0} deleted.", lPubID));
					}
				
				// Delete files and thumbs for deleted OIM's

				DatabaseAccess.DBClient.AssignQueryCommandText("Select Deleted OfflineImages");
				DataTable lOimTable = new DataTable();
				DatabaseAccess.DBClient.Query.ExecuteDataTable(lOimTable);
				// For each deleted offline image, its cached file is removed when the file-name
				// query returns a row; then the offline image, its thumbs and its picture are
				// deleted, in that order.
				foreach (DataRow lOimRow in lOimTable.Rows)
				{
					var lOimID = (int)lOimRow["oimID"];
					var lPicID = (int)lOimRow["picID"];

					DatabaseAccess.DBClient.AssignQueryCommandText("Select FileName to delete");
					DatabaseAccess.DBClient.Query.Parameters.Add("oimID", lOimID);
					DatabaseAccess.DBClient.Query.Execute(() =>
						{
						using (var lReader = DatabaseAccess.DBClient.Query.ExecuteReader())
						  {
						  if (lReader.Read())
						  {
						      var lFileName = lReader["oimFileName"].ToString();
						      try
						      {
						          ApplicationLog.Log(String.Format("Deleting cached file {0}", lFileName));
						          if (File.Exists(lFileName)) File.Delete(lFileName);
						          }
						      catch (Exception e)
						      {
						          ApplicationLog.Log(e.Message);
						          }
						      }
						  }
						});

					DatabaseAccess.DBClient.AssignQueryCommandText("Delete OfflineImage");
					DatabaseAccess.DBClient.Query.Parameters.Add("oimID", lOimID);
					DatabaseAccess.DBClient.Query.Execute();
					DatabaseAccess.DBClient.AssignQueryCommandText("Delete OfflineImage.PicThumbs");
					DatabaseAccess.DBClient.Query.Parameters.Add("picID", lPicID);
					DatabaseAccess.DBClient.Query.Execute();
					DatabaseAccess.DBClient.AssignQueryCommandText("Delete OfflineImage.Picture");
					DatabaseAccess.DBClient.Query.Parameters.Add("picID", lPicID);
					DatabaseAccess.DBClient.Query.Execute();
					}
				}

			// True only when some source added a task; cleanup work alone never makes the pass
			// report work to process.
			return fJob.Tasks.Count != 0;
			}

		#endregion
        #region LogSinks

        #endregion
		}
}
