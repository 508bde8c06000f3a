/*
 * Downloads the fonts a set of designs needs, then downloads and installs each design package into
 * the local database. Each font goes into its own folder under the custom fonts directory, and zip
 * packages are unpacked there. Once any font arrives, the font families are reloaded. Each design
 * then runs three steps through one web service client: fetch the package info, download it to a
 * temporary file, and install it in a database transaction that also commits the design update and
 * renders template images. Progress is shared across one unit per font and three units per design.
 */
using Zendavio.Common;
using Zendavio.Phobo.BusLa.BackgroundWorkers;
using Zendavio.BrimeRel;
using Zendavio.LorsaVan;
using Zendavio.LorsaVan.PhoboWebService;
using Zendavio.Phobo.Replication;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Media;
using ApplicationConfig = Zendavio.Phobo.Config;

namespace Zendavio.Phobo.BusLa
{
    public class DesignsUpdateWorker : RDownloadWorker
    {
        /// <summary>
        /// Designs to install, in order. Its length, times three, is part of the progress
        /// denominator.
        /// </summary>
        private DesignInfo[] fDesignsInfo;
        private List<RequiredFontDownloadInfo> fFontsToDownload;
        /// <summary>
        /// Value that the Percentage property returns. It is written only by OnDoWork, just before
        /// each ReportProgress call.
        /// </summary>
        private int fPercentage;
        private SynchronizationContext fSyncContext;

        protected override int Percentage
        {
            get
            {
                return fPercentage;
            }
        }

        /// <summary>
        /// Speed is bytes loaded times 1000 divided by elapsed milliseconds, so 2,000,000 bytes
        /// over 4000 ms gives 500,000 per second. A zero elapsed time leaves the speed at 0. Hours
        /// use TotalHours, so a 25-hour run shows 25 rather than wrapping to 1.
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
                    string.Format(Properties.Resources.Updates_DownloadingDesign,
                        ConvertUtils.SizeToHumanReadable(DownloadJob.TaskProgress),
                        ConvertUtils.SizeToHumanReadable(DownloadJob.TaskTotal),
                        string.Format("{0:00}:{1:00}:{2:00}", (int)diff.TotalHours, diff.Minutes, diff.Seconds),
                        ConvertUtils.SizeToHumanReadable(speed) + "/s"
                    );
            }
        }

        /// <summary>
        /// Both paths are resolved to full form, and the result must be the base itself or start
        /// with the base plus a separator. The test ignores case. The separator stops a sibling
        /// such as "Fonts2" from matching base "Fonts", and "..\x" or an absolute path throws
        /// InvalidDataException. An empty base means the current directory. The unresolved combined
        /// path is returned.
        /// </summary>
        private static string CombineInside(string aBaseDir, string aRelativePath)
        {
            string lBase = Path.GetFullPath(string.IsNullOrEmpty(aBaseDir) ? "." : aBaseDir);
            string lFull = Path.GetFullPath(Path.Combine(lBase, aRelativePath));
            string lPrefix = lBase.EndsWith(Path.DirectorySeparatorChar.ToString()) ? lBase : lBase + Path.DirectorySeparatorChar;
            if (!lFull.StartsWith(lPrefix, StringComparison.OrdinalIgnoreCase) && !string.Equals(lFull, lBase, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException("Font path is outside the target folder: " + aRelativePath);
            return Path.Combine(aBaseDir, aRelativePath);
        }

        public DesignsUpdateWorker(DesignInfo[] aDesignsInfo, List<RequiredFontDownloadInfo> aFontsToDownload, SynchronizationContext aSyncContext)
        {
            fDesignsInfo = aDesignsInfo;
            fFontsToDownload = aFontsToDownload;
            fSyncContext = aSyncContext;
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            ReportProgress(0);
            fPercentage = 0;

            int designsCount = fDesignsInfo.Length;
            var fontsCount = fFontsToDownload.Count;

            Connect();

            for (var i = 0; i < fFontsToDownload.Count; i++)
            {
                // Fonts take the first units of progress. With 2 fonts and 1 design the total is 5
                // units, so font index 1 reports 20%.
                fPercentage = (int)((double)i/(fDesignsInfo.Length*3 + fFontsToDownload.Count)*100.0);
                ApplicationLog.Log("Downloading font: " + fFontsToDownload[i].Filename);
                ReportProgress(fPercentage, string.Format(Properties.Resources.Updates_DownloadingFont, fFontsToDownload[i].FontInfo.DisplayName));
                DownloadStartTime = DateTime.Now;
                DownloadJob.Clear();
                // The package is saved inside a folder named after the file without its extension,
                // so "A.zip" lands in "A\A.zip". Both paths are checked to stay inside their
                // parent.
                string filename = CombineInside(ApplicationConfig.CustomFontsDir, Path.GetFileNameWithoutExtension(fFontsToDownload[i].Filename));
                string lPackageFileName = CombineInside(filename, fFontsToDownload[i].Filename);
                Directory.CreateDirectory(filename);
                DownloadJob.AddDownloadTask(fFontsToDownload[i].FontInfo.URL, lPackageFileName, fFontsToDownload[i].Hash, fFontsToDownload[i].Size);
                // A download error is wrapped and thrown. A failure without an error caused by
                // cancellation marks the run as cancelled. Either way, no later font or design is
                // processed.
                if (!DownloadJob.Download(this, fSyncContext))

                {
                    if (DownloadJob.LastError != null)
                        throw new WrapperException("Font download failed", DownloadJob.LastError);
                    else if (CancellationPending)
                    {
                        e.Cancel = true;
                    }
                    e.Result = false;
                    return;
                }
                // Only ".zip" packages, in any letter case, are unpacked into the font's folder. A
                // corrupt archive is logged and the loop goes on to the next font.
                if (Path.GetExtension(lPackageFileName).Equals(".zip", StringComparison.InvariantCultureIgnoreCase))
                {
                    var mFastZipCls = new FastZip();
                    try
                    {
                        mFastZipCls.ExtractZip(lPackageFileName, filename, string.Empty);
                    } catch (SharpZipBaseException lException)
                    {
                        ApplicationLog.LogException(lException);
                    }
                }
            }
            // Font families are rebuilt only when fonts were fetched, so that installed designs
            // can use the new fonts.
            if (fFontsToDownload.Count > 0)
                RFontFamily.Initialize(Fonts.SystemFontFamilies, ApplicationConfig.CustomFontsDir);


            using (PhoboWebServiceSoapClient lProxy = WebSvcInterface.CreateWebService())
            {
                for (int i = 0; i < designsCount; i++)
                {
                    DesignInfo lDesignInfo = fDesignsInfo[i];
                    ApplicationLog.Log("Downloading design: " + lDesignInfo.DesignID + "_" + lDesignInfo.ReleaseID);
                    // Design i uses units 3i, 3i+1 and 3i+2 after the fonts. With 2 fonts and 1
                    // design these report 40%, 60% and 80%.
                    fPercentage = (int)(((double)i * 3 + fontsCount) / (fDesignsInfo.Length * 3 + fontsCount) * 100.0);
                    ReportProgress(fPercentage, Properties.Resources.Updates_GettingDesignInfo);
                    DownloadURLInfo lPackageDownloadInfo = lProxy.GetDesignDataPackageInfo(lDesignInfo.DesignID, lDesignInfo.ReleaseID);
                    // An empty hash means the server has no package. The whole run stops with an
                    // exception, and no later design is installed.
                    if (string.IsNullOrEmpty(lPackageDownloadInfo.Hash))
                        throw new ExceptionNoLog(Properties.Resources.Updates_DesignNoMoreAvailable);

                    fPercentage = (int)(((double)i * 3 + 1 + fontsCount) / (fDesignsInfo.Length * 3 + fontsCount) * 100.0);
                    ReportProgress(fPercentage, Properties.Resources.Updates_DownloadingDesignStart);
                    DownloadStartTime = DateTime.Now;
                    DownloadJob.Clear();
                    // Each design package goes to a new temporary file, which the finally block
                    // below deletes.
                    string lPackageFileName = Path.GetTempFileName();
                    DownloadJob.AddDownloadTask(lPackageDownloadInfo.URL, lPackageFileName, lPackageDownloadInfo.Hash, lPackageDownloadInfo.Size);
                    if (!DownloadJob.Download(this, fSyncContext))
                    {
                        if (DownloadJob.LastError != null)
                            throw new WrapperException(Properties.Resources.Updates_DownloadFailed, DownloadJob.LastError);
                        else if (CancellationPending)
                        {
                            e.Cancel = true;
                        }
                        e.Result = false;
                        return;
                    }

                    fPercentage = (int)(((double)i * 3 + 2 + fontsCount) / (fDesignsInfo.Length * 3 + fontsCount) * 100.0);
                    ReportProgress(fPercentage, Properties.Resources.Updates_InstallingDesign);
                    try
                    {
                        // Installing the package, committing the design update and generating
                        // template PNGs share one transaction, so all three are inside the same
                        // unit of work.
                        DBClient.Query.ExecuteInTransaction(
                            delegate
                            {
                                ReplicationPackage.Install(lPackageFileName, DBClient.Connection, false);
                                DatabaseAccess.CommitDesignUpdate(lDesignInfo.DesignID);
                                DataPublication.GenerateTemplatesPNG(lDesignInfo.DesignID);
                            }
                        );
                    }
                    finally
                    {
                        File.Delete(lPackageFileName);
                    }

                    // Cancellation is checked only after a design is fully installed. A design
                    // that has started is never left half done.
                    if (CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            // Success is reported only when no cancellation is pending after the last design.
            if (!CancellationPending)
            {
                e.Result = true;
                ReportProgress(100);
            }
            else
                e.Cancel = true;
        }
    }
}
