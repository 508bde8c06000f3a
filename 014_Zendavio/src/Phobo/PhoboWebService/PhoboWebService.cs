using System;
using System.ServiceModel;
using System.Threading;
using Zendavio.LorsaVan;
using Zendavio.LorsaVan.PhoboWebService;

namespace Zendavio.Phobo.PhoboWebService
{
  public delegate void PingCompletedEventHandler( object sender, PingCompletedEventArgs e );

  /// <summary>
  /// The program's proxy of the web service. Every call goes to the service's client
  /// (PhoboWebServiceSoapClient) at Url; the calls that carry the sign-in header send
  /// WebUserAuthHeaderValue.
  /// </summary>
  public class PhoboWebService
  {
    public string Url;

    public WebUserAuthHeader WebUserAuthHeaderValue;

    public event PingCompletedEventHandler PingCompleted;

    private PhoboWebServiceSoapClient fClient;

    private string fClientUrl;

    private PhoboWebServiceSoapClient Client
    {
      get
      {
        // A new client is made when the address changes or the last one was aborted or failed.
        PhoboWebServiceSoapClient lClient = fClient;
        if( lClient == null || fClientUrl != Url
          || lClient.State == CommunicationState.Faulted || lClient.State == CommunicationState.Closed )
        {
          lClient = fClient = WebSvcInterface.CreateWebService( Url );
          fClientUrl = Url;
        }
        return ( lClient );
      }
    }

    /// <summary>
    /// Pings the service on a pool thread; PingCompleted carries the service's data version or the
    /// error.
    /// </summary>
    public void PingAsync( object userState )
    {
      PhoboWebServiceSoapClient lClient = Client;
      ThreadPool.QueueUserWorkItem( delegate
      {
        object[] lResults = new object[] { 0 };
        Exception lError = null;
        try
        {
          lResults[0] = lClient.Ping();
        }
        catch( Exception e )
        {
          lError = e;
        }
        if( PingCompleted != null )
        {
          PingCompleted( this, new PingCompletedEventArgs( lResults, lError, false, userState ) );
        }
      } );
    }

    /// <summary>
    /// Aborts the client, so a pending call ends with an error.
    /// </summary>
    public void CancelAsync( object userState )
    {
      if( fClient != null )
      {
        fClient.Abort();
      }
    }

    public CheckForUpdatesResult CheckForUpdates( string aPackages )
    {
      return ( Client.CheckForUpdates( aPackages ) );
    }

    public ProductPrices.ProductPriceDataTable GetCurrentPrices()
    {
      return ( Client.GetCurrentPrices() );
    }

    public int[] SelectOrderedPublications( int[] aPubIDs )
    {
      return ( Client.SelectOrderedPublications( aPubIDs ) );
    }

    public bool ValidatePublication( int aPubID, int aProID, int aPvaID )
    {
      return ( Client.ValidatePublication( aPubID, aProID, aPvaID ) );
    }

    public OrderInfo GetOrderInfo()
    {
      return ( Client.GetOrderInfo( WebUserAuthHeaderValue ) );
    }

    public int AllocatePublicationID()
    {
      return ( Client.AllocatePublicationID() );
    }

    public void SavePublicationData( int aPubID, bool aFinal )
    {
      Client.SavePublicationData( WebUserAuthHeaderValue, aPubID, aFinal );
    }

    public void SavePublicationImage( int aPubID, string aFileName )
    {
      Client.SavePublicationImage( aPubID, aFileName );
    }

    public void FinishPublicationUpload( int aPubID )
    {
      Client.FinishPublicationUpload( aPubID );
    }

    public string GetDesignDataPackageUrl( int aDesignID, int aReleaseID )
    {
      return ( Client.GetDesignDataPackageUrl( aDesignID, aReleaseID ) );
    }

    public void StoreFileChunk( string aFileName, byte[] aFileData, int aOffset, string aHash )
    {
      Client.StoreFileChunk( aFileName, aFileData, aOffset, aHash );
    }

    public void FinishFileUpload( string aFileName, string aHash )
    {
      Client.FinishFileUpload( aFileName, aHash );
    }
  }

  /// <summary>
  /// The proxy the program uses for file chunks. There is no WSE/MTOM under Mono, so RequireMtom
  /// changes nothing and the chunks go as plain base64.
  /// </summary>
  public class PhoboWebServiceWse : PhoboWebService
  {
    public bool RequireMtom;
  }
}
