// Stand-in for the maker's web service (PhoboWebService.asmx), which can't be had.
// It answers, on 127.0.0.1, the SOAP 1.1 operations the program calls, doing the work on the data
// folder it is given, and serves that folder's packages/ and designs/ over HTTP GET.
// Sign-in (GetOrderInfo, GetLoginInfo) is a plain check against accounts.xml; nothing in it pays or takes payment.
//
// Usage: mono PhoboWebService.exe <port> <data folder> [path, default /PhoboWebService.asmx]
//
// Data folder:
//   version.txt    data version answered by Ping
//   accounts.xml   <Accounts><Account Email="" Password="" Domain="" RegistrationComplete="true" SubID=""/></Accounts>
//   prices.xml     <ProductPrices><ProductPrice proID="" pswPrice="" crcShortName=""/></ProductPrices>
//   packages/      packages.xml (<Packages><Package Name="" Version="" RequiresRestart="" NeedsAdminRights=""/></Packages>)
//                  and the package files it names
//   designs/       <design ID>.zip, the design data packages
//   counter.txt    last publication ID handed out (kept by the server)
//   uploads/       files being uploaded (<name>.part) and uploaded files
//   pubs/<ID>/     data.zip, images/, state.txt (publication state number), owner.txt
//   tickets/       order tickets handed out by GetOrderInfo, each holding the e-mail it was made for
// GET /order?ticket=T stands in for the web shop's order page: the publications whose data the
// ticket's account uploaded become Ordered.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace PhoboWebServiceStandIn
{
    internal class ServiceFault : Exception
    {
        public ServiceFault(string aMessage) : base(aMessage) { }
    }

    internal static class Program
    {
        private const string cNs = "http://vendor.example/Phobo";
        // Publication states as the program numbers them (enPublicationState).
        private const int cOrdering = 1, cOrdered = 2, cStored = 3, cFinalDataSend = 4, cIsNotCompleted = 6;

        private static string fData;
        private static string fPath;
        private static string fBaseUrl;
        private static readonly object fLock = new object();

        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: PhoboWebService.exe <port> <data folder> [path]");
                return 2;
            }
            fData = Path.GetFullPath(args[1]);
            fPath = args.Length > 2 ? args[2] : "/PhoboWebService.asmx";
            fBaseUrl = "http://127.0.0.1:" + int.Parse(args[0]) + "/";
            foreach (string lDir in new[] { "uploads", "pubs", "tickets", "packages", "designs" })
                Directory.CreateDirectory(Path.Combine(fData, lDir));

            HttpListener lListener = new HttpListener();
            lListener.Prefixes.Add(fBaseUrl);
            lListener.Start();
            Console.WriteLine("PhoboWebService stand-in listening on {0} (data {1})", fBaseUrl.TrimEnd('/') + fPath, fData);
            while (true)
            {
                HttpListenerContext lContext = lListener.GetContext();
                System.Threading.ThreadPool.QueueUserWorkItem(delegate { Handle(lContext); });
            }
        }

        private static void Handle(HttpListenerContext aContext)
        {
            try
            {
                if (aContext.Request.HttpMethod == "POST" && aContext.Request.Url.AbsolutePath.Equals(fPath, StringComparison.OrdinalIgnoreCase))
                    HandleSoap(aContext);
                else if (aContext.Request.HttpMethod == "GET")
                    HandleGet(aContext);
                else
                    aContext.Response.StatusCode = 404;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                aContext.Response.StatusCode = 500;
            }
            finally
            {
                aContext.Response.Close();
            }
        }

        private static void HandleGet(HttpListenerContext aContext)
        {
            string[] lParts = aContext.Request.Url.AbsolutePath.Trim('/').Split('/');
            if (lParts.Length == 1 && lParts[0] == "order")
            {
                string lText;
                lock (fLock)
                    lText = Order(aContext.Request.QueryString["ticket"]);
                Send(aContext.Response, 200, "text/plain; charset=utf-8", lText);
                return;
            }
            string lFile = lParts.Length == 2 && (lParts[0] == "packages" || lParts[0] == "designs")
                ? Path.Combine(fData, lParts[0], Path.GetFileName(Uri.UnescapeDataString(lParts[1]))) : null;
            if (lFile == null || !File.Exists(lFile))
            {
                aContext.Response.StatusCode = 404;
                return;
            }
            aContext.Response.ContentType = "application/octet-stream";
            aContext.Response.ContentLength64 = new FileInfo(lFile).Length;
            using (FileStream lStream = File.OpenRead(lFile))
                lStream.CopyTo(aContext.Response.OutputStream);
        }

        private static void HandleSoap(HttpListenerContext aContext)
        {
            XmlDocument lRequest = new XmlDocument();
            lRequest.Load(aContext.Request.InputStream);
            XmlElement lBody = Child(lRequest.DocumentElement, "Body");
            XmlElement lCall = lBody == null ? null : lBody.ChildNodes.OfType<XmlElement>().FirstOrDefault();
            string lAction = (aContext.Request.Headers["SOAPAction"] ?? "").Trim('"');
            string lOp = lAction.Length > 0 ? lAction.Substring(lAction.LastIndexOf('/') + 1) : (lCall == null ? "" : lCall.LocalName);
            XmlElement lHeader = Child(Child(lRequest.DocumentElement, "Header"), "WebUserAuthHeader");

            XElement lResponse = new XElement(XName.Get(lOp + "Response", cNs));
            try
            {
                lock (fLock)
                    Dispatch(lOp, lCall, lHeader, lResponse);
            }
            catch (Exception e)
            {
                string lFault = e is ServiceFault ? e.Message : e.GetType().Name + ": " + e.Message;
                Console.WriteLine("{0}: fault: {1}", lOp, lFault);
                XNamespace lSoap = "http://schemas.xmlsoap.org/soap/envelope/";
                Send(aContext.Response, 500, "text/xml; charset=utf-8", Envelope(new XElement(lSoap + "Fault",
                    new XElement("faultcode", "soap:Server"), new XElement("faultstring", lFault))));
                return;
            }
            Send(aContext.Response, 200, "text/xml; charset=utf-8", Envelope(lResponse));
        }

        private static void Dispatch(string aOp, XmlElement aCall, XmlElement aHeader, XElement aResponse)
        {
            XName lResult = XName.Get(aOp + "Result", cNs);
            switch (aOp)
            {
                case "Ping":
                    aResponse.Add(new XElement(lResult, int.Parse(File.ReadAllText(DataFile("version.txt")).Trim())));
                    break;
                case "AllocatePublicationID":
                    string lCounter = DataFile("counter.txt");
                    int lID = (File.Exists(lCounter) ? int.Parse(File.ReadAllText(lCounter).Trim()) : 0) + 1;
                    File.WriteAllText(lCounter, lID.ToString());
                    aResponse.Add(new XElement(lResult, lID));
                    break;
                case "CheckFileResume":
                    string lPart = UploadFile(Arg(aCall, "aFileName")) + ".part";
                    aResponse.Add(new XElement(lResult, File.Exists(lPart) ? new FileInfo(lPart).Length : 0));
                    break;
                case "StoreFileChunk":
                    StoreFileChunk(Arg(aCall, "aFileName"), Convert.FromBase64String(Arg(aCall, "aFileData") ?? ""),
                        long.Parse(Arg(aCall, "aOffset")), Arg(aCall, "aHash"));
                    break;
                case "FinishFileUpload":
                    FinishFileUpload(Arg(aCall, "aFileName"), Arg(aCall, "aHash"));
                    break;
                case "SavePublicationData":
                    SavePublicationData(aHeader, IntArg(aCall, "aPubID"), bool.Parse(Arg(aCall, "aFinal")));
                    break;
                case "SavePublicationImage":
                    int lPubID = IntArg(aCall, "aPubID");
                    string lName = Path.GetFileName(Arg(aCall, "aFileName"));
                    string lImages = Directory.CreateDirectory(Path.Combine(PubFolder(lPubID), "images")).FullName;
                    MoveUpload(string.Format("pub{0}img{1}", lPubID, Path.GetFileNameWithoutExtension(lName)), Path.Combine(lImages, lName));
                    break;
                case "FinishPublicationUpload":
                    SetState(IntArg(aCall, "aPubID"), cStored);
                    break;
                case "SelectOrderedPublications":
                    aResponse.Add(new XElement(lResult, IntsArg(aCall, "aPubIDs").Where(p => GetState(p) == cOrdered)
                        .Select(p => new XElement(XName.Get("int", cNs), p))));
                    break;
                case "ValidatePublication":
                    aResponse.Add(new XElement(lResult, ValidatePublication(IntArg(aCall, "aPubID"), IntArg(aCall, "aProID"), IntArg(aCall, "aPvaID")) ? "true" : "false"));
                    break;
                case "GetCurrentPrices":
                    aResponse.Add(new XElement(lResult, TableXml(Prices())));
                    break;
                case "CheckForUpdates":
                    CheckForUpdates(Arg(aCall, "aPackages"), aResponse, lResult);
                    break;
                case "GetDesignDataPackageUrl":
                    string lDesign = Path.Combine(fData, "designs", IntArg(aCall, "aDesignID") + ".zip");
                    if (!File.Exists(lDesign))
                        throw new ServiceFault("Design " + IntArg(aCall, "aDesignID") + " is not available.");
                    aResponse.Add(new XElement(lResult, fBaseUrl + "designs/" + Path.GetFileName(lDesign)));
                    break;
                case "GetOrderInfo":
                    XElement lAccount = Account(aHeader);
                    // An unknown e-mail or a wrong password gives no result, which the program reads as null.
                    if (lAccount != null)
                    {
                        string lTicket = Guid.NewGuid().ToString("N");
                        File.WriteAllText(Path.Combine(fData, "tickets", lTicket), (string)lAccount.Attribute("Email"));
                        aResponse.Add(new XElement(lResult,
                            new XElement(XName.Get("RegistrationComplete", cNs), ((string)lAccount.Attribute("RegistrationComplete") ?? "true").ToLowerInvariant()),
                            new XElement(XName.Get("Domain", cNs), (string)lAccount.Attribute("Domain") ?? ""),
                            new XElement(XName.Get("OrderTicket", cNs), lTicket)));
                    }
                    break;
                case "GetLoginInfo":
                    XElement lUser = Account(aHeader);
                    // An unknown e-mail or a wrong password gives no result; an account without a
                    // SubID has no subject for orders.
                    if (lUser != null)
                        aResponse.Add(new XElement(lResult,
                            new XElement(XName.Get("RegistrationComplete", cNs), ((string)lUser.Attribute("RegistrationComplete") ?? "true").ToLowerInvariant()),
                            lUser.Attribute("SubID") == null ? null : new XElement(XName.Get("SubID", cNs), (string)lUser.Attribute("SubID"))));
                    break;
                default:
                    throw new ServiceFault("Operation " + aOp + " is not offered by this stand-in.");
            }
            Console.WriteLine("{0}: ok", aOp);
        }

        #region Uploads

        private static string UploadFile(string aName)
        {
            if (string.IsNullOrEmpty(aName) || Path.GetFileName(aName) != aName)
                throw new ServiceFault("Bad file name '" + aName + "'.");
            return Path.Combine(fData, "uploads", aName);
        }

        private static void StoreFileChunk(string aName, byte[] aData, long aOffset, string aHash)
        {
            if (!string.Equals(Md5(aData), aHash, StringComparison.OrdinalIgnoreCase))
                throw new ServiceFault("Chunk hash mismatch for " + aName + " at " + aOffset + ".");
            string lPart = UploadFile(aName) + ".part";
            using (FileStream lStream = new FileStream(lPart, FileMode.OpenOrCreate, FileAccess.Write))
            {
                if (aOffset > lStream.Length)
                    throw new ServiceFault("Chunk of " + aName + " at " + aOffset + " leaves a gap after " + lStream.Length + ".");
                lStream.Position = aOffset;
                lStream.Write(aData, 0, aData.Length);
                lStream.SetLength(aOffset + aData.Length);
            }
        }

        private static void FinishFileUpload(string aName, string aHash)
        {
            string lFile = UploadFile(aName);
            string lPart = lFile + ".part";
            if (!File.Exists(lPart))
                File.WriteAllBytes(lPart, new byte[0]);
            string lHash;
            using (FileStream lStream = File.OpenRead(lPart))
                lHash = Md5(lStream);
            if (!string.Equals(lHash, aHash, StringComparison.OrdinalIgnoreCase))
            {
                // The stored bytes are not the client's file; they are dropped so the next try starts over.
                File.Delete(lPart);
                throw new ServiceFault("File hash mismatch for " + aName + ".");
            }
            File.Delete(lFile);
            File.Move(lPart, lFile);
        }

        private static void MoveUpload(string aName, string aTarget)
        {
            string lFile = UploadFile(aName);
            if (!File.Exists(lFile))
                throw new ServiceFault("File " + aName + " has not been uploaded.");
            File.Delete(aTarget);
            File.Move(lFile, aTarget);
        }

        #endregion

        #region Publications

        private static string PubFolder(int aPubID)
        {
            return Directory.CreateDirectory(Path.Combine(fData, "pubs", aPubID.ToString(CultureInfo.InvariantCulture))).FullName;
        }

        private static int GetState(int aPubID)
        {
            string lFile = Path.Combine(fData, "pubs", aPubID.ToString(CultureInfo.InvariantCulture), "state.txt");
            return File.Exists(lFile) ? int.Parse(File.ReadAllText(lFile).Trim()) : -1;
        }

        private static void SetState(int aPubID, int aState)
        {
            File.WriteAllText(Path.Combine(PubFolder(aPubID), "state.txt"), aState.ToString(CultureInfo.InvariantCulture));
        }

        private static void SavePublicationData(XmlElement aHeader, int aPubID, bool aFinal)
        {
            XElement lAccount = null;
            if (aHeader != null && (lAccount = Account(aHeader)) == null)
                throw new ServiceFault("Wrong e-mail or password.");
            MoveUpload(string.Format("pub{0}data.zip", aPubID), Path.Combine(PubFolder(aPubID), "data.zip"));
            if (lAccount != null)
                File.WriteAllText(Path.Combine(PubFolder(aPubID), "owner.txt"), (string)lAccount.Attribute("Email"));
            // The first upload waits for the order; the final one follows it.
            SetState(aPubID, aFinal ? cFinalDataSend : cOrdering);
        }

        private static bool ValidatePublication(int aPubID, int aProID, int aPvaID)
        {
            // -1, -1 withdraws the order of a publication that can't be uploaded as ordered.
            if (aProID == -1 && aPvaID == -1)
            {
                SetState(aPubID, cIsNotCompleted);
                return true;
            }
            return GetState(aPubID) == cOrdered;
        }

        private static string Order(string aTicket)
        {
            string lTicket = aTicket == null ? null : Path.Combine(fData, "tickets", Path.GetFileName(aTicket));
            if (lTicket == null || !File.Exists(lTicket))
                return "Unknown order ticket.";
            string lEmail = File.ReadAllText(lTicket);
            List<string> lOrdered = new List<string>();
            foreach (string lPub in Directory.GetDirectories(Path.Combine(fData, "pubs")))
            {
                string lOwner = Path.Combine(lPub, "owner.txt");
                int lPubID = int.Parse(Path.GetFileName(lPub));
                if (File.Exists(lOwner) && File.ReadAllText(lOwner) == lEmail && GetState(lPubID) == cOrdering)
                {
                    SetState(lPubID, cOrdered);
                    lOrdered.Add(lPubID.ToString(CultureInfo.InvariantCulture));
                }
            }
            File.Delete(lTicket);
            return "Ordered publications: " + string.Join(", ", lOrdered);
        }

        #endregion

        #region Accounts, prices, packages

        private static XElement Account(XmlElement aHeader)
        {
            // Mono's client sends the header's fields as emailField/passwordField, .NET as Email/Password.
            string lEmail = Arg(aHeader, "Email") ?? Arg(aHeader, "emailField");
            string lPassword = Arg(aHeader, "Password") ?? Arg(aHeader, "passwordField");
            string lFile = DataFile("accounts.xml");
            if (lEmail == null || !File.Exists(lFile))
                return null;
            return XDocument.Load(lFile).Root.Elements("Account").FirstOrDefault(a =>
                string.Equals((string)a.Attribute("Email"), lEmail, StringComparison.OrdinalIgnoreCase) && (string)a.Attribute("Password") == lPassword);
        }

        private static DataTable Prices()
        {
            DataTable lTable = new DataTable("ProductPrice");
            lTable.Columns.Add("proID", typeof(int));
            lTable.Columns.Add("pswPrice", typeof(decimal));
            lTable.Columns.Add("crcShortName", typeof(string));
            foreach (XElement lPrice in XDocument.Load(DataFile("prices.xml")).Root.Elements("ProductPrice"))
                lTable.Rows.Add((int)lPrice.Attribute("proID"), (decimal)lPrice.Attribute("pswPrice"), (string)lPrice.Attribute("crcShortName"));
            lTable.AcceptChanges();
            return lTable;
        }

        private static void CheckForUpdates(string aPackages, XElement aResponse, XName aResult)
        {
            // A package is an update when the client lists no version of it or an older one.
            XElement lClient = string.IsNullOrEmpty(aPackages) ? new XElement("Packages") : XElement.Parse(aPackages);
            string lList = Path.Combine(fData, "packages", "packages.xml");
            XElement lServer = File.Exists(lList) ? XElement.Load(lList) : new XElement("Packages");
            XElement lUpdates = new XElement("Updates");
            foreach (XElement lPackage in lServer.Elements("Package"))
            {
                string lName = (string)lPackage.Attribute("Name");
                XElement lKnown = lClient.Descendants("Package").FirstOrDefault(p => (string)p.Attribute("Name") == lName);
                if (lKnown != null && (int)lKnown.Attribute("Version") >= (int)lPackage.Attribute("Version"))
                    continue;
                string lFile = Path.Combine(fData, "packages", Path.GetFileName(lName));
                XElement lUpdate = new XElement(lPackage);
                using (FileStream lStream = File.OpenRead(lFile))
                    lUpdate.SetAttributeValue("Hash", Md5(lStream));
                lUpdate.SetAttributeValue("Size", new FileInfo(lFile).Length);
                lUpdate.SetAttributeValue("DownloadURL", fBaseUrl + "packages/" + Uri.EscapeDataString(Path.GetFileName(lName)));
                lUpdates.Add(lUpdate);
                // The new package list is the client's with the updated versions.
                if (lKnown != null)
                    lKnown.SetAttributeValue("Version", (string)lPackage.Attribute("Version"));
                else
                    lClient.Add(new XElement("Package", new XAttribute("Name", lName), new XAttribute("Version", (string)lPackage.Attribute("Version"))));
            }
            aResponse.Add(new XElement(aResult,
                new XElement(XName.Get("Updates", cNs), lUpdates.ToString(SaveOptions.DisableFormatting)),
                new XElement(XName.Get("Packages", cNs), lClient.ToString(SaveOptions.DisableFormatting))));
        }

        #endregion

        #region XML helpers

        private static string DataFile(string aName)
        {
            return Path.Combine(fData, aName);
        }

        private static XmlElement Child(XmlElement aParent, string aLocalName)
        {
            return aParent == null ? null : aParent.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == aLocalName);
        }

        private static string Arg(XmlElement aCall, string aName)
        {
            XmlElement lElement = Child(aCall, aName);
            return lElement == null ? null : lElement.InnerText;
        }

        private static int IntArg(XmlElement aCall, string aName)
        {
            return int.Parse(Arg(aCall, aName), CultureInfo.InvariantCulture);
        }

        private static IEnumerable<int> IntsArg(XmlElement aCall, string aName)
        {
            XmlElement lList = Child(aCall, aName);
            return lList == null ? new int[0] : lList.ChildNodes.OfType<XmlElement>().Select(e => int.Parse(e.InnerText, CultureInfo.InvariantCulture)).ToArray();
        }

        // A DataTable goes as its schema followed by a diffgram, as ASP.NET services send it.
        private static IEnumerable<XElement> TableXml(DataTable aTable)
        {
            StringWriter lSchema = new StringWriter(), lData = new StringWriter();
            aTable.WriteXmlSchema(lSchema);
            aTable.WriteXml(lData, XmlWriteMode.DiffGram);
            return new[] { XElement.Parse(lSchema.ToString()), XElement.Parse(lData.ToString()) };
        }

        private static string Envelope(XElement aBody)
        {
            XNamespace lSoap = "http://schemas.xmlsoap.org/soap/envelope/";
            return new XElement(lSoap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", lSoap.NamespaceName),
                new XElement(lSoap + "Body", aBody)).ToString(SaveOptions.DisableFormatting);
        }

        private static void Send(HttpListenerResponse aResponse, int aStatus, string aContentType, string aText)
        {
            byte[] lBytes = new UTF8Encoding(false).GetBytes(aText);
            aResponse.StatusCode = aStatus;
            aResponse.ContentType = aContentType;
            aResponse.ContentLength64 = lBytes.Length;
            aResponse.OutputStream.Write(lBytes, 0, lBytes.Length);
        }

        private static string Md5(byte[] aData)
        {
            using (MD5 lMd5 = MD5.Create())
                return BitConverter.ToString(lMd5.ComputeHash(aData)).Replace("-", "");
        }

        private static string Md5(Stream aStream)
        {
            using (MD5 lMd5 = MD5.Create())
                return BitConverter.ToString(lMd5.ComputeHash(aStream)).Replace("-", "");
        }

        #endregion
    }
}
