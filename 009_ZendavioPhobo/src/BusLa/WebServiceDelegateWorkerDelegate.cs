/*
 * Callback signature receiving the worker plus its web service client; returns bool.
 */
using Zendavio.Phobo.BusLa;
using Zendavio.LorsaVan.PhoboWebService;

namespace Zendavio.Phobo.BusLa
{
    public delegate bool WebServiceDelegateWorkerDelegate ( WebServiceDelegateWorker aWorker, PhoboWebServiceSoapClient aWebService);
}
