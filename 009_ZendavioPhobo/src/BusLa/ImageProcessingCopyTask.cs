/*
 * Copies one offline image file into the cache after checking it against the date and size stored
 * in the database; otherwise it marks the image as not found or as set to upload. Start reads the
 * image row through DBClient.ThreadDBClient, so that client must exist on the thread that runs the
 * task. The outcome is written either through DatabaseAccess.UpdateImageState or through the
 * ConfirmCopyToCache query. The task state goes from Started to Finished or Error, and each change
 * is logged by OnStateChanged.
 */
using System;
using System.Data;
using System.IO;

using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Common.NetTransfer;

namespace Zendavio.Phobo.BusLa
{
    /// <summary>
    /// Copy task nejprve ověří soubor obrázku podle data a velikosti uložených
    /// v offline databázi. Pokud je vše v pořádku, tak se uskuteční kopie
    /// souboru do cache.
    /// </summary>
    public class ImageProcessingCopyTask : NetTransferTask
    {
        private int fOimID;
        private string fFileName;

        /// <summary>
        /// The aDBClient argument is not stored; all queries use the thread's client.
        /// </summary>
        public ImageProcessingCopyTask(DBClient aDBClient, int aOimID, string aFileName)
            : base(1)
        {
            fOimID = aOimID;
            fFileName = aFileName;
        }

        protected override void OnStateChanged(TaskStateChangedArgs e)
        {
            // The exception is logged only when the state is Error and Error is set; Start sets
            // Error before it changes the state, so the exception reaches the log.
            if (e.State == TransferTaskState.Error && Error != null)
                ApplicationLog.LogException(Error, String.Format("Copy of file {0}", fFileName));
            else
                ApplicationLog.Log(String.Format("Copy of file {0} {1}", fFileName, e.State.ToString()));
        }

        public override void Start()
        {
            this.ChangeState(TransferTaskState.Started);
            try
            {
                // Načteme údaje o obrázku
                DataTable lTable = new DataTable();
                DBClient.ThreadDBClient.AssignQueryCommandText("SelectImageToCopy");
                DBClient.ThreadDBClient.Query.Parameters.Add("oimID", fOimID);
                DBClient.ThreadDBClient.Query.ExecuteDataTable(lTable);

                // Hledáme soubor
                if (lTable.Rows.Count != 0)
                {
                    // Only the first row is used. If no row exists, the task finishes without
                    // changing anything.
                    DataRow lRow = lTable.Rows[0];

                    // The stored hi-res date and size are what VerifyFile compares the file on
                    // disk against.
                    DateTime lFileDate = (DateTime)lRow["picHiResFileDate"];
                    Int64 lFileSize = Convert.ToInt64(lRow["picHiResFileSize"]);

                    // The cache name is built from the stored file name, oimID and pubID before
                    // the file checks run, so it is computed even when nothing is copied.
                    string lDestName = ImageProcessing.GetUniqueCacheFileName((string)lRow["oimFileName"], fOimID, (int)lRow["pubID"]);

                    // Soubor souhlasí, kopírujeme, jinak se obrázek nastaví k uploadu
                    if (!System.IO.File.Exists(fFileName))
                        DatabaseAccess.UpdateImageState(fOimID, SQL.Calroren.enOfflineImageState.FileNotFound);
                    else if (FileUtils.VerifyFile(fFileName, lFileDate, lFileSize))
                    {
                        try
                        {
                            // Verify that path exist
                            Directory.CreateDirectory(Path.GetDirectoryName(lDestName));
                            // File.Copy does not overwrite here, so an existing cache file raises
                            // an IOException; that is a SystemException and ends in the
                            // SetToUpload branch below.
                            File.Copy(fFileName, lDestName);

                            // Potvrdím že jsem zkopíroval a že soubor doopravdy je, uložím i popis cesty do oim
                            DBClient.ThreadDBClient.AssignQueryCommandText("ConfirmCopyToCache");
                            DBClient.ThreadDBClient.Query.Parameters.Add("oimID", fOimID);
                            DBClient.ThreadDBClient.Query.Parameters.Add("oimFileName", lDestName);
                            DBClient.ThreadDBClient.Query.Execute();
                        }
                        catch (SystemException)
                        {
                            // Any SystemException from creating the directory, copying or
                            // confirming marks the image for upload instead of failing the task.
                            DatabaseAccess.UpdateImageState(fOimID, SQL.Calroren.enOfflineImageState.SetToUpload);
                        }
                    }
                    else
                        DatabaseAccess.UpdateImageState(fOimID, SQL.Calroren.enOfflineImageState.SetToUpload);
                }

                // Finished is also reached when the row is missing, the file is missing or the
                // check fails; those outcomes live in the image state, not in the task state.
                this.ChangeState(TransferTaskState.Finished);
            }
            catch (Exception lException)
            {
                this.Error = lException;
                this.ChangeState(TransferTaskState.Error);
            }
        }
    }
}
