using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using System.ComponentModel;

using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Common.NetTransfer;
using Zendavio.Windows.Forms.Data;

using Zendavio.LorsaVan;
using Remote = Zendavio.LorsaVan;
using Zendavio.Phobo.BusLa.Properties;


namespace Zendavio.Phobo.BusLa
{
    /// <summary>
    /// Hlavní pracovní třída pro upload publikací na server. Dědí ze třídy RSTADBBackgroundWorker,
    /// která umožňuje běh v hlavním vlákně. Operace s databází jsou řízeny ve hlavním vlákně.
    /// Metoda OnDoWork probíhá v hlavním vlákně.
    /// </summary>
    public class PublicationUploadWorker : RSTADBBackgroundWorker
    {
        /// <summary>
        /// fJob is reused across publications; PrepareUploadJob clears its tasks before each
        /// publication is queued.
        /// </summary>
        private NetTransferJob fJob;
        private DateTime fUploadStartTime;
        private int fPublicationIndex;
        private string fPublicationName;
        private int fPublicationCount;
        /// <summary>
        /// Count and size of images uploaded in earlier runs, added to the live job figures so the
        /// reported totals cover the whole publication.
        /// </summary>
        private int fAlreadyUploadedCount;
        private Int64 fAlreadyUploadedSize;
        /// <summary>
        /// Incremented only in UploadTask_Finished, so it trails the running task by one; the
        /// progress handler uses it to pick the current task and its file name.
        /// </summary>
        private int fFilesCompleted;

        /// <summary>
        /// Nastaví údaj reportujeme progres, zapne reportování progresu a povolí rušení.
        /// </summary>
        /// <param name="aCreatorControl">STA control, obvykle hlavní okno</param>
        public PublicationUploadWorker(Control aCreatorControl) : base(aCreatorControl, DatabaseAccess.GetConnectionParams(null))
        {
            fJob = new NetTransferJob();
            fJob.ProgressChanged += this.UploadJob_ProgressChanged;

            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Událost UploadJob.ProgressChanged reportující progres upload jobu. Předá progres do
        /// třídy BackgroundWorker, která ho propaguje do hlavního okna.
        /// 
        /// Provedeme výpočet odeslaných souborů a velikosti odeslaných dat a počtu a velikost 
        /// předešlých publikací, aby se reportovaly celkové údaje.
        /// </summary>
        /// <param name="aSender">Objekt, ze kterého událost pochází</param>
        /// <param name="aArgs">Parametry události</param>
        private void UploadJob_ProgressChanged(object aSender, TransferProgressChangedArgs aArgs)
        {
            // An error is reported as its own progress state before the normal figures, so the
            // form sees it even if the job keeps going.
            if (fJob.LastError != null)
                ReportProgress(fJob.Percentage, fJob.LastError);

            DateTime lCurrentTime = DateTime.Now;
            TimeSpan lDuration = lCurrentTime - fUploadStartTime;

            int lSpeed = 0;
            // Guards the first callback, where no time has passed yet. Example: 2,000,000 bytes
            // after 4000 ms gives 500,000 bytes per second.
            if (lDuration.TotalMilliseconds != 0)
                lSpeed = (int)(fJob.Progress * 1000L / lDuration.TotalMilliseconds);

            // Převedeme progres tasků na progres souborů
            int lSendCount = (fFilesCompleted == fJob.Tasks.Count) ? fJob.Tasks.Count : fFilesCompleted + 1;

            // Zjistíme název odesílaného souboru
            Zendavio.PhoboSvc.NetTransfer.WebSvcUploadTask lCurrentTask = null;
            // After the last task finishes, the index would point past the list, so no file name
            // is shown.
            if (fFilesCompleted < fJob.Tasks.Count)
                lCurrentTask = fJob.Tasks[fFilesCompleted] as Zendavio.PhoboSvc.NetTransfer.WebSvcUploadTask;

            // Naplníme EventArgs s progresem
            UploadProgressChangedEventArgs lProgressArgs = new UploadProgressChangedEventArgs();

            // CRUTCH
            lProgressArgs.SendCount = lSendCount + fAlreadyUploadedCount;
            lProgressArgs.SendSize = fJob.Progress + fAlreadyUploadedSize;
            lProgressArgs.TotalCount = fJob.Tasks.Count + fAlreadyUploadedCount;
            lProgressArgs.TotalSize = fJob.Total + fAlreadyUploadedSize;
            // The earlier-upload figures and the live job figures can overlap, so the sent values
            // are capped at the totals and never show more than 100 %.
            if (lProgressArgs.SendCount > lProgressArgs.TotalCount)
                lProgressArgs.SendCount = lProgressArgs.TotalCount;
            if (lProgressArgs.SendSize > lProgressArgs.TotalSize)
                lProgressArgs.SendSize = lProgressArgs.TotalSize;
            // CRUTCH
    
            lProgressArgs.Speed = lSpeed;
            lProgressArgs.Duration = lDuration;
            lProgressArgs.FileName = (lCurrentTask == null ? "" : lCurrentTask.FileName);
            lProgressArgs.PublicationName = fPublicationName;
            // Reported index is 1-based; the start-of-publication report in OnDoWork sends it
            // 0-based.
            lProgressArgs.PublicationIndex = fPublicationIndex + 1;
            lProgressArgs.PublicationCount = fPublicationCount;

            // Propagujeme progress sytému odeslání
            ReportProgress(fJob.Percentage, lProgressArgs);
        }

        /// <summary>
        /// Připraví upload job - spočítá výkaz již odeslaných obrázků z dřívějších
        /// odesílání a nastaví joba na požadované tasky
        /// </summary>
        /// <param name="aPubID">ID publikace, která se má odesílat</param>
        public void PrepareUploadJob(int aPubID)
        {
            // Reset per publication because the task list and its indexes start again from zero.
            fFilesCompleted = 0;

            // Zjištění počtu již uploadovaných obrázků. Důvod je reportování pro 
            // případ přerušení uploadu a restartu serveru a opětovného uploadu a tím
            // chybného reportu
            DBClient.AssignQueryCommandText("SelectAlreadyUploadedImages");
            DBClient.Query.Parameters.Add("pubID", aPubID);
            using (IDataReader lReader = DBClient.Query.ExecuteReader())
            {
                // Read() is called without checking its result, so the query must always return
                // exactly one aggregate row. A null sum (no earlier images) becomes zero.
                lReader.Read();
                fAlreadyUploadedCount = (int)lReader["ImagesCount"];
                fAlreadyUploadedSize = lReader["ImagesSize"] == DBNull.Value ? 0 : Convert.ToInt64(lReader["ImagesSize"]);
            }

            fJob.Clear();
            DBClient.AssignQueryCommandText("SelectImagesToUpload");
            DBClient.Query.Parameters.Add("pubID", aPubID);
            using (IDataReader lReader = DBClient.Query.ExecuteReader())
            {
                while (lReader.Read())
                {
                    int lOimID = (int)lReader["oimID"];
                    int lPicID = (int)lReader["picID"];
                    string lFileName = (string)lReader["oimFileName"];
                    // The server key joins the publication and picture IDs; the same picture in
                    // another publication gets a different key.
                    string lFileKey = "pub" + aPubID + "img" + lPicID;

                    PhoboSvc.NetTransfer.WebSvcUploadTask lTask = new PhoboSvc.NetTransfer.WebSvcUploadTask(
                        10, null, lFileName, lFileKey);
                    lTask.Finished += this.UploadTask_Finished;

                    // The file name on the server is the picture ID plus the original extension,
                    // e.g. picture 57 with "a.TIF" becomes "57.TIF".
                    lTask.Tag = new UploadTaskInfo(aPubID, lOimID, lPicID.ToString() + Path.GetExtension(lFileName));
                    fJob.Tasks.Add(lTask);
                }
            }
        }
        
        /// <summary>
        /// Událost dokončení tasku. Je zachycena pro zapnutí zápisu obrázku do databáze.
        /// </summary>
        /// <param name="aSender">Objekt, ze kterého událost pochází</param>
        /// <param name="e">Parametry události</param>
        private void UploadTask_Finished(object aSender, EventArgs e)
        {
            // Runs on the transfer thread, not the thread that owns the worker's DBClient, so it
            // opens its own connection below.
            PhoboSvc.NetTransfer.WebSvcUploadTask lTask = (PhoboSvc.NetTransfer.WebSvcUploadTask)aSender;

            // Obrázky ukládáme pomocí service interface přímo na server, protože 
            // pokud by služba okna klienta nebyla spuštěna, tak při restartu servru
            // by spuštění služby na klientu přišlo pozdě. Nový upload by byl nastaven
            // na stav Uploaded a publikace by se nepublikovala.
            using (Remote.PhoboWebService.PhoboWebServiceSoapClient lService = WebSvcInterface.CreateWebService())
            {
                lService.SavePublicationImage(((UploadTaskInfo)lTask.Tag).PubID, ((UploadTaskInfo)lTask.Tag).ImageFileName);
            }

            // Stav obrázku zapíšeme přes vlastní připojení k databázi v tomto vlákně
            Zendavio.Common.Data.DBDatabaseDescription lDescription;
            if (StringUtils.IsEmptyStr(ConnectionParams.DescriptionName))
                lDescription = null;
            else
                lDescription = Zendavio.Common.Data.DBDatabaseDescription.DescriptionForDatabase(ConnectionParams.DescriptionName);

            // The thread-static client is what DatabaseAccess.UpdateImageState uses on this
            // thread; it is cleared in finally so a later task never sees a stale, disconnected
            // client.
            Zendavio.Common.Data.DBClient.ThreadDBClient = new Zendavio.Common.Data.DBClient(ConnectionParams, lDescription);
            try
            {
                Zendavio.Common.Data.DBClient.ThreadDBClient.Connection.Connect();
                try
                {
                    // The server-side save comes first; if that call throws, the local state stays
                    // unchanged and the counter is not advanced.
                    DatabaseAccess.UpdateImageState(((UploadTaskInfo)lTask.Tag).OimID, SQL.Calroren.enOfflineImageState.Uploaded);
                }
                finally
                {
                    Zendavio.Common.Data.DBClient.ThreadDBClient.Connection.Disconnect();
                }
            }
            finally
            {
                Zendavio.Common.Data.DBClient.ThreadDBClient = null;
            }

            // Inkrementujeme počet odeslaných souborů
            fFilesCompleted += 1;
        }

        /// <summary>
        /// Publications are processed one by one in the order from the database: images, then page
        /// previews, fonts, definition, and finally the commit on the server.
        /// </summary>
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            ReportProgress(0, Properties.Resources.PublicationUpload_PublicationList);

            this.Connect();

            // Postupně uploadujeme pomocí servisní rozhraní WCF jednotlivé publikace
            // Nejdříve získáme uspořádané
            int[] lPublications = DatabaseAccess.GetOrderedPublications();
            fPublicationCount = lPublications.Length;

            fUploadStartTime = DateTime.Now;
            for (fPublicationIndex = 0; fPublicationIndex < lPublications.Length; fPublicationIndex++)
            {
                UploadProgressChangedEventArgs lProgressArgs = new UploadProgressChangedEventArgs();
                // This start notice carries the previous publication's name (empty for the first
                // one), because the name is read only further down.
                lProgressArgs.PublicationName = fPublicationName;
                lProgressArgs.PublicationIndex = fPublicationIndex;
                lProgressArgs.PublicationCount = fPublicationCount;
                lProgressArgs.StartTask = true;
                ReportProgress(fJob.Percentage, lProgressArgs);

                // Informujeme o tom, že připravujeme upload
                ReportProgress(0, Properties.Resources.PublicationUpload_PreparingPublication);

                // Získáme název publikace
                int lPublication = lPublications[fPublicationIndex];
                fPublicationName = DatabaseAccess.GetPublicationName(lPublication);

                // Pokud se nemá pokračovat, end
                if (CancellationPending)
                {
                    e.Cancel = true;
                    e.Result = false;
                    return;
                }
                this.PrepareUploadJob(lPublication);


                // Informujeme o tom, že se provádí upload
                ReportProgress(0, Properties.Resources.PublicationUpload_UploadingPictures);

                // Udeříme
                if (!fJob.ProcessTasks(this))
                {
                    // A transfer error is thrown as an exception; without an error, a false result
                    // means the job was stopped.
                    if (fJob.LastError != null)
                        throw new Common.WrapperException(Resources.PublicationUpload_UploadFailed, fJob.LastError);

                    if (CancellationPending)
                        e.Cancel = true;
                    e.Result = false;
                    return;
                }

                // Informujeme o tom, že se generují kázky
                ReportProgress(99, Properties.Resources.PublicationUpload_GeneratingXPSDocuments);

                // Obnovíme cache na aktuální publikaci - jsme v hlavním vlákně - cache tam je, můžeme
                DataPublication.InitCaches(lPublication);

                // Vygenerujeme všechny náhledy stran publikace pro tuto publikaci
                PublicationUpload.GeneratePublicationXPS(this, lPublication);


                // Informujeme o tom, že se kontrolují instalované fonty (musí být až po kompilaci, jako generování XPS!)
                ReportProgress(99, Properties.Resources.PublicationUpload_CheckInstalledFonts);
                // Must run after XPS generation, as the resource text states.
                PublicationUpload.CheckInstalledFonts(this, lPublication);

                // Informujeme o tom, že se odesílá popis publikace
                ReportProgress(99, Properties.Resources.PublicationUpload_UploadingPublicationDefinition);
                if (!PublicationUpload.SavePublicationsData(this, lPublication))
                {
                    if (CancellationPending)
                        e.Cancel = true;
                    e.Result = false;
                    return;
                }


                // Informujeme o tom, že se uzavírá publikace na serveru
                ReportProgress(99, Properties.Resources.PublicationUpload_CommitingPublicationUpload);
                // Runs only after the definition was saved successfully; a failed save returns
                // before the publication is committed.
                PublicationUpload.FinishPublicationUpload(lPublication);
            }

            if (CancellationPending)
            {
                e.Cancel = true;
                e.Result = false;
                return;
            }

            e.Result = true;
            ReportProgress(100);
        }


        /// <summary>
        /// UserState passed with ReportProgress. When StartTask is set, only the publication fields
        /// are filled.
        /// </summary>
        public class UploadProgressChangedEventArgs : EventArgs
        {
            public string FileName = "";
            public int SendCount; // Počet již odeslaných vstupních souborů
            public Int64 SendSize; // Velikost již odeslaných dat
            public int TotalCount; // Celkový počet vstupních souborů k odeslání
            public Int64 TotalSize; // Celková velikost dat k odeslání
            public Int64 Speed; // Rychlost v bajtech za sekundu
            public TimeSpan Duration; // Doba trvání přenosu

            // Indexovaná publikace a celkový počet
            public int PublicationIndex;
            public int PublicationCount;
            public string PublicationName = "";

            // Možnost signalizace, že se odesílá další publikace
            public bool StartTask;
        }
    }
}
