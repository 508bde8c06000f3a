/*
 * Runs a database-connected background loop. On each pass it queries the images waiting to be
 * copied and loads them as copy tasks into one reusable NetTransferJob. It processes those tasks
 * and then wakes the thumb thread so new copies get thumbnails. While running it registers itself
 * as ImageProcessing.CopyThread and clears that on exit. Between passes it blocks until the base
 * class Event or WakeUpEvent is signalled, and Status is overwritten at each step.
 */
using System;
using Zendavio.Common.Data;
using Zendavio.Common.NetTransfer;
using Zendavio.Common;
using ApplicationConfig = Zendavio.Phobo.Config;
using System.Threading;
using System.Printing;
using System.Data;
using Zendavio.Phobo.BusLa;

namespace Zendavio.Phobo.BusLa
{
    public sealed class ThreadProcessingCopy : BaseDBThread
    {
        #region Private Variables

        private AutoResetEvent fWakeUpEvent;

        #endregion
		#region Private Properties

        public AutoResetEvent WakeUpEvent
        {
            get { return fWakeUpEvent; }
        }

		#endregion
        #region Constructors

        public ThreadProcessingCopy(DBThreadDatabaseConnection aConnectionParams) :
            base(aConnectionParams)
        {
			// Created unsignalled, so after a pass the loop sleeps until something calls Set on it
			// or the base Event fires.
			fWakeUpEvent = new AutoResetEvent(false);
            Start();
        }

		#endregion
        NetTransferJob fJob; 

		public string Status;
		
		#region Private Methods
		protected override void BeforeRun()
		{
			base.BeforeRun();
			// Publishing this instance through ImageProcessing lets other code reach it while it
			// runs; AfterRun sets it back to null.
			ImageProcessing.CopyThread = this;
			}

		protected override void AfterRun()
		{
			base.AfterRun();
			ImageProcessing.CopyThread = null;
			}


		protected override void Run()
		{
			Connect();

			fJob = new NetTransferJob();

			while (!Terminated)
			{
				try 
				{
					Status = "Scanning for pending copy tasks";
					if (PrepareCopyTasks()) 
					{
						Status = "Copying";
						// A false result skips the thumb wake-up and the wait, so the loop rescans
						// straight away.
						if (!fJob.ProcessTasks(this))
						{
							continue;
							}
						// first fire thumb thread
						ImageProcessing.WakeupThumbThread();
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

                // As an AutoResetEvent, WakeUpEvent resets when it releases this wait, so several
                // Set calls made during a pass lead to one further pass.
                WaitHandle.WaitAny(new WaitHandle[] { Event, WakeUpEvent });
				}
			Status = "Disconnecting";
			Disconnect();
			Status = "Terminated";
			}

		bool PrepareCopyTasks()
		{
			var lTable = new DataTable();
			DBClient.AssignQueryCommandText("SelectAllImagesToCopy");
			DBClient.Query.ExecuteDataTable(lTable);
			// The job is cleared before the empty check, so tasks from the previous pass never
			// survive into a pass that finds no rows.
			fJob.Clear();
			if (lTable.Rows.Count == 0) return false;
			ImageProcessingCopyTask lTask;
			foreach (DataRow lRow in lTable.Rows)
			{
				lTask = new ImageProcessingCopyTask(DBClient, (int)lRow["oimID"], 
					lRow["oimOriginFileName"].ToString());
				fJob.Tasks.Add(lTask);
				}
			return true;
			}

		#endregion
		}
}
