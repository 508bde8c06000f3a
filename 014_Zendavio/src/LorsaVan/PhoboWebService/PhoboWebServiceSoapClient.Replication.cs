/*
 * Routes replication, publication-download and maintenance operations of the same client proxy to
 * its WCF channel. Each is offered as a blocking call, a public Begin/End pair marked
 * EditorBrowsable(Advanced), and an event-based XAsync form. The XAsync path boxes the arguments
 * into an object array and lets ClientBase.InvokeAsync start the OnBegin adapter, which unboxes
 * them by index. It then runs the OnEnd adapter, which boxes any reply into an array, and finally
 * posts OnCompleted to raise the XCompleted event. Void operations return null from OnEnd and
 * raise a plain AsyncCompletedEventArgs.
 */
namespace Zendavio.LorsaVan.PhoboWebService {
    public partial class PhoboWebServiceSoapClient : System.ServiceModel.ClientBase<PhoboWebServiceSoap>, PhoboWebServiceSoap {
        
        /// <summary>
        /// Unboxes the single argument that InvokeAsync passes through. Index 0 must hold the boxed
        /// int built in ClearMergeReleaseResultAsync; any other boxed type at that index makes the
        /// cast throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginClearMergeReleaseResult(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int aRelID = ((int)(inValues[0]));
            return this.BeginClearMergeReleaseResult(aRelID, callback, asyncState);
        }
        
        /// <summary>
        /// There is no reply value, so the adapter returns null. e.Results is then null, and the
        /// completion handler must not read it.
        /// </summary>
        private object[] OnEndClearMergeReleaseResult(System.IAsyncResult result) {
            this.EndClearMergeReleaseResult(result);
            return null;
        }
        
        /// <summary>
        /// Runs through the posted SendOrPostCallback. Only Error, Cancelled and UserState are
        /// forwarded, because this operation has no result.
        /// </summary>
        private void OnClearMergeReleaseResultCompleted(object state) {
            if ((this.ClearMergeReleaseResultCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.ClearMergeReleaseResultCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ClearMergeReleaseResultAsync(int aRelID) {
            // Shorthand that passes a null userState, so the completed event reports UserState as
            // null.
            this.ClearMergeReleaseResultAsync(aRelID, null);
        }
        
        /// <remarks/>
        public void ClearMergeReleaseResultAsync(int aRelID, object userState) {
            // The three delegates are created on the first call and stored in fields, so repeated
            // ClearMergeReleaseResultAsync calls do not build new delegate objects.
            if ((this.onBeginClearMergeReleaseResultDelegate == null)) {
                this.onBeginClearMergeReleaseResultDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginClearMergeReleaseResult);
            }
            if ((this.onEndClearMergeReleaseResultDelegate == null)) {
                this.onEndClearMergeReleaseResultDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndClearMergeReleaseResult);
            }
            if ((this.onClearMergeReleaseResultCompletedDelegate == null)) {
                this.onClearMergeReleaseResultCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnClearMergeReleaseResultCompleted);
            }
            // InvokeAsync returns immediately and runs the Begin adapter with { aRelID }. When the
            // reply arrives it calls the End adapter, catching any exception into Error. It posts
            // the completion delegate to the synchronization context that was current at this
            // call, so a call started on a UI thread raises ClearMergeReleaseResultCompleted on
            // that thread.
            base.InvokeAsync(this.onBeginClearMergeReleaseResultDelegate, new object[] {
                        aRelID}, this.onEndClearMergeReleaseResultDelegate, this.onClearMergeReleaseResultCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public MergeReleaseResult GetMergeReleaseResult(out string aResult, int aRelID) {
            // The out string comes before aRelID in the signature. One reply fills two values: the
            // MergeReleaseResult returned and the aResult string set through the out parameter.
            return base.Channel.GetMergeReleaseResult(out aResult, aRelID);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMergeReleaseResult(int aRelID, System.AsyncCallback callback, object asyncState) {
            // Only the input aRelID is sent at Begin time; the out value becomes available only
            // when EndGetMergeReleaseResult is called.
            return base.Channel.BeginGetMergeReleaseResult(aRelID, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MergeReleaseResult EndGetMergeReleaseResult(out string aResult, System.IAsyncResult result) {
            // Delivers the out string and the return value together. It must receive the
            // IAsyncResult from BeginGetMergeReleaseResult and throws any failure of the call.
            return base.Channel.EndGetMergeReleaseResult(out aResult, result);
        }
        
        private System.IAsyncResult OnBeginGetMergeReleaseResult(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Same index-0 unboxing as the other adapters; the array is the one built in
            // GetMergeReleaseResultAsync.
            int aRelID = ((int)(inValues[0]));
            return this.BeginGetMergeReleaseResult(aRelID, callback, asyncState);
        }
        
        private object[] OnEndGetMergeReleaseResult(System.IAsyncResult result) {
            // GetDefaultValueForInitialization<string>() yields default(string), which is null.
            // The out call must assign aResult anyway, so this initial value is never observed.
            string aResult = this.GetDefaultValueForInitialization<string>();
            MergeReleaseResult retVal = this.EndGetMergeReleaseResult(out aResult, result);
            // The array order is aResult at index 0 and retVal at index 1. Any code that reads
            // e.Results for this operation depends on these positions.
            return new object[] {
                    aResult,
                    retVal};
        }
        
        /// <summary>
        /// Hands the whole two-element Results array to the event arguments, together with Error,
        /// Cancelled and UserState.
        /// </summary>
        private void OnGetMergeReleaseResultCompleted(object state) {
            if ((this.GetMergeReleaseResultCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMergeReleaseResultCompleted(this, new GetMergeReleaseResultCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetMergeReleaseResultAsync(int aRelID) {
            this.GetMergeReleaseResultAsync(aRelID, null);
        }
        
        /// <remarks/>
        public void GetMergeReleaseResultAsync(int aRelID, object userState) {
            // Uses the same lazy delegate caching as ClearMergeReleaseResultAsync. A handler
            // attached to GetMergeReleaseResultCompleted after this call still sees the outcome,
            // because the event is read only when the completion is posted.
            if ((this.onBeginGetMergeReleaseResultDelegate == null)) {
                this.onBeginGetMergeReleaseResultDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetMergeReleaseResult);
            }
            if ((this.onEndGetMergeReleaseResultDelegate == null)) {
                this.onEndGetMergeReleaseResultDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndGetMergeReleaseResult);
            }
            if ((this.onGetMergeReleaseResultCompletedDelegate == null)) {
                this.onGetMergeReleaseResultCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMergeReleaseResultCompleted);
            }
            // Example: GetMergeReleaseResultAsync(5, tag) stores { 5 };
            // OnBeginGetMergeReleaseResult unboxes 5, and the completed event reports tag as
            // UserState.
            base.InvokeAsync(this.onBeginGetMergeReleaseResultDelegate, new object[] {
                        aRelID}, this.onEndGetMergeReleaseResultDelegate, this.onGetMergeReleaseResultCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void DumpPictures() {
            // Takes no arguments and returns nothing. Any exception raised by the channel reaches
            // the caller directly.
            base.Channel.DumpPictures();
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDumpPictures(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDumpPictures(callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDumpPictures(System.IAsyncResult result) {
            base.Channel.EndDumpPictures(result);
        }
        
        /// <summary>
        /// DumpPicturesAsync passes null as inValues for this operation, and the adapter never
        /// reads it.
        /// </summary>
        private System.IAsyncResult OnBeginDumpPictures(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginDumpPictures(callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because there is no reply value; OnDumpPicturesCompleted forwards only
        /// Error, Cancelled and UserState.
        /// </summary>
        private object[] OnEndDumpPictures(System.IAsyncResult result) {
            this.EndDumpPictures(result);
            return null;
        }
        
        private void OnDumpPicturesCompleted(object state) {
            if ((this.DumpPicturesCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.DumpPicturesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DumpPicturesAsync() {
            this.DumpPicturesAsync(null);
        }
        
        /// <remarks/>
        public void DumpPicturesAsync(object userState) {
            if ((this.onBeginDumpPicturesDelegate == null)) {
                this.onBeginDumpPicturesDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginDumpPictures);
            }
            if ((this.onEndDumpPicturesDelegate == null)) {
                this.onEndDumpPicturesDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndDumpPictures);
            }
            if ((this.onDumpPicturesCompletedDelegate == null)) {
                this.onDumpPicturesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDumpPicturesCompleted);
            }
            // The null inValues matches the parameterless operation; it reaches
            // OnBeginDumpPictures unchanged.
            base.InvokeAsync(this.onBeginDumpPicturesDelegate, null, this.onEndDumpPicturesDelegate, this.onDumpPicturesCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void ReintegrateBaseData(int aRelID) {
            // aRelID is forwarded unchanged, and nothing comes back on success.
            base.Channel.ReintegrateBaseData(aRelID);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginReintegrateBaseData(int aRelID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReintegrateBaseData(aRelID, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndReintegrateBaseData(System.IAsyncResult result) {
            base.Channel.EndReintegrateBaseData(result);
        }
        
        private System.IAsyncResult OnBeginReintegrateBaseData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Unboxes aRelID from index 0 of the array built in ReintegrateBaseDataAsync; that
            // array always has exactly one boxed int.
            int aRelID = ((int)(inValues[0]));
            return this.BeginReintegrateBaseData(aRelID, callback, asyncState);
        }
        
        private object[] OnEndReintegrateBaseData(System.IAsyncResult result) {
            this.EndReintegrateBaseData(result);
            return null;
        }
        
        /// <summary>
        /// No result is forwarded. A handler learns whether the operation succeeded only by
        /// checking Error and Cancelled.
        /// </summary>
        private void OnReintegrateBaseDataCompleted(object state) {
            if ((this.ReintegrateBaseDataCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.ReintegrateBaseDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ReintegrateBaseDataAsync(int aRelID) {
            this.ReintegrateBaseDataAsync(aRelID, null);
        }
        
        /// <remarks/>
        public void ReintegrateBaseDataAsync(int aRelID, object userState) {
            if ((this.onBeginReintegrateBaseDataDelegate == null)) {
                this.onBeginReintegrateBaseDataDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginReintegrateBaseData);
            }
            if ((this.onEndReintegrateBaseDataDelegate == null)) {
                this.onEndReintegrateBaseDataDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndReintegrateBaseData);
            }
            if ((this.onReintegrateBaseDataCompletedDelegate == null)) {
                this.onReintegrateBaseDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReintegrateBaseDataCompleted);
            }
            // The argument array carries aRelID alone; its position must match the index read in
            // OnBeginReintegrateBaseData.
            base.InvokeAsync(this.onBeginReintegrateBaseDataDelegate, new object[] {
                        aRelID}, this.onEndReintegrateBaseDataDelegate, this.onReintegrateBaseDataCompletedDelegate, userState);
        }

        /// <remarks/>
        public DownloadFileInfo[] GetPublicationFiles2(int aPubID) {
            // The array is returned as the channel deserializes it; nothing is filtered or copied
            // here.
            return base.Channel.GetPublicationFiles2(aPubID);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPublicationFiles2(int aPubID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPublicationFiles2(aPubID, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DownloadFileInfo[] EndGetPublicationFiles2(System.IAsyncResult result) {
            return base.Channel.EndGetPublicationFiles2(result);
        }
        
        private System.IAsyncResult OnBeginGetPublicationFiles2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int aPubID = ((int)(inValues[0]));
            // Example: GetPublicationFiles2Async(7) stores { 7 }, and this adapter unboxes 7 and
            // passes it to BeginGetPublicationFiles2.
            return this.BeginGetPublicationFiles2(aPubID, callback, asyncState);
        }
        
        private object[] OnEndGetPublicationFiles2(System.IAsyncResult result) {
            // The array result is a single object, so it becomes the one element of { retVal }.
            // GetPublicationFiles2CompletedEventArgs.Result casts it back to DownloadFileInfo[].
            DownloadFileInfo[] retVal = this.EndGetPublicationFiles2(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Wraps e.Results in the typed arguments only if a handler exists; otherwise the file list
        /// and any error are discarded.
        /// </summary>
        private void OnGetPublicationFiles2Completed(object state) {
            if ((this.GetPublicationFiles2Completed != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPublicationFiles2Completed(this, new GetPublicationFiles2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetPublicationFiles2Async(int aPubID) {
            this.GetPublicationFiles2Async(aPubID, null);
        }
        
        /// <remarks/>
        public void GetPublicationFiles2Async(int aPubID, object userState) {
            if ((this.onBeginGetPublicationFiles2Delegate == null)) {
                this.onBeginGetPublicationFiles2Delegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetPublicationFiles2);
            }
            if ((this.onEndGetPublicationFiles2Delegate == null)) {
                this.onEndGetPublicationFiles2Delegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndGetPublicationFiles2);
            }
            if ((this.onGetPublicationFiles2CompletedDelegate == null)) {
                this.onGetPublicationFiles2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPublicationFiles2Completed);
            }
            base.InvokeAsync(this.onBeginGetPublicationFiles2Delegate, new object[] {
                        aPubID}, this.onEndGetPublicationFiles2Delegate, this.onGetPublicationFiles2CompletedDelegate, userState);
        }
        
        /// <remarks/>
        public string GetPublicationDownloadUrl(int aPubID) {
            // Returns the reply string unchanged; the proxy does no URL parsing or checking.
            return base.Channel.GetPublicationDownloadUrl(aPubID);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPublicationDownloadUrl(int aPubID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPublicationDownloadUrl(aPubID, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetPublicationDownloadUrl(System.IAsyncResult result) {
            return base.Channel.EndGetPublicationDownloadUrl(result);
        }
        
        private System.IAsyncResult OnBeginGetPublicationDownloadUrl(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int aPubID = ((int)(inValues[0]));
            return this.BeginGetPublicationDownloadUrl(aPubID, callback, asyncState);
        }
        
        private object[] OnEndGetPublicationDownloadUrl(System.IAsyncResult result) {
            // Boxes the string into a one-element array whose index 0
            // GetPublicationDownloadUrlCompletedEventArgs.Result reads back as a string.
            string retVal = this.EndGetPublicationDownloadUrl(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPublicationDownloadUrlCompleted(object state) {
            if ((this.GetPublicationDownloadUrlCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPublicationDownloadUrlCompleted(this, new GetPublicationDownloadUrlCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetPublicationDownloadUrlAsync(int aPubID) {
            this.GetPublicationDownloadUrlAsync(aPubID, null);
        }

        /// <remarks/>
        public void GetPublicationDownloadUrlAsync(int aPubID, object userState) {
            if ((this.onBeginGetPublicationDownloadUrlDelegate == null)) {
                this.onBeginGetPublicationDownloadUrlDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetPublicationDownloadUrl);
            }
            if ((this.onEndGetPublicationDownloadUrlDelegate == null)) {
                this.onEndGetPublicationDownloadUrlDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndGetPublicationDownloadUrl);
            }
            if ((this.onGetPublicationDownloadUrlCompletedDelegate == null)) {
                this.onGetPublicationDownloadUrlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPublicationDownloadUrlCompleted);
            }
            base.InvokeAsync(this.onBeginGetPublicationDownloadUrlDelegate, new object[] {
                        aPubID}, this.onEndGetPublicationDownloadUrlDelegate, this.onGetPublicationDownloadUrlCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void CommitPublicationDownload(int aPubID) {
            // Void operation taking the publication id. Success is signalled only by the absence
            // of an exception.
            base.Channel.CommitPublicationDownload(aPubID);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCommitPublicationDownload(int aPubID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCommitPublicationDownload(aPubID, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndCommitPublicationDownload(System.IAsyncResult result) {
            base.Channel.EndCommitPublicationDownload(result);
        }
        
        private System.IAsyncResult OnBeginCommitPublicationDownload(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int aPubID = ((int)(inValues[0]));
            // Unboxes aPubID from the array built in CommitPublicationDownloadAsync.
            return this.BeginCommitPublicationDownload(aPubID, callback, asyncState);
        }
        
        private object[] OnEndCommitPublicationDownload(System.IAsyncResult result) {
            this.EndCommitPublicationDownload(result);
            return null;
        }
        
        /// <summary>
        /// The handler sees only Error, Cancelled and UserState, so a caller tracking several
        /// commits must pass a distinct userState to each.
        /// </summary>
        private void OnCommitPublicationDownloadCompleted(object state) {
            if ((this.CommitPublicationDownloadCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.CommitPublicationDownloadCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CommitPublicationDownloadAsync(int aPubID) {
            this.CommitPublicationDownloadAsync(aPubID, null);
        }

        /// <remarks/>
        public void CommitPublicationDownloadAsync(int aPubID, object userState) {
            if ((this.onBeginCommitPublicationDownloadDelegate == null)) {
                this.onBeginCommitPublicationDownloadDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginCommitPublicationDownload);
            }
            if ((this.onEndCommitPublicationDownloadDelegate == null)) {
                this.onEndCommitPublicationDownloadDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndCommitPublicationDownload);
            }
            if ((this.onCommitPublicationDownloadCompletedDelegate == null)) {
                this.onCommitPublicationDownloadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCommitPublicationDownloadCompleted);
            }
            base.InvokeAsync(this.onBeginCommitPublicationDownloadDelegate, new object[] {
                        aPubID}, this.onEndCommitPublicationDownloadDelegate, this.onCommitPublicationDownloadCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void ClearWebCache() {
            // No arguments and no result. A failure of the call surfaces as an exception from the
            // channel.
            base.Channel.ClearWebCache();
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginClearWebCache(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginClearWebCache(callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndClearWebCache(System.IAsyncResult result) {
            base.Channel.EndClearWebCache(result);
        }
        
        private System.IAsyncResult OnBeginClearWebCache(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginClearWebCache(callback, asyncState);
        }
        
        private object[] OnEndClearWebCache(System.IAsyncResult result) {
            this.EndClearWebCache(result);
            return null;
        }
        
        private void OnClearWebCacheCompleted(object state) {
            if ((this.ClearWebCacheCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.ClearWebCacheCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ClearWebCacheAsync() {
            this.ClearWebCacheAsync(null);
        }
        
        /// <remarks/>
        public void ClearWebCacheAsync(object userState) {
            if ((this.onBeginClearWebCacheDelegate == null)) {
                this.onBeginClearWebCacheDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginClearWebCache);
            }
            if ((this.onEndClearWebCacheDelegate == null)) {
                this.onEndClearWebCacheDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndClearWebCache);
            }
            if ((this.onClearWebCacheCompletedDelegate == null)) {
                this.onClearWebCacheCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnClearWebCacheCompleted);
            }
            // ClearWebCacheAsync sends no arguments, so InvokeAsync receives null for inValues.
            base.InvokeAsync(this.onBeginClearWebCacheDelegate, null, this.onEndClearWebCacheDelegate, this.onClearWebCacheCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public DownloadURLInfo GetStampPackageUrl() {
            // Parameterless call returning a DownloadURLInfo object as deserialized from the
            // reply.
            return base.Channel.GetStampPackageUrl();
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetStampPackageUrl(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetStampPackageUrl(callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DownloadURLInfo EndGetStampPackageUrl(System.IAsyncResult result) {
            return base.Channel.EndGetStampPackageUrl(result);
        }
        
        private System.IAsyncResult OnBeginGetStampPackageUrl(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetStampPackageUrl(callback, asyncState);
        }
        
        private object[] OnEndGetStampPackageUrl(System.IAsyncResult result) {
            // The DownloadURLInfo is boxed as a reference into { retVal }, and
            // GetStampPackageUrlCompletedEventArgs.Result casts it back.
            DownloadURLInfo retVal = this.EndGetStampPackageUrl(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetStampPackageUrlCompleted(object state) {
            if ((this.GetStampPackageUrlCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetStampPackageUrlCompleted(this, new GetStampPackageUrlCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetStampPackageUrlAsync() {
            this.GetStampPackageUrlAsync(null);
        }
        
        /// <remarks/>
        public void GetStampPackageUrlAsync(object userState) {
            if ((this.onBeginGetStampPackageUrlDelegate == null)) {
                this.onBeginGetStampPackageUrlDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetStampPackageUrl);
            }
            if ((this.onEndGetStampPackageUrlDelegate == null)) {
                this.onEndGetStampPackageUrlDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndGetStampPackageUrl);
            }
            if ((this.onGetStampPackageUrlCompletedDelegate == null)) {
                this.onGetStampPackageUrlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetStampPackageUrlCompleted);
            }
            base.InvokeAsync(this.onBeginGetStampPackageUrlDelegate, null, this.onEndGetStampPackageUrlDelegate, this.onGetStampPackageUrlCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public int CreateStampReplicationPackage(int aLastStamp) {
            // Sends aLastStamp and returns an int. In the event-based path that int is boxed into
            // { retVal } and read back as CreateStampReplicationPackageCompletedEventArgs.Result.
            return base.Channel.CreateStampReplicationPackage(aLastStamp);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateStampReplicationPackage(int aLastStamp, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateStampReplicationPackage(aLastStamp, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCreateStampReplicationPackage(System.IAsyncResult result) {
            return base.Channel.EndCreateStampReplicationPackage(result);
        }
        
        private System.IAsyncResult OnBeginCreateStampReplicationPackage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Example: CreateStampReplicationPackageAsync(120) stores { 120 }, and this adapter
            // unboxes 120 before starting the Begin call.
            int aLastStamp = ((int)(inValues[0]));
            return this.BeginCreateStampReplicationPackage(aLastStamp, callback, asyncState);
        }
        
        private object[] OnEndCreateStampReplicationPackage(System.IAsyncResult result) {
            // The int must stay boxed as int, because the typed event arguments unbox element 0
            // with an exact int cast.
            int retVal = this.EndCreateStampReplicationPackage(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCreateStampReplicationPackageCompleted(object state) {
            if ((this.CreateStampReplicationPackageCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateStampReplicationPackageCompleted(this, new CreateStampReplicationPackageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CreateStampReplicationPackageAsync(int aLastStamp) {
            this.CreateStampReplicationPackageAsync(aLastStamp, null);
        }

        /// <remarks/>
        public void CreateStampReplicationPackageAsync(int aLastStamp, object userState) {
            if ((this.onBeginCreateStampReplicationPackageDelegate == null)) {
                this.onBeginCreateStampReplicationPackageDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginCreateStampReplicationPackage);
            }
            if ((this.onEndCreateStampReplicationPackageDelegate == null)) {
                this.onEndCreateStampReplicationPackageDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndCreateStampReplicationPackage);
            }
            if ((this.onCreateStampReplicationPackageCompletedDelegate == null)) {
                this.onCreateStampReplicationPackageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateStampReplicationPackageCompleted);
            }
            base.InvokeAsync(this.onBeginCreateStampReplicationPackageDelegate, new object[] {
                        aLastStamp}, this.onEndCreateStampReplicationPackageDelegate, this.onCreateStampReplicationPackageCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void MergeStampPackage(int aStamp) {
            // Sends aStamp and returns nothing. An exception from the channel is the only failure
            // signal.
            base.Channel.MergeStampPackage(aStamp);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginMergeStampPackage(int aStamp, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMergeStampPackage(aStamp, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndMergeStampPackage(System.IAsyncResult result) {
            base.Channel.EndMergeStampPackage(result);
        }
        
        private System.IAsyncResult OnBeginMergeStampPackage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Unboxes aStamp from index 0 of the array built in MergeStampPackageAsync.
            int aStamp = ((int)(inValues[0]));
            return this.BeginMergeStampPackage(aStamp, callback, asyncState);
        }
        
        private object[] OnEndMergeStampPackage(System.IAsyncResult result) {
            // Returns null because there is no reply; OnMergeStampPackageCompleted raises a plain
            // AsyncCompletedEventArgs.
            this.EndMergeStampPackage(result);
            return null;
        }
        
        private void OnMergeStampPackageCompleted(object state) {
            if ((this.MergeStampPackageCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.MergeStampPackageCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void MergeStampPackageAsync(int aStamp) {
            this.MergeStampPackageAsync(aStamp, null);
        }

        /// <remarks/>
        public void MergeStampPackageAsync(int aStamp, object userState) {
            if ((this.onBeginMergeStampPackageDelegate == null)) {
                this.onBeginMergeStampPackageDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginMergeStampPackage);
            }
            if ((this.onEndMergeStampPackageDelegate == null)) {
                this.onEndMergeStampPackageDelegate = new System.ServiceModel.ClientBase<PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndMergeStampPackage);
            }
            if ((this.onMergeStampPackageCompletedDelegate == null)) {
                this.onMergeStampPackageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMergeStampPackageCompleted);
            }
            base.InvokeAsync(this.onBeginMergeStampPackageDelegate, new object[] {
                        aStamp}, this.onEndMergeStampPackageDelegate, this.onMergeStampPackageCompletedDelegate, userState);
        }

        /// <remarks/>
        public int GetLastReplicationStamp() {
            // Blocking form that returns the int reply. The event-based form is
            // GetLastReplicationStampAsync, which uses the adapters below.
            return base.Channel.GetLastReplicationStamp();
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLastReplicationStamp(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLastReplicationStamp(callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndGetLastReplicationStamp(System.IAsyncResult result) {
            return base.Channel.EndGetLastReplicationStamp(result);
        }
        
        private System.IAsyncResult OnBeginGetLastReplicationStamp(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Ignores inValues, which GetLastReplicationStampAsync(object userState) always passes
            // as null.
            return this.BeginGetLastReplicationStamp(callback, asyncState);
        }
        
        private object[] OnEndGetLastReplicationStamp(System.IAsyncResult result) {
            // Boxes the reply as { retVal }, and GetLastReplicationStampCompletedEventArgs.Result
            // unboxes it from index 0.
            int retVal = this.EndGetLastReplicationStamp(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetLastReplicationStampCompleted(object state) {
            // The event field is read when the completion is posted, so only handlers attached by
            // then receive the stamp.
            if ((this.GetLastReplicationStampCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLastReplicationStampCompleted(this, new GetLastReplicationStampCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetLastReplicationStampAsync() {
            // Forwards to GetLastReplicationStampAsync(object userState) with null. That overload
            // builds the cached delegates and starts InvokeAsync.
            this.GetLastReplicationStampAsync(null);
        }
    }
}
