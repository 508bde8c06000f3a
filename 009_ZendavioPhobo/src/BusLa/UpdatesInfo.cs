/*
 * Turns a web service update check into a list of pending packages. It drops the basedata.zip
 * entry when its Version equals the current release, then counts what remains. Only when at least
 * one package is left does it keep the update document, load the package database, and derive the
 * restart flag, the admin-rights flag and the total size. With no packages left, both documents
 * stay null, both flags stay false, and the size stays 0.
 */
using Zendavio.Common;
using Zendavio.Controls;
using Zendavio.Phobo.BusLa.BackgroundWorkers;
using Zendavio.LorsaVan.PhoboWebService;
using System;
using System.Windows;
using System.Xml;
using System.Xml.Schema;
using Zendavio.LorsaVan;

namespace Zendavio.Phobo.BusLa
{
    public class UpdatesInfo
    {
        private XmlDocument fAvailableUpdates;
        private XmlDocument fNewPackageDatabase;
        private bool fRestartRequired;
        private bool fAdminRightsRequired;
        private int fCount;
        private long fSize;
        /// <summary>
        /// Public flag that this class never sets or reads.
        /// </summary>
        public bool Emergency;
        

        public XmlDocument AvailableUpdates
        {
            get
            {
                return fAvailableUpdates;
            }
        }

        public XmlDocument NewPackageDatabase
        {
            get
            {
                return fNewPackageDatabase;
            }
        }

        public bool RestartRequired
        {
            get
            {
                return fRestartRequired;
            }
        }

        public bool AdminRightsRequired
        {
            get
            {
                return fAdminRightsRequired;
            }
            set
            {
                fAdminRightsRequired = value;
            }
        }

        public int Count
        {
            get
            {
                return fCount;
            }
        }

        public long Size
        {
            get
            {
                return fSize;
            }
        }

        public UpdatesInfo(int aCurrentRelease, CheckForUpdatesResult aCheckResult)
        {
            var lAvailableUpdatesDoc = new XmlDocument();
            lAvailableUpdatesDoc.LoadXml(aCheckResult.Updates);
            var lBaseData = (XmlNode)lAvailableUpdatesDoc.DocumentElement.SelectSingleNode("//Package[@Name='basedata.zip']");
            if (lBaseData != null)
            {
                // Version must be an integer attribute; a missing or non-numeric value throws.
                int lBaseDataVersion = Convert.ToInt32(lBaseData.Attributes["Version"].Value);
                if (lBaseDataVersion == aCurrentRelease)
                    lBaseData.ParentNode.RemoveChild(lBaseData);
            }
            fCount = lAvailableUpdatesDoc.DocumentElement.SelectNodes("//Package").Count;
            if (fCount > 0)
            {
                fAvailableUpdates = lAvailableUpdatesDoc;
                fNewPackageDatabase = new XmlDocument();
                fNewPackageDatabase.LoadXml(aCheckResult.Packages);
                // Each flag is true when at least one package has the attribute set exactly to
                // 'true'.
                fRestartRequired = fAvailableUpdates.SelectNodes("//Package[@RequiresRestart='true']").Count > 0;
                fAdminRightsRequired = fAvailableUpdates.SelectNodes("//Package[@NeedsAdminRights='true']").Count > 0;
                fSize = 0;
                // Size adds up every package's Size attribute, so packages of 1000 and 2500 bytes
                // give 3500.
                foreach (XmlNode lItem in fAvailableUpdates.SelectNodes("//Package"))
                    fSize += Convert.ToInt64(lItem.Attributes["Size"].Value);
            }
        }
    }
}
