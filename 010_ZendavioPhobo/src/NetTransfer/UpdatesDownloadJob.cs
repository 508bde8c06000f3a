/*
 * Builds a download job from an updates XML document, with one task per Package element found
 * anywhere in it. Each task downloads the element's DownloadURL to a file named by its Name
 * attribute in the target folder, and the task keeps the XML node as its tag.
 */
using System;
using System.IO;
using System.Xml;
using Zendavio.SQL;
using Zendavio.SQL.Module;
using Zendavio.Common.ZLib;
using Zendavio.Common.NetTransfer;

namespace Zendavio.Phobo.NetTransfer
{
    internal class UpdatesDownloadJob : WebDownloadJob
    {
        private string targetPath;

        public string TargetPath
        {
            get { return targetPath; }
        }

        public UpdatesDownloadJob(XmlDocument aUpdatesXml, string aPath)
        {
            // This must be set before the loop, because GetPackageFile reads it.
            targetPath = aPath;

            // priority - higher than normal
            Priority = TransferJobPriority.AboveNormal;

            WebClientDownloadTask lTask;
            foreach (XmlNode lNode in aUpdatesXml.SelectNodes("//Package"))
            {
                lTask = new WebClientDownloadTask(1,
                    lNode.Attributes["DownloadURL"].Value, GetPackageFile(lNode.Attributes["Name"].Value), null, 0);
                lTask.Tag = lNode;
                Tasks.Add(lTask);
            }
        }

        private string GetPackageFile(string aName)
        {
            string lFile = Path.Combine(targetPath, aName);
            string lBase = Path.GetFullPath(string.IsNullOrEmpty(targetPath) ? "." : targetPath);
            if (!lBase.EndsWith(Path.DirectorySeparatorChar.ToString()) && !lBase.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                lBase += Path.DirectorySeparatorChar;
            string lFull = Path.GetFullPath(lFile);
            if (!lFull.StartsWith(lBase, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException("Package name leads outside the target folder: " + aName);
            return lFile;
        }
    }
}
