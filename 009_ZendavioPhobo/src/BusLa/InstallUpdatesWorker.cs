/*
 * Applies update packages that are already downloaded, in one of two ways. When a restart is
 * required, every zip package except basedata.zip is extracted into the updater folder, or into
 * the subfolder its UpdaterDir names. Its zip is then deleted, and the update list and new package
 * database are saved next to them as XML. Otherwise only the basedata.zip replication package is
 * installed into the database, with progress, and the updater folder is then removed. The worker
 * cannot be cancelled, and a false result at completion also deletes the updater folder.
 */
using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Phobo.BusLa.BackgroundWorkers;
using ApplicationConfig = Zendavio.Phobo.Config;
using Zendavio.Phobo.Replication;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Xml;

namespace Zendavio.Phobo.BusLa
{
    public class InstallUpdatesWorker : RDBBackgroundWorker
    {
        private UpdatesInfo fUpdatesInfo;
        public InstallUpdatesWorker(UpdatesInfo aUpdatesInfo)
            : base(DatabaseAccess.GetConnectionParams(null))
        {
            fUpdatesInfo = aUpdatesInfo;
            AutoInitializeDBComponents = false;
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = false;
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            ReportProgress(0);
            if (fUpdatesInfo.RestartRequired)
            {
                XmlNodeList lUpdateNodes = fUpdatesInfo.AvailableUpdates.SelectNodes("//Package");
                int lUpdatedCount = 0;
                foreach (XmlNode lPackage in lUpdateNodes)
                {
                    // The extension test is case-sensitive, so only ".zip" in lower case is
                    // extracted. Other entries only advance the progress.
                    if (lPackage.Attributes["Name"].Value != "basedata.zip" && Path.GetExtension(lPackage.Attributes["Name"].Value) == ".zip")
                    {
                        string lPackageFileName = CombineInside(ApplicationConfig.UpdaterPath, lPackage.Attributes["Name"].Value);
                        var lZip = new FastZip();
                        // UpdaterDir is optional. When it is present, it must resolve inside the
                        // updater folder.
                        string lUpdaterSubDir = (lPackage.Attributes["UpdaterDir"] == null) ? ApplicationConfig.UpdaterPath : CombineInside(ApplicationConfig.UpdaterPath, lPackage.Attributes["UpdaterDir"].Value);
                        lZip.ExtractZip(lPackageFileName, lUpdaterSubDir, FastZip.Overwrite.Always, null, "", "", false);
                        File.Delete(lPackageFileName);
                    }
                    // Progress counts every package, including skipped ones, so 4 packages report
                    // 25, 50, 75 and 100.
                    ReportProgress((int)((float)(++lUpdatedCount) / (float)lUpdateNodes.Count * 100f));

                }
                fUpdatesInfo.AvailableUpdates.Save(Path.Combine(ApplicationConfig.UpdaterPath, "Updates.xml"));
                fUpdatesInfo.NewPackageDatabase.Save(Path.Combine(ApplicationConfig.UpdaterPath, "PackageVersion.xml"));
            }
            else
            {
                // With no basedata.zip entry, nothing is installed and the result is still true.
                XmlNode lPackage = fUpdatesInfo.AvailableUpdates.SelectSingleNode("//Package[@Name='basedata.zip']");
                if (lPackage != null)
                {
                    try
                    {
                        // The database is set up only on this branch, because automatic setup is
                        // turned off in the constructor.
                        InitializeDBComponents();
                        string lPackageFileName = CombineInside(ApplicationConfig.UpdaterPath, lPackage.Attributes["Name"].Value);
                        ReplicationPackage.Install(lPackageFileName, DBClient.Connection,
                            aProgress =>
                            {
                                ReportProgress(aProgress);
                                return true;
                            }
                        );
                    }
                    finally
                    {
                        // The updater folder is removed whether or not the install throws. An
                        // IOException while deleting is ignored.
                        try
                        {
                            Directory.Delete(ApplicationConfig.UpdaterPath, true);
                        }
                        catch (IOException) { }
                    }
                }
            }
            e.Result = true;
            ReportProgress(100);
        }

        private static string CombineInside(string aBaseDir, string aRelativePath)
        {
            string lBase = Path.GetFullPath(string.IsNullOrEmpty(aBaseDir) ? "." : aBaseDir);
            string lFull = Path.GetFullPath(Path.Combine(lBase, aRelativePath));
            string lPrefix = lBase.EndsWith(Path.DirectorySeparatorChar.ToString()) ? lBase : lBase + Path.DirectorySeparatorChar;
            if (!lFull.StartsWith(lPrefix, StringComparison.OrdinalIgnoreCase) && !string.Equals(lFull, lBase, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException("Package path is outside the target folder: " + aRelativePath);
            return Path.Combine(aBaseDir, aRelativePath);
        }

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
