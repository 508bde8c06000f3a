/*
 * Checks that one offline image file exists and, for images assigned to a page object, that its
 * date and size match the database, then starts picture information creation. The image row is
 * read through DBClient.ThreadDBClient, so that client must be set up on the running thread. A
 * missing file is recorded as FileNotFound. Otherwise CreatePictureInformation is called with
 * Changed or Ready. OnStateChanged logs each state change, and it logs the exception once Start
 * has stored it in Error.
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
    /// Thumb task ověří existenci souboru obrázku daného oim a jeho datum a velikost
    /// podle offline databáze a podle výsledku založí zpracování informací o obrázku.
    /// 
    /// Vlastní je zpracován velmi jednoduše - není porovnáván MD5.
    /// </summary>
    public class ImageProcessingThumbTask : NetTransferTask
    {
        private int fOimID;
        private string fFileName;

        /// <summary>
        /// aDBClient is not kept; queries go through the thread's client.
        /// </summary>
        public ImageProcessingThumbTask(DBClient aDBClient, int aOimID, string aFileName)
            : base(1)
        {
            fOimID = aOimID;
            fFileName = aFileName;
        }

        public int OimID { get { return fOimID; } }

        protected override void OnStateChanged(TaskStateChangedArgs e)
        {
            if (e.State == TransferTaskState.Error && Error != null)
                ApplicationLog.LogException(Error, String.Format("ThumbCreation of file {0}", fFileName));
            else
                ApplicationLog.Log(String.Format("Thumb creation of file {0} {1}", fFileName, e.State.ToString()));
        }

        public override void Start()
        {
            this.ChangeState(TransferTaskState.Started);
            try
            {
                // Načteme údaje o obrázku
                DataTable lTable = new DataTable();
                DBClient.ThreadDBClient.AssignQueryCommandText("SelectImageToThumbCreate");
                DBClient.ThreadDBClient.Query.Parameters.Add("oimID", fOimID);
                DBClient.ThreadDBClient.Query.ExecuteDataTable(lTable);

                if (lTable.Rows.Count != 0)
                {
                    // Only the first row is read; with no row the task simply finishes.
                    DataRow lRow = lTable.Rows[0];

                    int lPicID = Convert.ToInt32(lRow["picID"]);
                    DateTime lFileDate = (DateTime)lRow["picHiResFileDate"];
                    Int64 lFileSize = Convert.ToInt64(lRow["picHiResFileSize"]);

                    if (!System.IO.File.Exists(fFileName))
                        DatabaseAccess.UpdateImageState(fOimID, SQL.Calroren.enOfflineImageState.FileNotFound);
                    else if (lRow["ppgID"] != DBNull.Value && !FileUtils.VerifyFile(fFileName, lFileDate, lFileSize))
                        ImageProcessing.CreatePictureInformation(
                            fOimID, lPicID, fFileName, SQL.Calroren.enOfflineImageState.Changed);
                    else
                        ImageProcessing.CreatePictureInformation(
                            fOimID, lPicID, fFileName, SQL.Calroren.enOfflineImageState.Ready);
                }

                this.ChangeState(TransferTaskState.Finished);
            }
            catch (Exception lException)
            {
                // Error is stored before the state changes so that OnStateChanged can log it.
                this.Error = lException;
                this.ChangeState(TransferTaskState.Error);
            }
        }
    }
}
