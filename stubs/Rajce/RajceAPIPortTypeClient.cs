// Stand-in for the client of the Rajce web-gallery API (RajceAPIPortTypeClient), another company's
// service whose client is not in the repository. Written for this project from the calls the
// program makes (RajceDelegateWorker and the web-gallery wizard pages); it serves the gallery from a
// folder on this machine instead of the web:
//   accounts.xml        <Accounts><Account Login="" Password="" FullName="" /></Accounts>
//   <Login>/<album>/    one folder per album of the account, holding the album's pictures
// The folder is the appSettings value "RajceGalleryFolder" (taken under the user's application-data
// folder unless it is absolute); the endpoint address is its file:// URL. Sign-in checks
// accounts.xml and hands out a ticket; the album and picture lists are read from the folders, and a
// picture's ThumbUrl and ImageUrl are the file:// URL of the picture, which the download worker
// fetches with WebClient. A refusal is a FaultException whose code is the gallery's error number
// (101 unknown ticket, 102 unknown user, 103 wrong password).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml;
using Zendavio.Phobo.Rajce.Net;

namespace Zendavio.Phobo.Rajce
{
    public class RajceAPIPortTypeClient : IDisposable
    {
        private static readonly string[] cPictureExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".tif", ".tiff" };
        // The sign-ins handed out by this process: ticket -> login.
        private static readonly Dictionary<string, string> fTickets = new Dictionary<string, string>();

        private readonly string fFolder;

        public RajceAPIPortTypeClient()
        {
            fFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                ConfigurationManager.AppSettings["RajceGalleryFolder"]);
            Endpoint = new ServiceEndpoint(new ContractDescription("RajceAPIPortType"), null,
                new EndpointAddress(new Uri(fFolder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar)));
        }

        public ServiceEndpoint Endpoint { get; private set; }

        /// <summary>
        /// Signs in with the account's login and password; returns the ticket the other calls take.
        /// </summary>
        public string Login(string aLogin, string aPassword, out string aFullName, out ulong aUserID)
        {
            XmlDocument lAccounts = new XmlDocument();
            lAccounts.Load(Path.Combine(fFolder, "accounts.xml"));
            XmlNodeList lNodes = lAccounts.SelectNodes("/Accounts/Account");
            for (int i = 0; i < lNodes.Count; i++)
            {
                XmlElement lAccount = (XmlElement)lNodes[i];
                if (lAccount.GetAttribute("Login") != aLogin)
                    continue;
                if (lAccount.GetAttribute("Password") != aPassword)
                    throw Fault("103", "Wrong password for " + aLogin);
                aFullName = lAccount.GetAttribute("FullName");
                aUserID = (ulong)(i + 1);
                string lTicket = Guid.NewGuid().ToString("N");
                lock (fTickets)
                {
                    fTickets[lTicket] = aLogin;
                }
                return lTicket;
            }
            throw Fault("102", "No user " + aLogin);
        }

        /// <summary>
        /// The albums of the ticket's account: its folders, by name, numbered from 1.
        /// </summary>
        public ApiAlbum[] GetAlbums(string aTicket)
        {
            string[] lFolders = AlbumFolders(aTicket);
            ApiAlbum[] lAlbums = new ApiAlbum[lFolders.Length];
            for (int i = 0; i < lFolders.Length; i++)
            {
                lAlbums[i] = new ApiAlbum();
                lAlbums[i].AlbumID = (ulong)(i + 1);
                lAlbums[i].Name = Path.GetFileName(lFolders[i]);
            }
            return lAlbums;
        }

        /// <summary>
        /// The pictures of one album of the ticket's account, by file name.
        /// </summary>
        public ApiMedium[] GetMedia(string aTicket, ulong aAlbumID)
        {
            string[] lFolders = AlbumFolders(aTicket);
            if (aAlbumID < 1 || aAlbumID > (ulong)lFolders.Length)
                throw Fault("103", "No album " + aAlbumID);
            string[] lFiles = PictureFiles(lFolders[aAlbumID - 1]);
            ApiMedium[] lMedia = new ApiMedium[lFiles.Length];
            for (int i = 0; i < lFiles.Length; i++)
            {
                string lUrl = new Uri(lFiles[i]).AbsoluteUri;
                lMedia[i] = new ApiMedium();
                lMedia[i].Name = Path.GetFileNameWithoutExtension(lFiles[i]);
                lMedia[i].FileFullName = Path.GetFileName(lFiles[i]);
                lMedia[i].FileSize = (int)new FileInfo(lFiles[i]).Length;
                lMedia[i].ThumbUrl = lUrl;
                lMedia[i].ImageUrl = lUrl;
            }
            return lMedia;
        }

        public void Dispose()
        {
            // Each call reads the folder afresh; nothing stays open between calls.
        }

        private string[] AlbumFolders(string aTicket)
        {
            string lLogin;
            lock (fTickets)
            {
                if (aTicket == null || !fTickets.TryGetValue(aTicket, out lLogin))
                    throw Fault("101", "Unknown ticket");
            }
            string lUserFolder = Path.Combine(fFolder, lLogin);
            if (!Directory.Exists(lUserFolder))
                return new string[0];
            string[] lFolders = Directory.GetDirectories(lUserFolder);
            Array.Sort(lFolders, StringComparer.OrdinalIgnoreCase);
            return lFolders;
        }

        private static string[] PictureFiles(string aFolder)
        {
            List<string> lFiles = new List<string>();
            foreach (string lFile in Directory.GetFiles(aFolder))
            {
                if (Array.IndexOf(cPictureExtensions, Path.GetExtension(lFile).ToLowerInvariant()) >= 0)
                    lFiles.Add(lFile);
            }
            lFiles.Sort(StringComparer.OrdinalIgnoreCase);
            return lFiles.ToArray();
        }

        private static FaultException Fault(string aCode, string aMessage)
        {
            return new FaultException(new FaultReason(aMessage), new FaultCode(aCode));
        }
    }
}
