using Zendavio.Common;
using Zendavio.Common.Data;
using System.Threading;

namespace Zendavio.Phobo
{
    /// <summary>
    /// Base for worker threads that each open their own database connection in BeforeRun and close
    /// it in AfterRun, so no connection is shared across threads.
    /// </summary>
    public abstract class WinFormsDBThread : BaseThread
    {

        private DBClient dbComponents;

        private readonly SynchronizationContext syncContext;

        #region Public Methods

        public WinFormsDBThread()
        {
            // Captured on the constructing thread; when that is the UI thread this context lets
            // workers post back to it. It is null if no context was current at construction.
            syncContext = SynchronizationContext.Current;
            // A background thread does not keep the process alive once the main window closes.
            InternalThread.IsBackground = true;
        }

        /// <summary>
        /// Metoda, která se spustí po ukončení metody 'Run'.<br />
        /// Soucástí je i zrušení aktivních připojení
        /// </summary>
        protected override void AfterRun()
        {
            DBDisconnect();
        }

        /// <summary>
        /// Metoda, která se spustí před metodou 'Run'.<br />
        /// Nastaví se kontainer pro data vrstvu a navaže se spojení.
        /// </summary>
        protected override void BeforeRun()
        {
            // A fresh client per run, built from local configuration, so each thread connects to
            // the user database on its own.
            dbComponents = new DBClient(new DBThreadDatabaseConnection
                                                    {
                                                        ConnectionString = Config.Local.Database.ConnectionString,
                                                        DatabasePlatform = DBConsts.PlatformFromText(Config.Local.Database.DatabaseType),
                                                        DatabaseName = Config.UserDatabaseFileName,
                                                    },
                                        DBDatabaseDescription.DescriptionForDatabase("Phobo"));

            // Připojíme se
            DBConnect();
        }

        /// <summary>
        /// Valid only after BeforeRun has created the client; before that the field is null.
        /// </summary>
        public void DBConnect()
        {
            dbComponents.Connection.Connect();
        }

        public void DBDisconnect()
        {
            dbComponents.Connection.Disconnect();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Databázové komponenty pro data vrstvu
        /// </summary>
        public DBClient DBComponents
        {
            get { return dbComponents; }
        }

        public SynchronizationContext SyncContext
        {
            get
            {
                return syncContext;
            }
        }

        #endregion Public Properties
    }
}
