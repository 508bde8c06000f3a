/*
 * Uploads the data of one or more publications. For each pubID the constructor writes a
 * replication package zip into a fresh temporary folder and queues an upload task tagged with that
 * pubID. When a task finishes, the web service is asked to save that publication's data, the zip
 * is deleted, and final uploads also mark the local publication FinalDataSend. The final flag
 * chooses between the full and the short package script.
 */
using System.IO;

using Zendavio.Common.Data;
using Zendavio.Common.NetTransfer;
using Zendavio.LorsaVan.PhoboWebService;
using Zendavio.Phobo.Replication;
using Zendavio.SQL.Calroren;

namespace Zendavio.Phobo.NetTransfer
{
    /// <summary>
    /// Přenáší task s upload dat publikace
    /// </summary>
    public class PublicationDataUpload : NetTransferJob
    {
        /// <summary>
        /// Stays null in the constructor without credentials, so the service is then called with a
        /// null auth header value.
        /// </summary>
        private WebUserAuthHeader authHeader = null;
        private PhoboWebService.PhoboWebService webSvc = null;
        private bool final;

        public PublicationDataUpload(int[] aPubIDs, bool aFinal)
        {
            this.final = aFinal;

            Create(aPubIDs);
        }

        public PublicationDataUpload(int[] aPubIDs, string aUserName, string aPassword, bool aFinal)
        {
            this.authHeader = new WebUserAuthHeader();
            this.authHeader.Email = aUserName;
            this.authHeader.Password = aPassword;
            this.final = aFinal;

            Create(aPubIDs);
        }


        private void Create(int[] aPubIDs)
        {
            webSvc = new PhoboWebService.PhoboWebService();
            webSvc.Url = Config.Central.WebService.Url;
            webSvc.WebUserAuthHeaderValue = authHeader;

            // GetTempPath already ends with a separator, and one more separator is added before
            // the GUID. The result ends with a separator, so file names can be appended directly.
            string tmpFolder = string.Format(@"{0}{1}{2}{1}",
                Path.GetTempPath(),
                Path.DirectorySeparatorChar,
                System.Guid.NewGuid());

            Directory.CreateDirectory(tmpFolder);

            foreach (int pubID in aPubIDs)
            {
                // For example, pubID 7 gives "<tmpFolder>pub7data.zip".
                string fileName = string.Format(@"{0}pub{1}data.zip", tmpFolder, pubID);

                DBParameterCollection parameters = new DBParameterCollection(DataCommon.DBClient.Connection.DatabaseDescription);
                parameters.Add("pubID", DBTypes.Int, pubID);

                if (this.final)
                { ReplicationPackage.Create("PublicationDataFull", "Zendavio.Phobo.BusLa.Resources", fileName, DataCommon.DBClient.Connection, parameters, System.Reflection.Assembly.GetExecutingAssembly()); }
                else
                { ReplicationPackage.Create("PublicationDataShort", "Zendavio.Phobo.BusLa.Resources", fileName, DataCommon.DBClient.Connection, parameters, System.Reflection.Assembly.GetExecutingAssembly()); }

                // create task from file
                WebSvcUploadTask uploadTask = new WebSvcUploadTask(webSvc.Url, fileName);
                // OnTaskFinished reads the pubID back from the tag.
                uploadTask.Tag = pubID;
                this.Tasks.Add(uploadTask);
            }
        }
        /// <summary>
        /// Any failure in the save call, the file delete or the state update is reported through
        /// OnError, and then base.OnTaskFinished is not called for the task.
        /// </summary>
        protected override void OnTaskFinished(NetTransferTask aTask)
        {
            try
            {
                WebSvcUploadTask uploadTask = (WebSvcUploadTask)aTask;

                // po přenesení uložit na webu data
                int pubID = (int)uploadTask.Tag;
                this.webSvc.SavePublicationData(pubID, this.final); // pubID, final
                // The zip is deleted only after the web service has saved the data.
                File.Delete(uploadTask.FileName);

                if (this.final)
                {
                    // Update state in local database
                    DataCommon.UpdatePublicationState(pubID, enPublicationState.FinalDataSend);
                }

                base.OnTaskFinished(aTask);
            }
            catch (System.Exception e)
            {
                base.OnError(new JobErrorArgs(e));
            }
        }
    }
}
