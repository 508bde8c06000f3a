using System;
using System.ComponentModel;
using System.Data.SqlClient;

//
// Цей файл містить оголошення типів, необхідних для роботи з БД
// в тлі, а саме: RDBBackgroundWorker, DBThreadDatabaseConnection
// тощо.
//
namespace Zendavio.Common.Data
{
    /// <summary>
    /// Параметри підключення до бази даних для фонових потоків. Структура 
    /// зберігається в полі RDBBackgroundWorker.ConnectionParams фонового
    /// потоку, який працює з базою даних.
    /// </summary>
    public struct DBThreadDatabaseConnection
    {
        /// <summary>
        /// Рядок підключення до бази даних.
        /// </summary>
        public string ConnectionString;

        /// <summary>
        /// Назва бази даних.
        /// </summary>
        public string DatabaseName;

        /// <summary>
        /// Платформа бази даних.
        /// </summary>
        public DBPlatform DatabasePlatform;

        /// <summary>
        /// Назва підключення для відображення у
        /// елементах інтерфейсу
        /// </summary>
        public string DisplayName;

        /// <summary>
        /// Назва опису бази даних, який містить формати 
        /// даних бази даних 
        /// </summary>
        public string DescriptionName;

        public DBThreadDatabaseConnection(string aConnectionString,
            string aDatabaseName,
            string aDatabasePlatform,
            string aDisplayName,
            string aDescriptionName)
        {
            ConnectionString = aConnectionString;
            DatabaseName = aDatabaseName;
            // The platform text is converted once, when the struct is built.
            DatabasePlatform = DBConsts.PlatformFromText(aDatabasePlatform);
            DisplayName = aDisplayName;
            DescriptionName = aDescriptionName;
        }
    }

    public abstract class BaseDBThread : BaseThread
    {
        [WebStatusAttribute("DBStatus")]
        public string DatabaseStatus = "Disconnected";

        DBThreadDatabaseConnection fConnectionParams;
        DBClient fDBClient;

        public BaseDBThread(
            DBThreadDatabaseConnection aConnectionParams)
            : base()
        {
            fConnectionParams = aConnectionParams;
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

        protected override void BeforeRun()
        {
            // We don't supply the ObjectUserName and ObjectTerminal
            // parameters for the DBClient constructor since they 
            // provide the username and terminal values for the Views
            // interface. Also we don't supply the LTypes, because 
            // the only purpose of these variables is to provide
            // access to lookup values from views.
            DBDatabaseDescription description =
                StringUtils.IsEmptyStr(ConnectionParams.DescriptionName) ?
                                       null : 
                                       DBDatabaseDescription.DescriptionForDatabase(ConnectionParams.DescriptionName);

            // The client is created inside the worker thread and stored as that thread's
            // ThreadDBClient. Connect and Disconnect both rely on it, so they must not be called
            // before BeforeRun.
            fDBClient = new DBClient(fConnectionParams, description);

            Zendavio.Common.Data.DBClient.ThreadDBClient = fDBClient;
        }

        protected virtual void AfterConnect()
        {
        }

        protected override void AfterRun()
        {
            // Disconnect from server
            Disconnect();
        }

        /// <summary>
        /// The wait doubles after each failure: 1, 2, 4, 8 seconds and so on, with no upper limit.
        /// The wait uses Event, so signalling it ends the delay early. The doubling overflows int
        /// after about 31 retries.
        /// </summary>
        void RetryConnect(ref int aRetryTime)
        {
            DatabaseStatus = string.Format("Connecting to database {0} has failed, retry in {1} seconds", DBClient.Connection.DatabaseName, aRetryTime / 1000);
            Event.WaitOne(aRetryTime, false);
            aRetryTime *= 2;
        }

        /// <summary>
        /// Where exception log handling with database reconnect to 
        /// make sure the log contains what really happened.
        /// </summary>
        public void CheckExceptionWithReconnect(Exception e, bool aLog)
        {
            // Check connection is alive to suppress logging obsolete errors
            if (fDBClient.Connection.CheckException(e, 2))
            {
                Disconnect();
                Connect();
            }
            else
            {
                if (aLog)
                {
                    ApplicationLog.LogException(e);
                }
            }
        }

        public void CheckExceptionWithReconnect(Exception e)
        {
            CheckExceptionWithReconnect(e, true);
        }

        /// <summary>
        /// Database connect
        /// </summary>
        public void Connect()
        {
            bool success = false;
            int retryTime = 1000;

            DatabaseStatus = string.Format("Connecting to database {0}", DBClient.Connection.DatabaseName);
            ApplicationLog.Log("Connecting to database, thread {0}", GetType().Name);

            // Connecting is retried until it succeeds. Only CheckTerminated or an error that
            // HandleConnectionException rejects ends the loop.
            while (!success)
            {
                CheckTerminated();

                try
                {
                    DBClient.Connection.Connect();

                    // Do additional setup after successful connect. If AfterConnect throws, the
                    // error goes through the same handling as a connect failure and may cause
                    // another connect attempt.
                    AfterConnect();
                    success = true;

                    DatabaseStatus = string.Format("Connected to database {0}", DBClient.Connection.DatabaseName);
                }
                catch (Exception e)
                {
                    if (DBClient.Connection.HandleConnectionException(e))
                    {
                        // An AfterConnect failure leaves the connection open; it is closed before the next attempt.
                        Disconnect();
                        RetryConnect(ref retryTime);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Database disconnect
        /// </summary>
        public void Disconnect()
        {
            try
            {
                DBClient.Connection.Disconnect();
                DatabaseStatus = "Disconnected";
            }
            catch (Exception e)
            {
                DatabaseStatus = e.Message;
                // A disconnect error caused by an already broken connection is shown in the status
                // but not logged.
                if (!fDBClient.Connection.CheckException(e, 2))
                {
                    ApplicationLog.LogException(e);
                }
            }
        }

        [WebStatusAttribute("DBDisplayName")]
        public string DatabaseDisplayName
        {
            get
            {
                return fConnectionParams.DisplayName;
            }
        }
    }

    /// <summary>
    /// BackgroundWorker-подібна реалізація роботи з базою даних.
    /// Клас розширює RBackgroundWorker і виконує усталену
    /// для Робо схему роботи, а саме:
    /// 
    /// 1) OnDoWork: ініціалізується поле fDBClient 
    ///              використовуючи структуру полів ConnectionParams.
    /// 
    /// 2) OnRunWorkerCompleted: викликає Disconnect() для коректного
    ///                          завершення локального підключення до бази.
    /// </summary>
    [DesignerCategory("code")]
    public class RDBBackgroundWorker : RBackgroundWorker
    {
        /// <summary>
        /// Поточний статус фонового процесу, для
        /// відображення в Web-інтерфейсі.
        /// </summary>
        [WebStatusAttribute("DBStatus")]
        public string DatabaseStatus = "Disconnected";

        /// <summary>
        /// Определяет логику поведения инициализации жизненного цикла при выполнении воркера.
        /// &lt;p&gt;Если значение параметра равно &lt;code&gt;true&lt;/code&gt;(&lt;c&gt;Default&lt;/c&gt;), 
        /// делегат &lt;code&gt;InitializeDBComponents()&lt;/code&gt; выполняется при событии &lt;code&gt;OnDoWork&lt;/code&gt;,
        /// иначе установка соединения и инициализация клиента по работе с БД выполняется в пользовательском методе/обработчике события.
        /// </summary>
        public bool AutoInitializeDBComponents = true;

        DBThreadDatabaseConnection fConnectionParams;
        DBClient fDBClient;

        /// <summary>
        /// Конструктор фонового потоку роботи з базою даних.
        /// </summary>
        /// <param name="aConnectionParams"></param>
        public RDBBackgroundWorker(DBThreadDatabaseConnection aConnectionParams) : base()
        {
            // Ініціалізуємо ConnectionParams
            fConnectionParams = aConnectionParams;
            // An empty display name falls back to the worker's type name, so the status page
            // always has a label.
            if (string.IsNullOrEmpty(fConnectionParams.DisplayName))
            {
                fConnectionParams.DisplayName = GetType().Name;
            }
        }

        /// <summary>
        /// DBClient, сконструйований для роботи цього потоку
        /// </summary>
        public DBClient DBClient
        {
            get
            {
                return fDBClient;
            }
        }

        /// <summary>
        /// Параметри підключення з потоку, переданого як аргумент
        /// конструктору.
        /// </summary>
        public DBThreadDatabaseConnection ConnectionParams
        {
            get
            {
                return fConnectionParams;
            }
        }

        /// <summary>
        /// This is a blocking sleep that cancellation cannot interrupt. The delay doubles from 1
        /// second each time, just as in BaseDBThread.
        /// </summary>
        void RetryConnect(ref int aRetryTime)
        {
            DatabaseStatus = string.Format("Connecting to database {0} has failed, retry in {1} seconds", DBClient.Connection.DatabaseName, aRetryTime / 1000);
            System.Threading.Thread.Sleep(aRetryTime);
            aRetryTime *= 2;
        }

        /// <summary>
        /// Checks if this thread is not cancelled.
        /// </summary>
        public void CheckTerminated()
        {
            // Throws ExceptionNoLog, so cancelling stops Connect's retry loop without writing to
            // the log.
            if (CancellationPending)
            {
                throw new ExceptionNoLog("Thread cancelled");
            }
        }

        /// <summary>
        /// Database connect
        /// </summary>
        public void Connect()
        {
            bool success = false;
            int retryTime = 1000;

            DatabaseStatus = string.Format("Connecting to database {0}", DBClient.Connection.DatabaseName);
            ApplicationLog.Log("Connecting to database, thread {0}", GetType().Name);

            while (!success)
            {
                CheckTerminated();

                try
                {
                    DBClient.Connection.Connect();
                    success = true;
                    DatabaseStatus = string.Format("Connected to database {0}", DBClient.Connection.DatabaseName);

                }
                catch (Exception e)
                {
                    if (DBClient.Connection.HandleConnectionException(e))
                    {
                        RetryConnect(ref retryTime);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Database disconnect
        /// </summary>
        public void Disconnect()
        {
            try
            {
                // The null check exists because with AutoInitializeDBComponents false the client
                // may never have been created, and completion still calls Disconnect.
                if (DBClient == null)
                    return;
                DBClient.Connection.Disconnect();
                DatabaseStatus = "Disconnected";
            }
            catch (Exception e)
            {
                DatabaseStatus = e.Message;
                if (!fDBClient.Connection.CheckException(e, 2))
                {
                    ApplicationLog.LogException(e);
                }
            }
        }

        /// <summary>
        /// Логика автоматизированной инициализации обьектов и подключения, объявлена как виртуальный метод.
        /// Переопределить здесь и вызывать из пользовательских обработчиков,указывая <code>AutoInitializeDBComponents=false</code>.
        /// </summary>
        public virtual void InitializeDBComponents()
        {
            // We don't supply the ObjectUserName and ObjectTerminal
            // parameters for the DBClient constructor since they 
            // provide the username and terminal values for the Views
            // interface. Also we don't supply the LTypes, because 
            // the only purpose of these variables is to provide
            // access to lookup values from views.
            DBDatabaseDescription description =
                StringUtils.IsEmptyStr(ConnectionParams.DescriptionName) ?
                                       null :
                                       DBDatabaseDescription.DescriptionForDatabase(ConnectionParams.DescriptionName);

            // InitializeDBComponents runs on the worker thread inside OnDoWork, so ThreadDBClient
            // is bound to that thread.
            fDBClient = new DBClient(fConnectionParams, description);

            Zendavio.Common.Data.DBClient.ThreadDBClient = fDBClient;
        }

        /// <summary>
        /// Метод-обработчик события OnDoWork.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            // When this is false, the handler must call InitializeDBComponents itself before using
            // DBClient or Connect.
            if (AutoInitializeDBComponents)
            {
                InitializeDBComponents();
            }
        }

        /// <summary>
        /// Метод-обработчик события OnRunWorkerCompleted.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            // Disconnect runs in the completed handler, not on the worker thread that created the
            // client.
            base.OnRunWorkerCompleted(e);

            // Disconnect from server
            Disconnect();
        }

        [WebStatusAttribute("DBDisplayName")]
        public string DatabaseDisplayName
        {
            get
            {
                return fConnectionParams.DisplayName;
            }
        }
    }

    /// <summary>
    /// Обёртка для универсального обработчика запросов 
    /// к базе данных в объекте &lt;code&gt;RDBBackgroundWorker&lt;/code&gt;.
    /// </summary>
    /// <param name="aWorker"></param>
    /// <returns></returns>
    public delegate bool RDBDelegateWorkerDelegate(RDBDelegateWorker aWorker);

    /// <summary>
    /// Обёртка для универсального обработчика запросов 
    /// к базе данных в объекте &lt;code&gt;RDBBackgroundWorker&lt;/code&gt;.
    /// </summary>
    [DesignerCategory("code")]
    public class RDBDelegateWorker : RDBBackgroundWorker
    {
        private RDBDelegateWorkerDelegate fDelegate;

        /// <summary>
        /// Конструктор обёртки.
        /// </summary>
        /// <param name="aConnectionParams"></param>
        /// <param name="aDelegate"></param>
        public RDBDelegateWorker(DBThreadDatabaseConnection aConnectionParams, RDBDelegateWorkerDelegate aDelegate)
            : base(aConnectionParams)
        {
            this.WorkerReportsProgress = false;
            this.WorkerSupportsCancellation = true;
            fDelegate = aDelegate;
        }

        /// <summary>
        /// The base call runs first, so the client exists before the delegate runs. The delegate
        /// must call Connect itself, because OnDoWork only creates the client. Its boolean result
        /// becomes e.Result.
        /// </summary>
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            e.Result = fDelegate.Invoke(this);
        }
    }
}
