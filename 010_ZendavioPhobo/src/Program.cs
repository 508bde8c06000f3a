/*
 * Starts the desktop application and manages its two image worker threads. Main registers error
 * handlers, shows the splash screen, waits for exclusive access to the user database file and sets
 * the UI culture. It then upgrades or seeds the database, installs any pending update package and
 * starts the web access thread. Finally it calls RunSheet, which starts the workers, runs the main
 * form's message loop and stops everything on exit. ProcessingThreads holds the copy and thumbs
 * thread pair behind one lock and relays their progress to subscribers as static events.
 */
using System;
using System.Windows.Forms;
using Zendavio.Common;
using Zendavio.Phobo.Properties;
using DevExpress.LookAndFeel;
using Zendavio.Phobo.Replication;
using Zendavio.Common.Data;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Threading;
using System.Globalization;

namespace Zendavio.Phobo
{
    static class ProcessingThreads
    {
        /// <summary>
        /// Serializes start, stop and wakeup, so a wakeup cannot touch a thread while StopThreads
        /// is tearing it down.
        /// </summary>
        private static readonly object lockObject = new object();

        #region Public Events

        public static event ThreadProcessingCopyRemainingNotify CopyRemaining;

        public static event ThreadProcessingThumbsRemainingNotify ThumbRemaining;

        public static event ThreadProcessingThumbsNewItemNotify ThumbCreated;

        public static event EventHandler ThumbCreationFinished;
        #endregion Public Events

        #region Private Properties

        /// <summary>
        /// The current pair; null before StartThreads and after StopThreads.
        /// </summary>
        private static ThreadProcessingCopy copy = null;

        private static ThreadProcessingThumbs thumbs = null;
        #endregion Private Properties

        #region Internal Methods

        /// <summary>
        /// Each On method invokes its event directly on the worker thread that calls it, so
        /// handlers that touch controls must marshal to the UI thread themselves. With no
        /// subscribers the call does nothing.
        /// </summary>
        internal static void OnCopyRemaining(ThreadProcessingCopy aSender, int aRemaining)
        {
            if (CopyRemaining != null)
                CopyRemaining(aSender, aRemaining);
        }

        internal static void OnThumbCreated(ThreadProcessingThumbs aSender, int aOimID)
        {
            if (ThumbCreated != null)
                ThumbCreated(aSender, aOimID);
        }

        internal static void OnThumbCreationFinished(ThreadProcessingThumbs aSender)
        {
            if (ThumbCreationFinished != null)
            {
                ThumbCreationFinished(aSender, new EventArgs());
            }
        }

        internal static void OnThumbRemaining(ThreadProcessingThumbs aSender, int aRemaining)
        {
            if (ThumbRemaining != null)
                ThumbRemaining(aSender, aRemaining);
        }
        #endregion Internal Methods
        #region Public Methods

        /// <summary>
        /// thumbs is built first because the copy thread holds a reference to it to wake it after
        /// each cached copy. Both threads run under the same identity.
        /// </summary>
        public static void StartThreads(Identity aUserIdentity)
        {
            lock (lockObject)
            {
                thumbs = new ThreadProcessingThumbs(aUserIdentity);
                copy = new ThreadProcessingCopy(aUserIdentity, thumbs);
                copy.Start();
                thumbs.Start();
            }
        }

        /// <summary>
        /// Copy is stopped before thumbs, so no copy pass is left to set the thumbs Event while it
        /// shuts down. Each field is nulled afterwards, which turns later Wakeup calls into no-ops
        /// and makes a repeated StopThreads do nothing.
        /// </summary>
        public static void StopThreads()
        {
            lock (lockObject)
            {
                if (copy != null)
                {
                    copy.Terminate();
                    copy.WaitFor();
                    copy = null;
                }

                if (thumbs != null)
                {
                    thumbs.Terminate();
                    thumbs.WaitFor();
                    thumbs = null;
                }
            }
        }

        /// <summary>
        /// Setting the Event releases a copy thread blocked in WaitOne so it starts another pass.
        /// The call does nothing when the threads are not running.
        /// </summary>
        public static void WakeupCopyThread()
        {
            lock (lockObject)
            {
                if (copy != null)
                    copy.Event.Set();
            }
        }

        public static void WakeupThumbsThread()
        {
            lock (lockObject)
            {
                if (thumbs != null)
                    thumbs.Event.Set();
            }
        }
        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Read without the lock; returns null when the threads are not running.
        /// </summary>
        public static ThreadProcessingCopy Copy
        {
            get { return copy; }
        }

        public static ThreadProcessingThumbs Thumbs
        {
            get { return thumbs; }
        }
        #endregion Public Properties
    }

    static partial class Program
    {
        #region Static Methods
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ApplicationLog.Log("Application starting");

            try
            {
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // From here on the splash screen is reached through FormSplashScreen.Instance, and
                // each start-up stage updates its Message.
                new FormSplashScreen().Show();
                FormSplashScreen.Instance.Message = Resources.Program_LoadingSkins;
                DevExpress.Skins.SkinManager.Default.RegisterAssembly(System.Reflection.Assembly.GetAssembly(typeof(DevExpress.UserSkins.Zendavio.Phobo)));

                FormSplashScreen.Instance.Message = Resources.Program_ReadingConfiguration;
                Config.Initialize();

                // Cekani na databazi - pokud existuje konfiguracni soubor Config.xml, ale fyzicka databaze neni dostupna 

                int timeoutCounter = 15; // 15 vterin
                // Retries once a second. The counter starts at 15, and each failed check
                // decrements it and shows the new value (14, 13, …). The fifteenth failed check
                // takes it to 0 and ends the process with exit code 0, after 14 one-second waits.
                while (!CanOpenDatabase())
                {
                    if (--timeoutCounter == 0)
                    {
                        Application.Exit();
                        Environment.Exit(0);
                    }

                    FormSplashScreen.Instance.Message = String.Format(Resources.Program_WaitingForDatabase, timeoutCounter);
                    System.Threading.Thread.Sleep(1000);
                }

                // Without an installation record the UI culture becomes cs-CZ, while a null
                // DefaultCulture leaves the thread's culture unchanged. Only CurrentUICulture is
                // set, so number and date formatting keep the system CurrentCulture.
                string culture = Phobo.Config.Local.Installation == null ? "cs-CZ" : Phobo.Config.Local.Installation.DefaultCulture;
                if (culture != null)
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(culture);
                    ApplicationLog.Log("UICulture for current thread set to {0}, CurrentCulture is {1}", System.Threading.Thread.CurrentThread.CurrentUICulture.Name, System.Threading.Thread.CurrentThread.CurrentCulture.Name);
                }
                
                FormSplashScreen.Instance.Message = Resources.Program_InitializingDataAccess;
                DataCommon.Initialize();

                try
                {
                    // NeedsUpgrade is checked before either client connects, so both connect to
                    // the upgraded schema.
                    if (DataCommon.DBClient.Connection.NeedsUpgrade)
                    {
                        FormSplashScreen.Instance.Message = Resources.Program_Upgrading;
                        UpgradeDatabase();
                    }

                    DataCommon.DBClient.Connection.Connect();
                    DataCommon.DBClientForImages.Connection.Connect();

                    // A database with no recorded release is treated as new and is seeded from
                    // basedata.zip in the central config directory. If that file is missing, the
                    // application shows an error and exits.
                    if (!DataCommon.CurrentRelease.HasValue)
                    {
                        FormSplashScreen.Instance.Message = Resources.Program_FirstDBInitialization;
                        string basedataZipFilename = Path.Combine(Phobo.Config.CentralConfigDirectory, "basedata.zip");
                        if (File.Exists(basedataZipFilename))
                        {
                            ReplicationPackage.Install(basedataZipFilename, DataCommon.DBClient.Connection);
                        }
                        else
                        {
                            FormSplashScreen.Instance.Close();
                            MessageBox.Show(Resources.Program_MissingBasedataZip, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Application.Exit();
                            Environment.Exit(0);
                        }                        
                    }

                    // A basedata.zip left in the updater directory is a pending update. It is
                    // installed and cached data is cleared so nothing stale remains, and the
                    // directory is removed whether or not the install worked. A failed install is
                    // only reported, and start-up continues.
                    string updateZipFile = Path.Combine(Config.UpdaterPath, "basedata.zip");
                    if (File.Exists(updateZipFile))
                    {
                        try
                        {
                            FormSplashScreen.Instance.Message = Resources.Program_InstallingUpdates;
                            ReplicationPackage.Install(updateZipFile, DataCommon.DBClient.Connection);
                            DataCommon.ClearCache();
                        }
                        catch
                        {
                            MessageBox.Show(Resources.Program_DatabaseUpdateFailed);
                        }
                        finally
                        {
                            try
                            {
                                Directory.Delete(Config.UpdaterPath, true);
                            }
                            catch (IOException)
                            {
                                //A file in the directory is still open, directory is deleted on a later start
                            }
                            catch (UnauthorizedAccessException)
                            { 
                                //Directory is probably in use, try again later or if Updater has aborted install, 
                                //directory must be deleted manually by user
                            }
                        }
                    }
                    FormSplashScreen.Instance.Message = Resources.Program_InitializingEnvironment;
                    Config.UserIdentity = Config.TryGetStartupIdentity();

                    ImageProcessing.Init();

                    //Order validation failed.
                    WebAccessThread.OrderValidationFailed += PublicationOrderValidationFailed;

                    // The later version's workers reach the web service Central.cfg names, as the
                    // web access thread does.
                    Zendavio.LorsaVan.WebSvcInterface.WebServiceURL = Config.Central.WebService.Url;

                    // Start Web Access Thread
                    WebAccessThread.StartInstance();

                    // The web access thread is stopped when the main form closes or fails. The
                    // database connection is closed after that, by the outer finally.
                    try
                    {
                        RunSheet();
                    }
                    finally
                    {
                        WebAccessThread.Stop();
                    }
                }
                finally
                {
                    DataCommon.CloseConnection();
                }
            }
            catch (Exception error)
            {
                // Guards against a failure that happens before a splash screen instance exists.
                if (FormSplashScreen.Instance != null)
                    FormSplashScreen.Instance.Close();

                ApplicationLog.LogAndShowException(error);
            }
        }

        /// <summary>
        /// Zobrazí uzivateli zpravu, že jeho modifikované objednávky pro dodavatelskou publikaci byly zrušeny 
        /// z důvodu, že publikace obsahuje produkty, kterým již došly zásoby.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void PublicationOrderValidationFailed(object sender, OrderValidationFailedArgs e)
        {
            MessageBox.Show(String.Format(Resources.Program_PublicationModifiedOrdersCanceled,e.PublicationName), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// This is last step of running application. Loading phobo sheet and processing messages from users. Starts processing thread 
        /// for working with images. When phobo sheet is closed --> closing the application.
        /// </summary>
        static void RunSheet()
        {
            // The workers start only once the form exists. They are stopped in finally, even if
            // Application.Run throws, before the form is disposed.
            using (PhoboSheet sheet = new PhoboSheet())
            {
                ProcessingThreads.StartThreads(Config.UserIdentity);
                try
                {
                    Application.Run(sheet);
                }
                finally
                {
                    ProcessingThreads.StopThreads();
                }
            }
        }

        static void UpgradeDatabase()
        {
            try
            {
                // Builds a unique temp folder named by a new GUID and ending with a separator. The
                // hotfix archive is written there as "hotfix" and unzipped beside it.
                string tempDir = String.Format("{0}{1}{2}{1}", Path.GetTempPath(), Path.DirectorySeparatorChar, Guid.NewGuid());
                Directory.CreateDirectory(tempDir);

                try
                {
                    using (Stream upgradeStream = DataCommon.DBClient.Connection.DatabaseDescription.GetHotfixArchiveStream())
                    {
                        string upgradeFile = tempDir + Path.DirectorySeparatorChar + "hotfix";
                        using (Stream of = File.Create(upgradeFile))
                        {
                            BinaryReader br = new BinaryReader(upgradeStream);
                            BinaryWriter bw = new BinaryWriter(of);
                            // Copies the whole archive in a single block sized from the stream's
                            // Length.
                            bw.Write(br.ReadBytes((int)upgradeStream.Length));
                            bw.Flush();
                            bw.Close();
                            br.Close();

                            FastZip fz = new FastZip();
                            fz.ExtractZip(upgradeFile, tempDir, string.Empty);
                        }
                    }

                    // The extracted folder is handed to the connection's upgrade. The finally
                    // deletes it with all its files, even when extraction or the upgrade fails.
                    DataCommon.DBClient.Connection.UpgradeDatabase(tempDir);
                }
                finally
                {
                    Directory.Delete(tempDir, true);
                }
            }
            catch (Exception e)
            {
                // Logged here, then rethrown so that Main's outer catch closes the splash screen
                // and shows the error.
                ApplicationLog.LogException(e);
                throw;
            }
        }


        /// <summary>
        /// zkusí otevřít databázi => true - pokud lze databázi otevřít
        /// </summary>
        /// <returns></returns>
        static bool CanOpenDatabase()
        {
            bool canOpen = false;
            string connectionString = Config.UserDatabaseFileName;

            try
            {
                // Opening with FileShare.None succeeds only when no other process has the file
                // open. FileNotFoundException derives from IOException, so a missing file also
                // returns false, while any other exception propagates to Main.
                using (File.Open(connectionString,FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    canOpen = true;
                }
            }
            catch (IOException)
            {
                /* soubor je otevřen mimo phobo */
            }

            return canOpen;
        }

        /// <summary>
        /// Zpracuj chybu vlákna
        /// </summary>
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ApplicationLog.LogException(e.Exception);

            // In a non-interactive session the exception is only logged.
            if (SystemInformation.UserInteractive)
            {
                DialogResult result = DialogResult.Cancel;

                // If the exception dialog itself throws, a plain fatal-error box is shown and the
                // process exits regardless.
                try
                {
                    result = ApplicationLog.ShowExceptionDialog(e.Exception);
                }
                catch
                {
                    try
                    {
                        MessageBox.Show(Resources.Program_FatalError, Resources.Program_FatalErrorLabel, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        Application.Exit();
                        Environment.Exit(0);
                    }
                }

                // Any result other than Abort lets the application keep running after the
                // exception has been logged.
                if (result == DialogResult.Abort)
                {
                    Application.Exit();
                    Environment.Exit(0);
                }
            }
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Only logs the exception; the runtime still ends the process as it would without this
            // handler.
            ApplicationLog.LogException((Exception)e.ExceptionObject);
        }
        #endregion Static Methods
    }
}
