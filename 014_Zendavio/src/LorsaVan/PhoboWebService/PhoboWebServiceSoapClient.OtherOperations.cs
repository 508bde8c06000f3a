/*
 * Forwards a set of service operations from a client proxy to the WCF channel held by its
 * ClientBase, and defines the completed-event arguments used by its event-based calls. Each
 * operation has up to three routes: a blocking call, a Begin/End pair following the IAsyncResult
 * pattern, and an event-based form. In the event-based form, ClientBase.InvokeAsync calls an
 * OnBegin adapter, then an OnEnd adapter that boxes the reply into an object array. It then posts
 * an OnCompleted handler that wraps that array in a typed OperationCompletedEventArgs<T>. Members
 * written as PhoboWebServiceSoap.Name are explicit interface implementations, reachable only
 * through a reference of that interface type.
 */
namespace Zendavio.LorsaVan.PhoboWebService {

    // The operations the other pieces of the client leave out, and the completed-event arguments
    // they name.
    public partial class PhoboWebServiceSoapClient {

        /// <summary>
        /// Blocks the calling thread until the service replies. Nothing here catches anything, so a
        /// fault, timeout or communication failure from the channel is thrown straight to the
        /// caller.
        /// </summary>
        public int AllocatePublicationID() {
            return base.Channel.AllocatePublicationID();
        }

        /// <summary>
        /// This is an explicit implementation, so a caller needs a PhoboWebServiceSoap reference to
        /// reach it. It returns at once, and the callback runs when the reply arrives; asyncState
        /// comes back as AsyncState on the returned IAsyncResult.
        /// </summary>
        System.IAsyncResult PhoboWebServiceSoap.BeginAllocatePublicationID(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAllocatePublicationID(callback, asyncState);
        }

        /// <summary>
        /// Must be given the IAsyncResult returned by the matching Begin call. It blocks if the
        /// reply has not arrived yet, and any failure of the call is thrown here rather than from
        /// Begin.
        /// </summary>
        int PhoboWebServiceSoap.EndAllocatePublicationID(System.IAsyncResult result) {
            return base.Channel.EndAllocatePublicationID(result);
        }

        /// <summary>
        /// Reachable only through the interface: on a PhoboWebServiceSoapClient reference the name
        /// CalcBasket is not visible. CreateBasket, which takes the same BasketInfo argument, is
        /// public.
        /// </summary>
        BasketCreatedInfo PhoboWebServiceSoap.CalcBasket(BasketInfo aBasketInfo) {
            return base.Channel.CalcBasket(aBasketInfo);
        }

        System.IAsyncResult PhoboWebServiceSoap.BeginCalcBasket(BasketInfo aBasketInfo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCalcBasket(aBasketInfo, callback, asyncState);
        }

        BasketCreatedInfo PhoboWebServiceSoap.EndCalcBasket(System.IAsyncResult result) {
            return base.Channel.EndCalcBasket(result);
        }

        /// <summary>
        /// The second form takes BasketInfo2 and returns OrderCreatedInfo instead of
        /// BasketCreatedInfo. Like CalcBasket, it can be called only through the interface.
        /// </summary>
        OrderCreatedInfo PhoboWebServiceSoap.CalcBasket2(BasketInfo2 aBasketInfo) {
            return base.Channel.CalcBasket2(aBasketInfo);
        }

        System.IAsyncResult PhoboWebServiceSoap.BeginCalcBasket2(BasketInfo2 aBasketInfo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCalcBasket2(aBasketInfo, callback, asyncState);
        }

        OrderCreatedInfo PhoboWebServiceSoap.EndCalcBasket2(System.IAsyncResult result) {
            return base.Channel.EndCalcBasket2(result);
        }

        /// <summary>
        /// The integer is forwarded unchanged. The array returned is whatever the channel
        /// deserializes from the reply, so callers should not assume any particular length.
        /// </summary>
        public DesignVersion[] CheckForUpdatedDesigns(int aNewestDesign) {
            return base.Channel.CheckForUpdatedDesigns(aNewestDesign);
        }

        System.IAsyncResult PhoboWebServiceSoap.BeginCheckForUpdatedDesigns(int aNewestDesign, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckForUpdatedDesigns(aNewestDesign, callback, asyncState);
        }

        DesignVersion[] PhoboWebServiceSoap.EndCheckForUpdatedDesigns(System.IAsyncResult result) {
            return base.Channel.EndCheckForUpdatedDesigns(result);
        }

        /// <summary>
        /// The client does no parsing, encoding or checking: the string goes to the channel exactly
        /// as passed.
        /// </summary>
        public CheckForUpdatesResult CheckForUpdates(string aPackages) {
            return base.Channel.CheckForUpdates(aPackages);
        }

        System.IAsyncResult PhoboWebServiceSoap.BeginCheckForUpdates(string aPackages, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckForUpdates(aPackages, callback, asyncState);
        }

        CheckForUpdatesResult PhoboWebServiceSoap.EndCheckForUpdates(System.IAsyncResult result) {
            return base.Channel.EndCheckForUpdates(result);
        }

        /// <summary>
        /// Public counterpart of the explicit CalcBasket. It has the same argument and return types
        /// but calls a separate service operation.
        /// </summary>
        public BasketCreatedInfo CreateBasket(BasketInfo aBasketInfo) {
            return base.Channel.CreateBasket(aBasketInfo);
        }

        System.IAsyncResult PhoboWebServiceSoap.BeginCreateBasket(BasketInfo aBasketInfo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateBasket(aBasketInfo, callback, asyncState);
        }

        BasketCreatedInfo PhoboWebServiceSoap.EndCreateBasket(System.IAsyncResult result) {
            return base.Channel.EndCreateBasket(result);
        }

        OrderCreatedInfo PhoboWebServiceSoap.CreateBasket2(BasketInfo2 aBasketInfo) {
            return base.Channel.CreateBasket2(aBasketInfo);
        }

        System.IAsyncResult PhoboWebServiceSoap.BeginCreateBasket2(BasketInfo2 aBasketInfo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateBasket2(aBasketInfo, callback, asyncState);
        }

        OrderCreatedInfo PhoboWebServiceSoap.EndCreateBasket2(System.IAsyncResult result) {
            return base.Channel.EndCreateBasket2(result);
        }

        /// <summary>
        /// The result is a typed DataTable built by the channel from the reply. The proxy caches
        /// nothing, so each call yields the table from that call's reply.
        /// </summary>
        public ProductPrices.ProductPriceDataTable GetCurrentPrices() {
            return base.Channel.GetCurrentPrices();
        }

        System.IAsyncResult PhoboWebServiceSoap.BeginGetCurrentPrices(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentPrices(callback, asyncState);
        }

        ProductPrices.ProductPriceDataTable PhoboWebServiceSoap.EndGetCurrentPrices(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentPrices(result);
        }

        /// <summary>
        /// This lookup is explicit, as are GetCurrentVersion and both of their Begin/End pairs, so
        /// all of them are available only through a PhoboWebServiceSoap reference.
        /// </summary>
        int PhoboWebServiceSoap.GetCurrentRelease() {
            return base.Channel.GetCurrentRelease();
        }

        System.IAsyncResult PhoboWebServiceSoap.BeginGetCurrentRelease(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentRelease(callback, asyncState);
        }

        int PhoboWebServiceSoap.EndGetCurrentRelease(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentRelease(result);
        }

        string PhoboWebServiceSoap.GetCurrentVersion() {
            return base.Channel.GetCurrentVersion();
        }

        System.IAsyncResult PhoboWebServiceSoap.BeginGetCurrentVersion(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentVersion(callback, asyncState);
        }

        string PhoboWebServiceSoap.EndGetCurrentVersion(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentVersion(result);
        }

        /// <summary>
        /// Both parameters are int, so swapping them compiles without a warning. aDesignID must
        /// come first and aReleaseID second, matching the channel call.
        /// </summary>
        public DownloadURLInfo GetDesignDataPackageInfo(int aDesignID, int aReleaseID) {
            return base.Channel.GetDesignDataPackageInfo(aDesignID, aReleaseID);
        }

        System.IAsyncResult PhoboWebServiceSoap.BeginGetDesignDataPackageInfo(int aDesignID, int aReleaseID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDesignDataPackageInfo(aDesignID, aReleaseID, callback, asyncState);
        }

        DownloadURLInfo PhoboWebServiceSoap.EndGetDesignDataPackageInfo(System.IAsyncResult result) {
            return base.Channel.EndGetDesignDataPackageInfo(result);
        }

        /// <summary>
        /// Arguments are forwarded in the order aProID, aDomID, aSubID, aDate, aCrcID, aPvaID. Five
        /// of them are int, so a misordered call still compiles, for example one passing aCrcID's
        /// value in the aSubID slot.
        /// </summary>
        public FullPriceSetInfo[] GetFullPriceSet(int aProID, int aDomID, int aSubID, System.DateTime aDate, int aCrcID, int aPvaID) {
            return base.Channel.GetFullPriceSet(aProID, aDomID, aSubID, aDate, aCrcID, aPvaID);
        }

        /// <summary>
        /// The same six values as the blocking form, in the same order, followed by the callback
        /// and state that every Begin method takes last.
        /// </summary>
        System.IAsyncResult PhoboWebServiceSoap.BeginGetFullPriceSet(int aProID, int aDomID, int aSubID, System.DateTime aDate, int aCrcID, int aPvaID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFullPriceSet(aProID, aDomID, aSubID, aDate, aCrcID, aPvaID, callback, asyncState);
        }

        FullPriceSetInfo[] PhoboWebServiceSoap.EndGetFullPriceSet(System.IAsyncResult result) {
            return base.Channel.EndGetFullPriceSet(result);
        }

        /// <summary>
        /// Message-contract form: the request object carries the WebUserAuthHeader and the response
        /// carries GetLoginInfoResult. The public GetLoginInfo overload below calls this explicit
        /// member.
        /// </summary>
        GetLoginInfoResponse PhoboWebServiceSoap.GetLoginInfo(GetLoginInfoRequest request) {
            return base.Channel.GetLoginInfo(request);
        }

        /// <summary>
        /// Builds a GetLoginInfoRequest with only the header set and sends it through the explicit
        /// overload. It returns just the GetLoginInfoResult member of the response, so callers
        /// never handle the message types.
        /// </summary>
        public LoginInfo GetLoginInfo(WebUserAuthHeader WebUserAuthHeader) {
            GetLoginInfoRequest inValue = new GetLoginInfoRequest();
            inValue.WebUserAuthHeader = WebUserAuthHeader;
            // The cast is needed because the request-taking overload is an explicit interface
            // member. Without the cast the name would bind only to this public overload, which
            // does not accept a GetLoginInfoRequest, and the code would not compile.
            GetLoginInfoResponse retVal = ((PhoboWebServiceSoap)(this)).GetLoginInfo(inValue);
            return retVal.GetLoginInfoResult;
        }

        /// <summary>
        /// The asynchronous form works on the message types directly. A caller using it must build
        /// the GetLoginInfoRequest itself and read GetLoginInfoResult from what EndGetLoginInfo
        /// returns.
        /// </summary>
        System.IAsyncResult PhoboWebServiceSoap.BeginGetLoginInfo(GetLoginInfoRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLoginInfo(request, callback, asyncState);
        }

        GetLoginInfoResponse PhoboWebServiceSoap.EndGetLoginInfo(System.IAsyncResult result) {
            return base.Channel.EndGetLoginInfo(result);
        }

        GetOrderInfoResponse PhoboWebServiceSoap.GetOrderInfo(GetOrderInfoRequest request) {
            return base.Channel.GetOrderInfo(request);
        }

        /// <summary>
        /// Same unwrapping as GetLoginInfo: wrap the header in a GetOrderInfoRequest, call the
        /// explicit overload through the interface cast, and return GetOrderInfoResult.
        /// </summary>
        public OrderInfo GetOrderInfo(WebUserAuthHeader WebUserAuthHeader) {
            GetOrderInfoRequest inValue = new GetOrderInfoRequest();
            inValue.WebUserAuthHeader = WebUserAuthHeader;
            GetOrderInfoResponse retVal = ((PhoboWebServiceSoap)(this)).GetOrderInfo(inValue);
            return retVal.GetOrderInfoResult;
        }

        System.IAsyncResult PhoboWebServiceSoap.BeginGetOrderInfo(GetOrderInfoRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOrderInfo(request, callback, asyncState);
        }

        GetOrderInfoResponse PhoboWebServiceSoap.EndGetOrderInfo(System.IAsyncResult result) {
            return base.Channel.EndGetOrderInfo(result);
        }

        /// <summary>
        /// The order id is forwarded as given, and the OrderBasketInfo is returned as the channel
        /// deserializes it.
        /// </summary>
        public OrderBasketInfo OrderBasket(int aOrdID) {
            return base.Channel.OrderBasket(aOrdID);
        }

        System.IAsyncResult PhoboWebServiceSoap.BeginOrderBasket(int aOrdID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginOrderBasket(aOrdID, callback, asyncState);
        }

        OrderBasketInfo PhoboWebServiceSoap.EndOrderBasket(System.IAsyncResult result) {
            return base.Channel.EndOrderBasket(result);
        }

        /// <summary>
        /// Returns the int the service replies with. If the service cannot be reached, the result
        /// is an exception from the channel, not a special return value.
        /// </summary>
        public int Ping() {
            return base.Channel.Ping();
        }

        System.IAsyncResult PhoboWebServiceSoap.BeginPing(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPing(callback, asyncState);
        }

        int PhoboWebServiceSoap.EndPing(System.IAsyncResult result) {
            return base.Channel.EndPing(result);
        }

        /// <summary>
        /// Returns nothing. Any exception the channel raises during the call still reaches the
        /// caller, because nothing here catches it.
        /// </summary>
        public void ReportException(string aGUID, string aReport) {
            base.Channel.ReportException(aGUID, aReport);
        }

        System.IAsyncResult PhoboWebServiceSoap.BeginReportException(string aGUID, string aReport, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReportException(aGUID, aReport, callback, asyncState);
        }

        /// <summary>
        /// Must still be called even though there is no result, because failures of the
        /// asynchronous call are observed only here.
        /// </summary>
        void PhoboWebServiceSoap.EndReportException(System.IAsyncResult result) {
            base.Channel.EndReportException(result);
        }

        public AddressUpdatedInfo UpdateAddress(AddressInfo aAddressInfo) {
            return base.Channel.UpdateAddress(aAddressInfo);
        }

        System.IAsyncResult PhoboWebServiceSoap.BeginUpdateAddress(AddressInfo aAddressInfo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateAddress(aAddressInfo, callback, asyncState);
        }

        AddressUpdatedInfo PhoboWebServiceSoap.EndUpdateAddress(System.IAsyncResult result) {
            return base.Channel.EndUpdateAddress(result);
        }

        /// <summary>
        /// Explicit and void. aDegID is passed first and aRelID second; both are int, so the
        /// compiler cannot catch a swapped pair.
        /// </summary>
        void PhoboWebServiceSoap.UpdateDesignVersion(int aDegID, int aRelID) {
            base.Channel.UpdateDesignVersion(aDegID, aRelID);
        }

        System.IAsyncResult PhoboWebServiceSoap.BeginUpdateDesignVersion(int aDegID, int aRelID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateDesignVersion(aDegID, aRelID, callback, asyncState);
        }

        void PhoboWebServiceSoap.EndUpdateDesignVersion(System.IAsyncResult result) {
            base.Channel.EndUpdateDesignVersion(result);
        }

        /// <summary>
        /// Event-based entry point. The three delegates are built on first use and kept in fields,
        /// and the call returns at once while ClientBase runs the Begin, End and completion steps.
        /// </summary>
        public void GetLastReplicationStampAsync(object userState) {
            // After the first call these fields are non-null, so later calls reuse the same
            // delegate objects instead of building new ones.
            if ((this.onBeginGetLastReplicationStampDelegate == null)) {
                this.onBeginGetLastReplicationStampDelegate = new BeginOperationDelegate(this.OnBeginGetLastReplicationStamp);
            }
            if ((this.onEndGetLastReplicationStampDelegate == null)) {
                this.onEndGetLastReplicationStampDelegate = new EndOperationDelegate(this.OnEndGetLastReplicationStamp);
            }
            if ((this.onGetLastReplicationStampCompletedDelegate == null)) {
                this.onGetLastReplicationStampCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLastReplicationStampCompleted);
            }
            // inValues is null because the operation takes no arguments, and
            // OnBeginGetLastReplicationStamp never reads it. userState comes back as UserState on
            // the completed event arguments, letting a handler tell overlapping calls apart.
            base.InvokeAsync(this.onBeginGetLastReplicationStampDelegate, null, this.onEndGetLastReplicationStampDelegate, this.onGetLastReplicationStampCompletedDelegate, userState);
        }

        /// <summary>
        /// Adapter with the shape InvokeAsync expects. inValues is ignored because there is nothing
        /// to send, and the cast is needed to reach the explicit BeginAllocatePublicationID.
        /// </summary>
        private System.IAsyncResult OnBeginAllocatePublicationID(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((PhoboWebServiceSoap)(this)).BeginAllocatePublicationID(callback, asyncState);
        }

        /// <summary>
        /// Boxes the int into a one-element array. OperationCompletedEventArgs&lt;int&gt;.Result
        /// later unboxes element 0, so the value must sit at index 0 as a boxed int.
        /// </summary>
        private object[] OnEndAllocatePublicationID(System.IAsyncResult result) {
            int retVal = ((PhoboWebServiceSoap)(this)).EndAllocatePublicationID(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Runs as the posted completion callback. The event field is read at this moment, so a
        /// handler added after the call started still receives the result; with no handler, the
        /// result and any error are dropped.
        /// </summary>
        private void OnAllocatePublicationIDCompleted(object state) {
            if ((this.AllocatePublicationIDCompleted != null)) {
                // state is the InvokeAsyncCompletedEventArgs that ClientBase filled with the OnEnd
                // array, any caught exception, the cancelled flag and the caller's userState.
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AllocatePublicationIDCompleted(this, new AllocatePublicationIDCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
    }

    /// <summary>
    /// Shared base for the typed completed-event arguments. It keeps the raw object array from an
    /// OnEnd adapter and exposes element 0 as Result of type T, while Error, Cancelled and
    /// UserState come from AsyncCompletedEventArgs.
    /// </summary>
    public class OperationCompletedEventArgs<T> : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Holds a reference to the OnEnd array itself; no copy is made.
        /// </summary>
        private object[] results;

        public OperationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public T Result {
            get {
                // RaiseExceptionIfNecessary throws a TargetInvocationException wrapping Error if
                // the call failed, or an InvalidOperationException if it was cancelled. A failed
                // call therefore never yields a default Result.
                base.RaiseExceptionIfNecessary();
                // For value types this is an unboxing cast and needs the exact boxed type. With T
                // = int, element 0 must be a boxed int; a boxed long would throw
                // InvalidCastException.
                return ((T)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Each subclass only fixes T. For example, an OnEnd array of { 42 } with Error null and
    /// Cancelled false gives AllocatePublicationIDCompletedEventArgs.Result == 42.
    /// </summary>
    public class AllocatePublicationIDCompletedEventArgs : OperationCompletedEventArgs<int> {
        public AllocatePublicationIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class CalcBasketCompletedEventArgs : OperationCompletedEventArgs<BasketCreatedInfo> {
        public CalcBasketCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class CalcBasket2CompletedEventArgs : OperationCompletedEventArgs<OrderCreatedInfo> {
        public CalcBasket2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// T is long here, so Result needs element 0 to be a boxed long. A boxed int would fail the
    /// unboxing cast even though the number would fit.
    /// </summary>
    public class CheckFileResumeCompletedEventArgs : OperationCompletedEventArgs<long> {
        public CheckFileResumeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class CheckForUpdatedDesignsCompletedEventArgs : OperationCompletedEventArgs<DesignVersion[]> {
        public CheckForUpdatedDesignsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class CheckForUpdatesCompletedEventArgs : OperationCompletedEventArgs<CheckForUpdatesResult> {
        public CheckForUpdatesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class CheckInstalledFontsCompletedEventArgs : OperationCompletedEventArgs<string[]> {
        public CheckInstalledFontsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class CreateBasketCompletedEventArgs : OperationCompletedEventArgs<BasketCreatedInfo> {
        public CreateBasketCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class CreateBasket2CompletedEventArgs : OperationCompletedEventArgs<OrderCreatedInfo> {
        public CreateBasket2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class CreateStampReplicationPackageCompletedEventArgs : OperationCompletedEventArgs<int> {
        public CreateStampReplicationPackageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// For typed DataTable results, Result is a reference cast. A null element 0 therefore yields
    /// null rather than an exception.
    /// </summary>
    public class GetCountryTableCompletedEventArgs : OperationCompletedEventArgs<Countries.CountryDataTable> {
        public GetCountryTableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetCurrentPricesCompletedEventArgs : OperationCompletedEventArgs<ProductPrices.ProductPriceDataTable> {
        public GetCurrentPricesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetCurrentReleaseCompletedEventArgs : OperationCompletedEventArgs<int> {
        public GetCurrentReleaseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetCurrentVersionCompletedEventArgs : OperationCompletedEventArgs<string> {
        public GetCurrentVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetDesignDataPackageInfoCompletedEventArgs : OperationCompletedEventArgs<DownloadURLInfo> {
        public GetDesignDataPackageInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetDesignDataPackageUrlCompletedEventArgs : OperationCompletedEventArgs<string> {
        public GetDesignDataPackageUrlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetFontsDownloadURLCompletedEventArgs : OperationCompletedEventArgs<RequiredFontDownloadInfo[]> {
        public GetFontsDownloadURLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetFontsURLCompletedEventArgs : OperationCompletedEventArgs<RequiredFontInfo[]> {
        public GetFontsURLCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetFullPriceSetCompletedEventArgs : OperationCompletedEventArgs<FullPriceSetInfo[]> {
        public GetFullPriceSetCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// OnGetLastReplicationStampCompleted builds this type from the one-element array { retVal }
    /// produced by OnEndGetLastReplicationStamp, so Result is that boxed int unboxed.
    /// </summary>
    public class GetLastReplicationStampCompletedEventArgs : OperationCompletedEventArgs<int> {
        public GetLastReplicationStampCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetLoginInfoCompletedEventArgs : OperationCompletedEventArgs<LoginInfo> {
        public GetLoginInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetMergeReleaseResultCompletedEventArgs : OperationCompletedEventArgs<MergeReleaseResult> {
        public GetMergeReleaseResultCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetOrderInfoCompletedEventArgs : OperationCompletedEventArgs<OrderInfo> {
        public GetOrderInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetPriceInfoCompletedEventArgs : OperationCompletedEventArgs<PriceInfo> {
        public GetPriceInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetPublicationDownloadUrlCompletedEventArgs : OperationCompletedEventArgs<string> {
        public GetPublicationDownloadUrlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetPublicationFilesCompletedEventArgs : OperationCompletedEventArgs<string[]> {
        public GetPublicationFilesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetPublicationFiles2CompletedEventArgs : OperationCompletedEventArgs<DownloadFileInfo[]> {
        public GetPublicationFiles2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetRequiredFontsCompletedEventArgs : OperationCompletedEventArgs<RequiredFontInfo[]> {
        public GetRequiredFontsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetStampPackageUrlCompletedEventArgs : OperationCompletedEventArgs<DownloadURLInfo> {
        public GetStampPackageUrlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetSubjectTableCompletedEventArgs : OperationCompletedEventArgs<Subjects.SubjectDataTable> {
        public GetSubjectTableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetTransportTableCompletedEventArgs : OperationCompletedEventArgs<Transports.TransportDataTable> {
        public GetTransportTableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class GetVoucherInfoCompletedEventArgs : OperationCompletedEventArgs<VoucherInfo> {
        public GetVoucherInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class OrderBasketCompletedEventArgs : OperationCompletedEventArgs<OrderBasketInfo> {
        public OrderBasketCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Result here is the int Ping reply, read only after the error and cancellation checks in the
    /// base class pass.
    /// </summary>
    public class PingCompletedEventArgs : OperationCompletedEventArgs<int> {
        public PingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// A bool result unboxes the same way. On failure the caller never sees a default false,
    /// because Result throws first.
    /// </summary>
    public class PublishBookCompletedEventArgs : OperationCompletedEventArgs<bool> {
        public PublishBookCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class SelectOrderedPublicationsCompletedEventArgs : OperationCompletedEventArgs<int[]> {
        public SelectOrderedPublicationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class SelectPublicationsStatesCompletedEventArgs : OperationCompletedEventArgs<PublicationState[]> {
        public SelectPublicationsStatesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class UpdateAddressCompletedEventArgs : OperationCompletedEventArgs<AddressUpdatedInfo> {
        public UpdateAddressCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    /// <summary>
    /// Same pattern as PublishBookCompletedEventArgs: a bool in element 0, guarded by the same
    /// error and cancellation checks.
    /// </summary>
    public class ValidatePublicationCompletedEventArgs : OperationCompletedEventArgs<bool> {
        public ValidatePublicationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
}
