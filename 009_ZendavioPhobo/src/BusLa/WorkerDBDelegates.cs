using System;
using System.Windows.Forms;
using System.ComponentModel;

using Zendavio.Common;
using Zendavio.Common.BusLa;
using Zendavio.Common.Data;
using Zendavio.Common.NetTransfer;
using Zendavio.Windows.Forms.Data;

using Zendavio.LorsaVan;
using Remote = Zendavio.LorsaVan;


namespace Zendavio.Phobo.BusLa
{
    /// <summary>
    /// Worker, který pracuje s vlastním připojením k databázi v metodě
    /// OnDoWork.
    /// Delegát dostane webovou službu serveru vytvořenou pomocí WebSvcInterface.
    /// 
    /// Na začátku běhu metody OnDoWork se zjistí URL služby a uloží do proměnné fURL.
    /// Je pak dostupná pomocí IWorkerURL.WorkerURL pro další použití.
    /// </summary>
    [System.ComponentModel.DesignerCategory("code")]
    public class WebServiceDBDelegateWorker : RDBBackgroundWorker, IWorkerURL
    {
        WebServiceDBDelegateWorkerDelegate fDelegate;
        string fURL;
        /// <summary>
        /// Null until OnDoWork has created the service; it holds the endpoint that was actually
        /// used.
        /// </summary>
        string IWorkerURL.WorkerURL() { return fURL; }

        public WebServiceDBDelegateWorker(WebServiceDBDelegateWorkerDelegate aDelegate) : base(DatabaseAccess.GetConnectionParams(null))
        {
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
            WorkerReportsStatusOnly = true;

            fDelegate = aDelegate;
        }

        public override void InitializeDBComponents()
        {
            base.InitializeDBComponents();
            // The database connection is opened while the DB components are set up, before
            // OnDoWork runs.
            Connect();
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);

            // The client is disposed when the delegate returns, so the delegate must not keep it
            // or use it after returning.
            using (Remote.PhoboWebService.PhoboWebServiceSoapClient lService = Remote.WebSvcInterface.CreateWebService())
            {
                fURL = lService.Endpoint.Address.Uri.AbsoluteUri;
                // Whatever the delegate returns becomes RunWorkerCompleted's Result.
                e.Result = fDelegate(this, lService);
            }
        }
    }
}


namespace Zendavio.Phobo.BusLa
{
    /// <summary>
    /// Worker pro vykonávání prací společně s přístupem do databáze.
    /// Konstruktor je obohacen o delegát pro přísun WCF služeb.
    /// 
    /// Na začátku běhu metody OnDoWork se zjistí URL služby a uloží do proměnné fURL.
    /// Je pak dostupná pomocí IWorkerURL.WorkerURL pro další použití.
    /// </summary>
    [System.ComponentModel.DesignerCategory("code")]
    public class WebServiceSTADBDelegateWorker : RSTADBBackgroundWorker, IWorkerURL
    {
        WebServiceSTADBDelegateWorkerDelegate fDelegate;
        string fURL;
        string IWorkerURL.WorkerURL() { return fURL; }

        public WebServiceSTADBDelegateWorker(Control aCreatorControl, WebServiceSTADBDelegateWorkerDelegate aDelegate)
            : base(aCreatorControl, DatabaseAccess.GetConnectionParams(null))
        {
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
            WorkerReportsStatusOnly = true;

            fDelegate = aDelegate;
        }

        public override void InitializeDBComponents()
        {
            base.InitializeDBComponents();
            // Connects during setup, like the worker without the STA base.
            Connect();
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);

            using (Remote.PhoboWebService.PhoboWebServiceSoapClient lService = Remote.WebSvcInterface.CreateWebService())
            {
                fURL = lService.Endpoint.Address.Uri.AbsoluteUri;
                // The delegate runs inside the using block; the service is closed right after it
                // returns.
                e.Result = fDelegate(this, lService);
            }
        }
    }
}
