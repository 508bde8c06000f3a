/*
 * Downloads every update package listed in an update list into the updater folder as a single
 * download job. It queues one task per Package node, with its URL, target name, hash and size, and
 * then runs the job once. Percentage and progress text come from the job's counters. When the
 * worker finishes without a true result, the whole updater folder is removed so that no partial
 * set of packages stays behind.
 */
using Zendavio.Common;
using Zendavio.Phobo.BusLa.BackgroundWorkers;
using ApplicationConfig = Zendavio.Phobo.Config;
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Xml;

namespace Zendavio.Phobo.BusLa
{
    public class DownloadUpdatesWorker : RDownloadWorker
    {
        private UpdatesInfo fUpdatesInfo;
        private SynchronizationContext fSyncContext;

        public DownloadUpdatesWorker(UpdatesInfo aUpdatesInfo, SynchronizationContext aSyncContext)
        {
            fUpdatesInfo = aUpdatesInfo;
            fSyncContext = aSyncContext;
            AutoInitializeDBComponents = false;
        }

        protected override int Percentage
        {
            get
            {
                return DownloadJob.Percentage;
            }
        }

        /// <summary>
        /// The file position shown is FilesCompleted + 1 of FilesCount. The overall size is
        /// completed files plus the current task's bytes. Speed is bytes per second over the time
        /// since DownloadStartTime, and it is 0 when no time has passed.
        /// </summary>
        protected override string DownloadProgress
        {
            get
            {
                DateTime time = DateTime.Now;
                TimeSpan diff = time - DownloadStartTime;

                long loaded = DownloadJob.FilesProgress + DownloadJob.TaskProgress;
                long speed = 0;
                if (diff.TotalMilliseconds != 0)
                    speed = (int)(loaded * 1000 / diff.TotalMilliseconds);

                return
                    string.Format(Properties.Resources.Updates_Downloading,
                        DownloadJob.FilesCompleted + 1,
                        DownloadJob.FilesCount,
                        ConvertUtils.SizeToHumanReadable(DownloadJob.FilesProgress + DownloadJob.TaskProgress),
                        ConvertUtils.SizeToHumanReadable(DownloadJob.FilesTotalSize),
                        ConvertUtils.SizeToHumanReadable(DownloadJob.TaskProgress),
                        ConvertUtils.SizeToHumanReadable(DownloadJob.TaskTotal),
                        string.Format("{0:00}:{1:00}:{2:00}", (int)diff.TotalHours, diff.Minutes, diff.Seconds),
                        ConvertUtils.SizeToHumanReadable(speed) + "/s"
                    );
            }
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            ReportProgress(0);
            // The folder is created before any target path inside it is queued.
            Directory.CreateDirectory(ApplicationConfig.UpdaterPath);
            DownloadJob.Clear();
            // Packages are matched at any depth. Each one must have DownloadURL, Name, Hash and
            // Size attributes, or reading Value throws.
            foreach (XmlNode lPackage in fUpdatesInfo.AvailableUpdates.SelectNodes("//Package"))
            {
                if (CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                string lURL = lPackage.Attributes["DownloadURL"].Value;
                // Because the Name is checked, a name such as "..\x.zip" throws instead of writing
                // outside the updater folder.
                string lPackageFileName = CombineInside(ApplicationConfig.UpdaterPath, lPackage.Attributes["Name"].Value);
                DownloadJob.AddDownloadTask(lURL, lPackageFileName, lPackage.Attributes["Hash"].Value, Convert.ToInt64(lPackage.Attributes["Size"].Value));
            }

            // All queued packages download in one call. A set Error is wrapped and thrown, while a
            // cancellation only marks the run as cancelled.
            if (!DownloadJob.Download(this, fSyncContext))
            {
                if (Error != null)
                    throw new WrapperException(Properties.Resources.Updates_DownloadFailed, Error);
                else if (CancellationPending)
                {
                    e.Cancel = true;
                }
                e.Result = false;
                return;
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
        /// The result must resolve to the base or to a path under it; case is ignored. Otherwise it
        /// throws InvalidDataException.
        /// </summary>
        private static string CombineInside(string aBaseDir, string aRelativePath)
        {
            string lBase = Path.GetFullPath(string.IsNullOrEmpty(aBaseDir) ? "." : aBaseDir);
            string lFull = Path.GetFullPath(Path.Combine(lBase, aRelativePath));
            string lPrefix = lBase.EndsWith(Path.DirectorySeparatorChar.ToString()) ? lBase : lBase + Path.DirectorySeparatorChar;
            if (!lFull.StartsWith(lPrefix, StringComparison.OrdinalIgnoreCase) && !string.Equals(lFull, lBase, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException("Package path is outside the target folder: " + aRelativePath);
            return Path.Combine(aBaseDir, aRelativePath);
        }

        /// <summary>
        /// Deletes the downloaded packages when the result is not true. Failures during the delete
        /// are swallowed.
        /// </summary>
        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            base.OnRunWorkerCompleted(e);
            if (!Result)
                try
                {
                    Directory.Delete(ApplicationConfig.UpdaterPath, true);
                }
                catch { }
        }
    }
}
