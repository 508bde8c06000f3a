using System;
using System.ComponentModel;
using Zendavio.Common.Data;
using Zendavio.Phobo.BusLa;
using Zendavio.Phobo.Rajce;
using Zendavio.Phobo.Rajce.Net;

namespace Zendavio.Phobo.WebGalleryWizardControls
{
    [DesignerCategory("code")]
#if NET2
    internal 
#else
    public
#endif
    class RajceDelegateWorker
        : RDBBackgroundWorker,
        Zendavio.Common.IWorkerURL
    {
        public RajceDelegateWorker(RajceDelegateWorkerDelegate aDelegate)
            : base(DatabaseAccess.GetConnectionParams(null))
        {
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
            WorkerReportsStatusOnly = true;
            fDelegate = aDelegate;
        }

        private RajceDelegateWorkerDelegate fDelegate;
        private string fURL;

        #region IWorkerURL Members

        string Zendavio.Common.IWorkerURL.WorkerURL()
        {
            return fURL;
        }

        #endregion

        public override void InitializeDBComponents()
        {
            base.InitializeDBComponents();

            Connect();
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            base.OnDoWork(e);

            using (RajceAPIPortTypeClient lServer = new RajceAPIPortTypeClient())
            {
                Uri lUri = lServer.Endpoint.Address.Uri;
                fURL = lUri.AbsoluteUri;
                e.Result = fDelegate(this, lServer);
            }
        }
    }
}
