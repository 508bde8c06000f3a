using System;
using System.Windows.Forms;
using System.ComponentModel;

using Zendavio.Common;
using Zendavio.Common.BusLa;
using Zendavio.Common.Data;
using Zendavio.Common.NetTransfer;

using Zendavio.LorsaVan;
using Remote = Zendavio.LorsaVan;



namespace Zendavio.Phobo.BusLa
{
    /// <summary>
    /// Worker, který pracuje bez vazby na databázi.
    /// Delegát dostane webovou službu serveru vytvořenou pomocí WebSvcInterface.
    /// 
    /// Na začátku běhu metody OnDoWork se zjistí URL služby a uloží do proměnné fURL.
    /// Je pak dostupná pomocí IWorkerURL.WorkerURL pro další použití.
    /// </summary>
    [System.ComponentModel.DesignerCategory("code")]
    public class WebServiceDelegateWorker : RBackgroundWorker, IWorkerURL
    {
        WebServiceDelegateWorkerDelegate fDelegate;
        string fURL;
        string IWorkerURL.WorkerURL() { return fURL; }

        public WebServiceDelegateWorker(WebServiceDelegateWorkerDelegate aDelegate)
        {
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
            WorkerReportsStatusOnly = true;

            fDelegate = aDelegate;
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);

            using (Remote.PhoboWebService.PhoboWebServiceSoapClient lService = Remote.WebSvcInterface.CreateWebService())
            {
                fURL = lService.Endpoint.Address.Uri.AbsoluteUri;
                e.Result = fDelegate(this, lService);
            }
        }
    }
}
