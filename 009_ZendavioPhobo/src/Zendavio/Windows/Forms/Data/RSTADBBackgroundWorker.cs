/*
 * Extends the background worker with a per-worker database client. The constructor stores
 * connection parameters, and OnDoWork builds the DBClient unless AutoInitializeDBComponents is
 * false. Connect opens the connection with doubling retry waits, and OnRunWorkerCompleted
 * disconnects. DatabaseStatus holds readable text for each step. Connect goes through
 * DBClient.Connection without a null check, so InitializeDBComponents must have run first.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Zendavio.Common;
using Zendavio.Common.Data;

namespace Zendavio.Windows.Forms.Data
{
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RSTADBBackgroundWorker : RSTABackgroundWorker
    {
        /// <summary>
        /// Set to false before the worker starts in order to build the client later by calling
        /// InitializeDBComponents directly.
        /// </summary>
        public bool AutoInitializeDBComponents = true;
        private DBThreadDatabaseConnection fConnectionParams;
        private DBClient fDBClient;

        [WebStatus("DBStatus")]
        public string DatabaseStatus = "Disconnected";

        [WebStatus("DBDisplayName")]
        public string DatabaseDisplayName
        {
            get {
                return fConnectionParams.DisplayName;
            }
        }

        public RSTADBBackgroundWorker(Control aCreatorControl, DBThreadDatabaseConnection aConnectionParams)
            : base(aCreatorControl)
        {
            fConnectionParams = aConnectionParams;
            // An unnamed connection takes the concrete worker type's name, so an RDownloadWorker
            // shows as "RDownloadWorker".
            if (string.IsNullOrEmpty(fConnectionParams.DisplayName))
                fConnectionParams.DisplayName = this.GetType().Name;
        }

        public DBClient DBClient
        {
            get
            {
                return fDBClient;
            }
        }

        public DBThreadDatabaseConnection ConnectionParams
        {
            get
            {
                return fConnectionParams;
            }
        }

        private void RetryConnect(ref int aRetryTime)
        {
            // The wait is shown in whole seconds, from integer division of the milliseconds.
            DatabaseStatus = string.Format("Connecting to database {0} has failed, retry in {1} seconds", DBClient.Connection.DatabaseName, aRetryTime / 1000);
            Thread.Sleep(aRetryTime);
            // Each failed attempt doubles the wait: 1000, 2000, 4000, 8000 ms and so on.
            aRetryTime = aRetryTime * 2;
        }

        public void CheckTerminated()
        {
            // Throws rather than returns, so work code calling it unwinds out of the worker;
            // Connect calls it before each attempt, so a cancel ends the retry loop.
            if (CancellationPending)
                throw new ExceptionNoLog("Thread cancelled");
        }

        public void Connect()
        {
            bool ok = false;
            int lTime = 1000;
            DatabaseStatus = string.Format("Connecting to database {0}", DBClient.Connection.DatabaseName);
            ApplicationLog.Log("Connecting to database, thread {0}", this.GetType().Name);
            while (!ok)
            {
                CheckTerminated();
                try
                {
                    DBClient.Connection.Connect();
                    ok = true;
                    DatabaseStatus = string.Format("Connected to database {0}", DBClient.Connection.DatabaseName);
                }
                catch (Exception ex)
                {
                    // Only exceptions for which HandleConnectionException returns true lead to a
                    // wait and retry; any other is rethrown to the caller of Connect.
                    if (DBClient.Connection.HandleConnectionException(ex))
                        RetryConnect(ref lTime);
                    else
                        throw;
                }
            }
        }

        public void Disconnect()
        {
            try
            {
                // Nothing to close when the client was never built, for example when automatic
                // initialization was turned off and never done by hand.
                if (DBClient == null)
                    return;
                DBClient.Connection.Disconnect();
                DatabaseStatus = "Disconnected";
            }
            catch (Exception ex)
            {
                DatabaseStatus = ex.Message;
                // The message always goes into DatabaseStatus, but it is logged only when
                // CheckException does not accept it under ReadingInBackground.
                if (!fDBClient.Connection.CheckException(ex, DBConnectionIgnoreExceptions.ReadingInBackground))
                    ApplicationLog.LogException(ex);
            }
        }

        public virtual void InitializeDBComponents()
        {
            DBDatabaseDescription dbdesc;
            // An empty description name gives the client no database description (null).
            if (StringUtils.IsEmptyStr(ConnectionParams.DescriptionName))
                dbdesc = null;
            else
                dbdesc = DBDatabaseDescription.DescriptionForDatabase(ConnectionParams.DescriptionName);
            fDBClient = new DBClient(fConnectionParams, dbdesc);
            DBClient.ThreadDBClient = fDBClient; //so DBObject and other DBClient objects work
        }

        protected override void OnDoWork(System.ComponentModel.DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            // Runs after base.OnDoWork; subclasses that call base first, as the delegate workers
            // do, find DBClient built when their own code runs.
            if (AutoInitializeDBComponents)
                InitializeDBComponents();
        }

        protected override void OnRunWorkerCompleted(System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            base.OnRunWorkerCompleted(e);
            // Runs after the base completion handling; Disconnect catches its own exceptions.
            Disconnect();
        }
    }
}
