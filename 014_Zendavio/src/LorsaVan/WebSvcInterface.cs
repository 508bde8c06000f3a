using System;
using System.ServiceModel;
using System.Xml;
using Zendavio.LorsaVan.PhoboWebService;

namespace Zendavio.LorsaVan
{
  /// <summary>
  /// Creates the web-service client for the address the configuration names (Central.cfg
  /// WebService Url); there is no app.config, so the binding is made here.
  /// </summary>
  public static class WebSvcInterface
  {
    public static string WebServiceURL;

    public static PhoboWebServiceSoapClient CreateWebService()
    {
      return CreateWebService( WebServiceURL );
    }

    public static PhoboWebServiceSoapClient CreateWebService( string aUrl )
    {
      BasicHttpBinding lBinding = new BasicHttpBinding();
      lBinding.MaxReceivedMessageSize = 64 * 1024 * 1024;
      lBinding.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
      lBinding.SendTimeout = TimeSpan.FromMinutes( 10 );
      lBinding.ReceiveTimeout = TimeSpan.FromMinutes( 10 );
      return new PhoboWebServiceSoapClient( lBinding, new EndpointAddress( aUrl ) );
    }
  }
}
