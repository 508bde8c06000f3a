/*
 * Builds a download job with one web download task per design ID. For each ID it reads the
 * design's release ID from the database, asks the web service for that package's URL, and queues a
 * task that saves the file under the given folder. Tasks are added in the order of the ID array.
 */
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

using Zendavio.Common.NetTransfer;
using Zendavio.SQL.Module;

namespace Zendavio.Phobo.NetTransfer
{
    /// <summary>
    /// Represents a download job with multiple designs.
    /// </summary>
    internal class DesignDownloadJob : WebDownloadJob
    {
        public DesignDownloadJob(int[] aDesignIDs, string aPath)
        {
            PhoboWebService.PhoboWebServiceWse service = new Zendavio.Phobo.PhoboWebService.PhoboWebServiceWse();
            service.Url = Config.Central.WebService.Url;

            // priority - higher than normal
            Priority = TransferJobPriority.AboveNormal;

            // create downloading tasks
            foreach (int lDesignID in aDesignIDs)
            {
                // If the query returns no row, -1 stays and is sent to the web service as the
                // release ID.
                int lRelIDWWW = -1;
                // query release
                DataCommon.DBClient.AssignQueryCommandText("GetDesignRelease");
                DataCommon.DBClient.Query.Parameters.Add("degID", lDesignID);
                DataCommon.DBClient.Query.Execute(delegate
                {
                    using (IDataReader lReader = DataCommon.DBClient.Query.ExecuteReader())
                    {
                        // Only the first row is read; any further rows are ignored.
                        if (lReader.Read())
                            lRelIDWWW = (int)lReader["relIDWWW"];
                    }
                });
                // create task
                string lDownloadUrl = service.GetDesignDataPackageUrl(lDesignID, lRelIDWWW);
                // For example, design 17 is saved as designdata17.zip in aPath.
                string lTargetFile = Path.Combine(aPath, string.Format("designdata{0}.zip", lDesignID));
                WebClientDownloadTask lTask = new WebClientDownloadTask(1, lDownloadUrl, lTargetFile, null, 0);
                // The design ID is kept on the task so a finished file can be matched back to its
                // design.
                lTask.Tag = lDesignID;
                Tasks.Add(lTask);
            }
        }
    }
}
