/*
 * Downloads the photos listed in a RajceInfo from rajce.net into a new temporary folder, either as
 * thumbnails for every entry or as full-size images for the selected entries only. OnDoWork gives
 * each entry a unique local file name, queues the transfers on the inherited DownloadJob and runs
 * them. Thumbnails are then loaded into each entry's Thumb, while full-size files are passed to
 * the image import on the given synchronization context. Percentage and DownloadProgress read the
 * same DownloadJob counters while it runs, and the temporary folder is removed on success, failure
 * or cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using Zendavio.Common;
using Zendavio.Common.NetTransfer;
using Zendavio.Phobo.BusLa;
using Zendavio.Phobo.BusLa.BackgroundWorkers;
using Zendavio.Phobo.Rajce.Net;

namespace Zendavio.Phobo.WebGalleryWizardControls
{
    public class RajceDownloadWorker
        : RDownloadWorker
    {
        private RajceInfo fRajceInfo;
        private bool fDownloadThumbs;
        private SynchronizationContext fSyncContext;

        /// <summary>
        /// aDownloadThumbs picks the mode for the whole run. aSyncContext is passed to
        /// DownloadJob.Download and, in full-size mode, used for the import, so a null context
        /// fails at that point.
        /// </summary>
        public RajceDownloadWorker(RajceInfo aRajceInfo, bool aDownloadThumbs, SynchronizationContext aSyncContext)
        {
            fRajceInfo = aRajceInfo;
            fDownloadThumbs = aDownloadThumbs;
            fSyncContext = aSyncContext;
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);

            ReportProgress(0, Properties.Resources.RajceDownloadWorker_PreparingDownload);
            // Clears the job so that only this run's tasks are queued.
            DownloadJob.Clear();

            // The folder name comes from a new GUID, so each run gets its own folder and file
            // names only need to be unique within one album.
            string lTempDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(lTempDir);
            try
            {
                for (int i = 0; i < fRajceInfo.Thumbs.Length; i++)
                {
                    ApiMedium aMedium = fRajceInfo.Thumbs[i].Medium;
                    string lFile = Path.GetFileName(aMedium.FileFullName);
                    if (String.IsNullOrEmpty(lFile))
                    {
                        // An entry with no usable file name falls back to its index, so entry 3
                        // becomes "3" and then "3.jpg" below.
                        lFile = i.ToString(); //1.fileExtension
                    }
                    if (String.IsNullOrEmpty(Path.GetExtension(lFile)))
                    {
                        lFile = Path.ChangeExtension(lFile, ".jpg"); //1.fileExtension
                    }
                    fRajceInfo.Thumbs[i].TempFilename = lFile;
                }
                //Unikatni nazvy
                for (int i = fRajceInfo.Thumbs.Length - 1; i >= 0; i--)
                {
                    string lFile = fRajceInfo.Thumbs[i].TempFilename;

                    int lDup = 2;
                    for (int j = 0; j < i; j++)
                    {
                        if (String.Compare(fRajceInfo.Thumbs[j].TempFilename, lFile, true) == 0)
                        {
                            fRajceInfo.Thumbs[j].TempFilename = Path.GetFileNameWithoutExtension(fRajceInfo.Thumbs[j].TempFilename) +
                                "(" + lDup + ")" + Path.GetExtension(fRajceInfo.Thumbs[j].TempFilename);
                            lDup++;
                        }
                    }
                }
                for (int i = 0; i < fRajceInfo.Thumbs.Length; i++)
                {
                    fRajceInfo.Thumbs[i].TempFilename = Path.Combine(lTempDir, fRajceInfo.Thumbs[i].TempFilename);
                }
                for (int i = 0; i < fRajceInfo.Thumbs.Length; i++)
                {
                    // In thumbnail mode every entry is queued. In full-size mode only selected
                    // entries are queued, and their FileSize is passed so the job has a byte total
                    // for the percentage.
                    if (fDownloadThumbs || fRajceInfo.Thumbs[i].Selected)
                    {
                        ApiMedium lMedium = fRajceInfo.Thumbs[i].Medium;
                        if (fDownloadThumbs)
                        {
                            ApplicationLog.Log("Downloading rajce.net thumb: " + lMedium.ThumbUrl);
                            DownloadJob.AddDownloadTask(lMedium.ThumbUrl, fRajceInfo.Thumbs[i].TempFilename);
                        }
                        else
                        {
                            ApplicationLog.Log("Downloading rajce.net hires: " + lMedium.ImageUrl);
                            DownloadJob.AddDownloadTask(lMedium.ImageUrl, fRajceInfo.Thumbs[i].TempFilename, null, lMedium.FileSize);
                        }
                    }
                }
                // On failure a recorded error is rethrown wrapped, and otherwise a pending cancel
                // is reported. Either way the finally block still removes the folder.
                if (!DownloadJob.Download(this, fSyncContext))
                {
                    if (DownloadJob.LastError != null)
                    {
                        throw new WrapperException("Download failed", DownloadJob.LastError);
                    }
                    if (CancellationPending)
                    {
                        e.Cancel = true;
                    }
                    e.Result = false;
                    return;
                }
                if (!fDownloadThumbs)
                {
                    // Naimportuj
                    List<string> lFiles = new List<string>(fRajceInfo.Thumbs.Length);
                    for (int i = 0; i < fRajceInfo.Thumbs.Length; i++)
                    {
                        if (fRajceInfo.Thumbs[i].Selected)
                        {
                            string lFile = fRajceInfo.Thumbs[i].TempFilename;
                            lFiles.Add(lFile);
                        }
                    }

                    if (!fDownloadThumbs)
                    {
                        ReportProgress(99, Properties.Resources.RajceDownloadWorker_CopyDownloadFiles);
                        // Send waits until the import and the main form refresh finish on the
                        // context's thread, so the files are deleted below only after the import
                        // has read them.
                        fSyncContext.Send(
                            lState =>
                            {
                                BusLa.ImageProcessing.ProcessNewInsertedImages(lFiles.ToArray(), fRajceInfo.PubID);
                                Program.MainForm.ShowInsertedImages();
                            }, null);
                    }
                    for (int i = 0; i < fRajceInfo.Thumbs.Length; i++)
                    {
                        if (fRajceInfo.Thumbs[i].Selected)
                        {
                            string lFile = fRajceInfo.Thumbs[i].TempFilename;
                            File.Delete(lFile);
                        }
                    }
                }
                else
                {
                    // The finally block deletes each thumbnail file even if loading it fails.
                    // Cancellation is checked after each file, so entries after that point keep
                    // their old Thumb.
                    for (int i = 0; i < fRajceInfo.Thumbs.Length; i++)
                    {
                        string lFile = fRajceInfo.Thumbs[i].TempFilename;
                        try
                        {
                            fRajceInfo.Thumbs[i].Thumb = PictureUtils.CreateImage(lFile);
                        }
                        finally
                        {
                            File.Delete(lFile);
                        }
                        if (CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }
            finally
            {
                // Errors while deleting the folder are swallowed so they cannot replace the result
                // or an exception already in flight.
                try
                {
                    Directory.Delete(lTempDir, true);
                }
                catch
                {
                }
            }

            // A cancel that arrives after all the work is done still marks the run as cancelled
            // instead of successful.
            if (CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            e.Result = true;
            ReportProgress(100);
        }

        protected override int Percentage
        {
            get
            {
                // Thumbnail tasks carry no size, so progress counts files: 3 of 12 finished gives
                // 25.
                if (fDownloadThumbs)
                {
                    if (DownloadJob.FilesCount != 0)
                    {
                        return (int)(DownloadJob.FilesCompleted * 100d / DownloadJob.FilesCount);
                    }
                    return 100;
                }
                else
                {
                    if (DownloadJob.FilesTotalSize != 0)
                    {
                        // Full-size progress is bytes of finished files plus the current task over
                        // the total. For example, 1.5 MB of 6 MB gives 25, and the value is capped
                        // at 100. An empty job reports 100.
                        int lPercentage = (int)((DownloadJob.FilesProgress + DownloadJob.TaskProgress) * 100d / DownloadJob.FilesTotalSize);
                        if (lPercentage > 100)
                        {
                            lPercentage = 100;
                        }
                        return lPercentage;
                    }
                    return 100;
                }
            }
        }

        protected override string DownloadProgress
        {
            get
            {
                DateTime lNow = DateTime.Now;
                TimeSpan lDuration = lNow - DownloadStartTime;
                // Speed is the bytes done divided by the elapsed time since the download started:
                // 3,000,000 bytes after 6,000 ms gives 500,000 bytes per second. Zero elapsed time
                // leaves it at 0.
                long lAvgBPS = DownloadJob.FilesProgress + DownloadJob.TaskProgress;
                long lBPS = 0;
                if (lDuration.TotalMilliseconds != 0)
                {
                    lBPS = (int)(lAvgBPS * 1000 / lDuration.TotalMilliseconds);
                }
                string lMessage;
                if (fDownloadThumbs)
                {
                    lMessage = Properties.Resources.RajceDownloadWorker_DownloadingThumb;
                }
                else
                {
                    lMessage = Properties.Resources.RajceDownloadWorker_DownloadingHiRes;
                }
                // FilesCompleted + 1 gives the 1-based number of the file being fetched. The
                // elapsed time is formatted from whole hours plus minutes and seconds.
                return String.Format(lMessage,
                    DownloadJob.FilesCompleted + 1,
                    DownloadJob.FilesCount,
                    String.Format(Properties.Resources.RajceDownloadWorker_TimeFormat, lDuration.TotalHours, lDuration.Minutes, lDuration.Seconds),
                    ConvertUtils.SizeToHumanReadable(lBPS) + Properties.Resources.RajceDownloadWorker_Seconds,
                    ConvertUtils.SizeToHumanReadable(DownloadJob.FilesProgress + DownloadJob.TaskProgress),
                    ConvertUtils.SizeToHumanReadable(DownloadJob.FilesTotalSize));
            }
        }
    }
}
