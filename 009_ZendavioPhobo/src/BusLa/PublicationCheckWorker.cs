using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;

using Zendavio.Common;
using Zendavio.Common.Data;

namespace Zendavio.Phobo.BusLa
{
    /// <summary>
    /// Worker kontrolující MD5 hash souborů obrázků publikací. Pokud se liší, založí
    /// nový task na zjištění informací o obrázku.
    /// 
    /// Reportuje progres číslem 0-100 a jako UserState název kontrolovaného souboru,
    /// případně ImageProcessingTaskFinishedArgs s oimID obrázku, pro který byl založen task.
    /// </summary>
    public class PublicationCheckWorker : RDBBackgroundWorker
    {
        /// <summary>
        /// Pairs of publication ID and image file name that failed a check. The list is never
        /// cleared, so repeated runs append to it.
        /// </summary>
        public List<KeyValuePair<int, string>> InvalidImages;

        public PublicationCheckWorker()
            : base(DatabaseAccess.GetConnectionParams(null))
        {
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
            InvalidImages = new List<KeyValuePair<int, string>>();
        }

        /// <summary>
        /// Raised on the thread that created the worker, so the follow-up for the task created in
        /// OnDoWork runs outside the worker thread.
        /// </summary>
        protected override void OnProgressChanged(ProgressChangedEventArgs e)
        {
            base.OnProgressChanged(e);

            if (e.UserState is ImageProcessingTaskFinishedArgs)
                ImageProcessing.TaskCreationFinished(this, e.UserState as ImageProcessingTaskFinishedArgs);
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);

            ReportProgress(0);
            Connect();

            // Postupně projdeme jednotlivé publikace
            int[] lPublications = DatabaseAccess.GetOrderedPublications();

            // One table collects the images of all publications; it is filled query by query with
            // appended rows.
            DataTable lImages = new DataTable();
            foreach (int lPublication in lPublications)
            {
                DBClient.AssignQueryCommandText("SelectImagesToCheck");
                DBClient.Query.Parameters.Add("pubID", lPublication);
                DBClient.Query.ExecuteDataTable(lImages, true, true);
            }

            int lIndex = 0;
            foreach (DataRow lRow in lImages.Rows)
            {
                string lFileName = (string)lRow["oimFileName"];

                // Progress is counted per image row. Example: row 3 of 12 reports 25.
                ReportProgress((int)(((float)(++lIndex) / (float)lImages.Rows.Count) * 100), lFileName);

                // Pokud se nemá pokračovat, end
                if (CancellationPending)
                    break;

                int lPublication = (int)lRow["pubID"];

                // Z database vyřazujeme: obrázky bez asociace, defaultní obrázky bez závislých objektů
                if (lRow["ppgID"] != DBNull.Value)
                {
                    // Je přidělený k objektu - zkontrolujeme příslušné vlastnosti vlastního obrázku
                    if ((short)lRow["oimState"] != (short)SQL.Calroren.enOfflineImageState.Ready && (short)lRow["oimState"] != (short)SQL.Calroren.enOfflineImageState.Uploaded)
                        InvalidImages.Add(new KeyValuePair<int, string>(lPublication, lFileName));

                    else if (!File.Exists(lFileName))
                    {
                        // Není soubor na disku, nastavíme stav chyby a přidáme do invalidní seznamu
                        InvalidImages.Add(new KeyValuePair<int, string>(lPublication, lFileName));
                        DatabaseAccess.UpdateImageState((int)lRow["oimID"], SQL.Calroren.enOfflineImageState.FileNotFound);
                    }

                    else
                    {
                        // Je to hi-res OK, jsme v obrázku i když se na něm nemusí nikdy pracovat - změřím i MD5 obrázku,
                        // založím v databázi nový task o změření rozměrů, aby ani obrázky které nejsou v některé aktivní
                        // publikaci nebyly jinak postiženy
                        string lOldChecksum = (string)lRow["piCHiResMD5"];
                        // Only here is the full file hashed, so the costly MD5 runs just for
                        // placed, present images in a good state.
                        string lCurrentChecksum = FileUtils.CalculateFileHash(lFileName);

                        if (lOldChecksum != lCurrentChecksum)
                        {
                            InvalidImages.Add(new KeyValuePair<int, string>(lPublication, lFileName));

                            // Nastavíme, aby se nám v rámci vlastního frontu spustil tento task - nezávisle na ostatních publikacích
                            ImageProcessing.CreatePictureInformation((int)lRow["oimID"], (int)lRow["picID"], lFileName, SQL.Calroren.enOfflineImageState.Changed);
                            // Progress 0 here carries only the ID of the created task;
                            // OnProgressChanged forwards it on the UI thread.
                            ReportProgress(0, new ImageProcessingTaskFinishedArgs((int)lRow["oimID"]));
                        }
                    }
                }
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
    }
}
