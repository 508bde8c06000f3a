/*
 * Uploads the images of one publication. The constructor reads every row from SelectImagesToUpload
 * and queues one suspended upload task per image, tagged with an ImageInfo. Progress events store
 * the transferred count locally. Each finished task is recorded with the web service and marks its
 * row Uploaded. OnFinished reruns the same query and finishes the publication only when no row
 * remains.
 */
using System;
using System.Data;
using System.IO;

using Zendavio.Common.Data;
using Zendavio.Common.NetTransfer;
using Zendavio.SQL.Calroren;
using Zendavio.Phobo.PhoboWebService;

namespace Zendavio.Phobo.NetTransfer
{
    public class PublicationImagesUpload : NetTransferJob
    {
        /// <summary>
        /// Holds what a task's tag carries: the OfflineImages row to update, the name the web
        /// service records, and the stored checksum.
        /// </summary>
        public class ImageInfo
        {
            public int oimID;
            public string RemoteFileName;
            public string Checksum;

            public ImageInfo(int aOimID, string aRemoteFileName, string aChecksum)
            {
                this.oimID = aOimID;
                this.RemoteFileName = aRemoteFileName;
                this.Checksum = aChecksum;
            }
        }

        private PhoboWebService.PhoboWebService webSvc = null;
        private int pubID;

        public PublicationImagesUpload(int aPubID)
        {
            this.pubID = aPubID;

            this.webSvc = new PhoboWebService.PhoboWebService();
            this.webSvc.Url = Config.Central.WebService.Url;

            // Gives this job high priority among transfer jobs.
            base.Priority = TransferJobPriority.High;

            Zendavio.Common.Data.DBQuery query = new Zendavio.Common.Data.DBQuery(DataCommon.DBClient.Connection);
            query.CommandText = DataCommon.DBClient.ScriptList.GetScript("SelectImagesToUpload");
            query.Parameters.Add("pubID", aPubID);

            query.Execute(
                delegate
                {
                    using (IDataReader dataReader = query.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            int oimID = (int)dataReader["oimID"];
                            int picID = (int)dataReader["picID"];
                            string checkSum = (string)dataReader["picHiResMD5"];
                            string fileName = (string)dataReader["oimFileName"];
                            // The upload name has no extension. For example, pubID 3 and picID 15
                            // give "pub3img15".
                            string remoteFileName = string.Format("pub{0}img{1}", aPubID, picID);
                            // The stored oimUploadedSize is passed to the task together with the
                            // source file and the upload name.
                            WebSvcUploadTask uploadTask = new WebSvcUploadTask(this.webSvc.Url, fileName, remoteFileName, (int)dataReader["oimUploadedSize"]);
                            uploadTask.RetryCount = + 10; // 10 times retry
                            // The recorded name is picID plus the extension, so "a.jpg" with picID
                            // 15 gives "15.jpg", which differs from the upload name.
                            uploadTask.Tag = new ImageInfo(oimID, picID + Path.GetExtension(fileName), checkSum);
                            uploadTask.ProgressChanged += new EventHandler<TransferProgressChangedArgs>(this.ImageUploadProgressChanged);
                            this.Tasks.Add(uploadTask);
                            // Tasks start suspended; this job does not resume them. A task signals
                            // its job when suspended, so it is suspended once it is in the job.
                            uploadTask.Suspended = true;
                        }
                    }
                }); // query.Execute

        }

        /// <summary>
        /// Writes the task's TransferedUnits as the uploaded count for its oimID on each progress
        /// event.
        /// </summary>
        private void ImageUploadProgressChanged(object sender, TransferProgressChangedArgs e)
        {
            WebSvcUploadTask uploadTask = sender as WebSvcUploadTask;
            ImageInfo imageInfo = (ImageInfo)uploadTask.Tag;
            DataCommon.UpdateImageUploadedCount(imageInfo.oimID, e.TransferedUnits);
        }


        /// <summary>
        /// The image is recorded on the web service before the local row becomes Uploaded. Any
        /// failure goes to OnError, and the task is then not reported finished.
        /// </summary>
        protected override void OnTaskFinished(NetTransferTask aTask)
        {
            try
            {
                WebSvcUploadTask uploadTask = (WebSvcUploadTask)aTask;
                ImageInfo imageInfo = (ImageInfo)uploadTask.Tag;

                // calls web service to store image record in database
                this.webSvc.SavePublicationImage(this.pubID, imageInfo.RemoteFileName);
                DataCommon.UpdateImageState(imageInfo.oimID, enOfflineImageState.Uploaded);
                base.OnTaskFinished(aTask);
            }
            catch (System.Exception e)
            {
                base.OnError(new JobErrorArgs(e));
            }
        }

        /// <summary>
        /// Runs SelectImagesToUpload again on a new DBConnection built from the shared one. The job
        /// counts as complete only when the query returns no row.
        /// </summary>
        protected override void OnFinished()
        {
            // first check wether all images are uploaded
            Zendavio.Common.Data.DBConnection conn = new Zendavio.Common.Data.DBConnection(DataCommon.DBClient.Connection);
            Zendavio.Common.Data.DBQuery query = new Zendavio.Common.Data.DBQuery(conn);
            query.CommandText = DataCommon.DBClient.ScriptList.GetScript("SelectImagesToUpload");
            query.Parameters.Add("pubID", this.pubID);

            bool incomplete = false;
            query.Execute(
                delegate
                {
                    using (IDataReader dataReader = query.ExecuteReader())
                    {
                        if (dataReader.Read())
                        {
                            // OOPS! all images have to be uploaded after hes all things done, which mean error...
                            // May be it just way, that some files are pending in some transfer queue
                            base.OnError(new JobErrorArgs(new ApplicationException("Finished event raised on incomplete publication.")));
                            // The flag is needed because return only leaves the delegate, not
                            // OnFinished.
                            incomplete = true;
                            return;
                        }
                    }
                }); // query.Execute

            if (incomplete)
            {
                return;
            }

            // Reached only when no row is left to upload.
            this.webSvc.FinishPublicationUpload(this.pubID);
            DataCommon.UpdatePublicationState(this.pubID, enPublicationState.ImagesSend);
            base.OnFinished();
        }
    }
}
