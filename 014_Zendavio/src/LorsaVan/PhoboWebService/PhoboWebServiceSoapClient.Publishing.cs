/*
 * Forwards publishing and font operations from a WCF client to the PhoboWebServiceSoap channel in
 * three calling styles: a blocking call, a Begin/End pair, and an event-based XxxAsync method. The
 * event-based path runs through ClientBase.InvokeAsync. XxxAsync packs its arguments into an
 * object array. OnBeginXxx unpacks them by position and calls BeginXxx, OnEndXxx calls EndXxx and
 * packs its results into an object array, and OnXxxCompleted wraps those results and raises
 * XxxCompleted. The delegates for each operation are created on first use and cached in instance
 * fields.
 */
namespace Zendavio.LorsaVan.PhoboWebService {
    using System;
    
    
    public partial class PhoboWebServiceSoapClient : System.ServiceModel.ClientBase<PhoboWebServiceSoap>, PhoboWebServiceSoap {
        
        /// <summary>
        /// Starts the allocation without blocking the caller. The three delegates are built only
        /// while their fields are still null, so later calls reuse the same instances. No argument
        /// array is needed, so null goes to InvokeAsync in its place. userState is handed to
        /// InvokeAsync, which carries it through to the completion state.
        /// </summary>
        public void AllocatePublicationIDAsync(object userState) {
            if ((this.onBeginAllocatePublicationIDDelegate == null)) {
                this.onBeginAllocatePublicationIDDelegate = new BeginOperationDelegate(this.OnBeginAllocatePublicationID);
            }
            if ((this.onEndAllocatePublicationIDDelegate == null)) {
                this.onEndAllocatePublicationIDDelegate = new EndOperationDelegate(this.OnEndAllocatePublicationID);
            }
            if ((this.onAllocatePublicationIDCompletedDelegate == null)) {
                this.onAllocatePublicationIDCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAllocatePublicationIDCompleted);
            }
            // InvokeAsync calls the begin delegate, calls the end delegate once the call finishes,
            // and then posts the completed callback through the synchronization context captured
            // at the start. As a result, the completion handlers usually run on the thread that
            // made the call, such as a UI thread.
            base.InvokeAsync(this.onBeginAllocatePublicationIDDelegate, null, this.onEndAllocatePublicationIDDelegate, this.onAllocatePublicationIDCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns the channel's string array unchanged. The client does no
        /// checking, so a null or empty hash list goes to the channel exactly as given.
        /// </summary>
        public string[] CheckInstalledFonts(string[] aUserFontHashList) {
            return base.Channel.CheckInstalledFonts(aUserFontHashList);
        }
        
        /// <summary>
        /// Starts the call on the channel's asynchronous pattern. The returned IAsyncResult must
        /// later be passed to EndCheckInstalledFonts to obtain the result. The Advanced browsable
        /// state keeps this pair out of default IntelliSense listings in favour of the event-based
        /// method.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckInstalledFonts(string[] aUserFontHashList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckInstalledFonts(aUserFontHashList, callback, asyncState);
        }
        
        /// <summary>
        /// If the call started by BeginCheckInstalledFonts has not finished yet, this blocks until
        /// it does. Faults and communication errors from the remote call are thrown here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string[] EndCheckInstalledFonts(System.IAsyncResult result) {
            return base.Channel.EndCheckInstalledFonts(result);
        }
        
        /// <summary>
        /// Begin delegate for InvokeAsync. inValues is the array built in CheckInstalledFontsAsync,
        /// so index 0 holds the hash list. If that array's layout changes, this cast must change
        /// with it, or it throws InvalidCastException or IndexOutOfRangeException.
        /// </summary>
        private System.IAsyncResult OnBeginCheckInstalledFonts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string[] aUserFontHashList = ((string[])(inValues[0]));
            return this.BeginCheckInstalledFonts(aUserFontHashList, callback, asyncState);
        }
        
        /// <summary>
        /// End delegate. It places the returned string array as the single element of an object
        /// array, which InvokeAsync hands to OnCheckInstalledFontsCompleted as e.Results.
        /// </summary>
        private object[] OnEndCheckInstalledFonts(System.IAsyncResult result) {
            string[] retVal = this.EndCheckInstalledFonts(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// With no handler attached, nothing happens and the outcome, including any error, goes
        /// unobserved. state is the InvokeAsyncCompletedEventArgs that InvokeAsync built. Its
        /// results, error, cancellation flag and user state are copied into the typed event
        /// arguments.
        /// </summary>
        private void OnCheckInstalledFontsCompleted(object state) {
            if ((this.CheckInstalledFontsCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.CheckInstalledFontsCompleted(this, new CheckInstalledFontsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without user state. It passes null, so UserState cannot tell overlapping calls
        /// apart.
        /// </summary>
        public void CheckInstalledFontsAsync(string[] aUserFontHashList) {
            this.CheckInstalledFontsAsync(aUserFontHashList, null);
        }
        
        /// <summary>
        /// The argument array has a single element, the hash list, at the position
        /// OnBeginCheckInstalledFonts reads it from.
        /// </summary>
        public void CheckInstalledFontsAsync(string[] aUserFontHashList, object userState) {
            if ((this.onBeginCheckInstalledFontsDelegate == null)) {
                this.onBeginCheckInstalledFontsDelegate = new BeginOperationDelegate(this.OnBeginCheckInstalledFonts);
            }
            if ((this.onEndCheckInstalledFontsDelegate == null)) {
                this.onEndCheckInstalledFontsDelegate = new EndOperationDelegate(this.OnEndCheckInstalledFonts);
            }
            if ((this.onCheckInstalledFontsCompletedDelegate == null)) {
                this.onCheckInstalledFontsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckInstalledFontsCompleted);
            }
            base.InvokeAsync(this.onBeginCheckInstalledFontsDelegate, new object[] {
                        aUserFontHashList}, this.onEndCheckInstalledFontsDelegate, this.onCheckInstalledFontsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends the id array and culture string and returns the channel's
        /// RequiredFontInfo array unchanged.
        /// </summary>
        public RequiredFontInfo[] GetRequiredFonts(int[] aDegIDs, string aCulture) {
            return base.Channel.GetRequiredFonts(aDegIDs, aCulture);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRequiredFonts(int[] aDegIDs, string aCulture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRequiredFonts(aDegIDs, aCulture, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public RequiredFontInfo[] EndGetRequiredFonts(System.IAsyncResult result) {
            return base.Channel.EndGetRequiredFonts(result);
        }
        
        /// <summary>
        /// Unpacks by position. Index 0 is aDegIDs and index 1 is aCulture, the order
        /// GetRequiredFontsAsync uses. Swapping them there would make the int[] cast throw.
        /// </summary>
        private System.IAsyncResult OnBeginGetRequiredFonts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int[] aDegIDs = ((int[])(inValues[0]));
            string aCulture = ((string)(inValues[1]));
            return this.BeginGetRequiredFonts(aDegIDs, aCulture, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the RequiredFontInfo array as the only element of the results that reach
        /// GetRequiredFontsCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetRequiredFonts(System.IAsyncResult result) {
            RequiredFontInfo[] retVal = this.EndGetRequiredFonts(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetRequiredFontsCompleted only when a handler is attached, copying results,
        /// error, cancellation flag and user state out of the InvokeAsync state object.
        /// </summary>
        private void OnGetRequiredFontsCompleted(object state) {
            if ((this.GetRequiredFontsCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRequiredFontsCompleted(this, new GetRequiredFontsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that forwards with a null user state.
        /// </summary>
        public void GetRequiredFontsAsync(int[] aDegIDs, string aCulture) {
            this.GetRequiredFontsAsync(aDegIDs, aCulture, null);
        }
        
        /// <summary>
        /// The argument array holds aDegIDs and then aCulture. InvokeAsync passes it unchanged to
        /// OnBeginGetRequiredFonts.
        /// </summary>
        public void GetRequiredFontsAsync(int[] aDegIDs, string aCulture, object userState) {
            if ((this.onBeginGetRequiredFontsDelegate == null)) {
                this.onBeginGetRequiredFontsDelegate = new BeginOperationDelegate(this.OnBeginGetRequiredFonts);
            }
            if ((this.onEndGetRequiredFontsDelegate == null)) {
                this.onEndGetRequiredFontsDelegate = new EndOperationDelegate(this.OnEndGetRequiredFonts);
            }
            if ((this.onGetRequiredFontsCompletedDelegate == null)) {
                this.onGetRequiredFontsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRequiredFontsCompleted);
            }
            base.InvokeAsync(this.onBeginGetRequiredFontsDelegate, new object[] {
                        aDegIDs,
                        aCulture}, this.onEndGetRequiredFontsDelegate, this.onGetRequiredFontsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends RequiredFontInfo entries and a culture and returns a
        /// RequiredFontInfo array from the channel. Because input and output share an element type,
        /// the result can be passed straight back into this method or into GetFontsDownloadURL.
        /// </summary>
        public RequiredFontInfo[] GetFontsURL(RequiredFontInfo[] aFonts, string aCulture) {
            return base.Channel.GetFontsURL(aFonts, aCulture);
        }
        
        /// <summary>
        /// Begin half of the pair. Its IAsyncResult must go to EndGetFontsURL, where the result or
        /// the remote error appears.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetFontsURL(RequiredFontInfo[] aFonts, string aCulture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFontsURL(aFonts, aCulture, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public RequiredFontInfo[] EndGetFontsURL(System.IAsyncResult result) {
            return base.Channel.EndGetFontsURL(result);
        }
        
        /// <summary>
        /// Index 0 must hold a RequiredFontInfo array and index 1 the culture string, matching the
        /// array built in GetFontsURLAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetFontsURL(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RequiredFontInfo[] aFonts = ((RequiredFontInfo[])(inValues[0]));
            string aCulture = ((string)(inValues[1]));
            return this.BeginGetFontsURL(aFonts, aCulture, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned array as the single result element read by
        /// GetFontsURLCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetFontsURL(System.IAsyncResult result) {
            RequiredFontInfo[] retVal = this.EndGetFontsURL(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Skips all work when no handler is attached. Otherwise it converts the InvokeAsync state
        /// into GetFontsURLCompletedEventArgs and raises the event.
        /// </summary>
        private void OnGetFontsURLCompleted(object state) {
            if ((this.GetFontsURLCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetFontsURLCompleted(this, new GetFontsURLCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetFontsURLAsync(RequiredFontInfo[] aFonts, string aCulture) {
            this.GetFontsURLAsync(aFonts, aCulture, null);
        }
        
        /// <summary>
        /// Creates the three delegates on first use. It then queues aFonts and aCulture in that
        /// order, the order OnBeginGetFontsURL unpacks them in.
        /// </summary>
        public void GetFontsURLAsync(RequiredFontInfo[] aFonts, string aCulture, object userState) {
            if ((this.onBeginGetFontsURLDelegate == null)) {
                this.onBeginGetFontsURLDelegate = new BeginOperationDelegate(this.OnBeginGetFontsURL);
            }
            if ((this.onEndGetFontsURLDelegate == null)) {
                this.onEndGetFontsURLDelegate = new EndOperationDelegate(this.OnEndGetFontsURL);
            }
            if ((this.onGetFontsURLCompletedDelegate == null)) {
                this.onGetFontsURLCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFontsURLCompleted);
            }
            base.InvokeAsync(this.onBeginGetFontsURLDelegate, new object[] {
                        aFonts,
                        aCulture}, this.onEndGetFontsURLDelegate, this.onGetFontsURLCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes the same inputs as GetFontsURL but returns RequiredFontDownloadInfo entries. The
        /// result type therefore differs from the input type.
        /// </summary>
        public RequiredFontDownloadInfo[] GetFontsDownloadURL(RequiredFontInfo[] aFonts, string aCulture) {
            return base.Channel.GetFontsDownloadURL(aFonts, aCulture);
        }
        
        /// <summary>
        /// Begin half of the pair. Pass the IAsyncResult to EndGetFontsDownloadURL to collect the
        /// download entries.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetFontsDownloadURL(RequiredFontInfo[] aFonts, string aCulture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFontsDownloadURL(aFonts, aCulture, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public RequiredFontDownloadInfo[] EndGetFontsDownloadURL(System.IAsyncResult result) {
            return base.Channel.EndGetFontsDownloadURL(result);
        }
        
        /// <summary>
        /// Reads aFonts from index 0 and aCulture from index 1, as GetFontsDownloadURLAsync packed
        /// them.
        /// </summary>
        private System.IAsyncResult OnBeginGetFontsDownloadURL(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RequiredFontInfo[] aFonts = ((RequiredFontInfo[])(inValues[0]));
            string aCulture = ((string)(inValues[1]));
            return this.BeginGetFontsDownloadURL(aFonts, aCulture, callback, asyncState);
        }
        
        /// <summary>
        /// The single result element is a RequiredFontDownloadInfo array, not the RequiredFontInfo
        /// type that was passed in.
        /// </summary>
        private object[] OnEndGetFontsDownloadURL(System.IAsyncResult result) {
            RequiredFontDownloadInfo[] retVal = this.EndGetFontsDownloadURL(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetFontsDownloadURLCompleted with the results and status copied from the
        /// InvokeAsync state, but only if a handler is attached.
        /// </summary>
        private void OnGetFontsDownloadURLCompleted(object state) {
            if ((this.GetFontsDownloadURLCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetFontsDownloadURLCompleted(this, new GetFontsDownloadURLCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetFontsDownloadURLAsync(RequiredFontInfo[] aFonts, string aCulture) {
            this.GetFontsDownloadURLAsync(aFonts, aCulture, null);
        }
        
        /// <summary>
        /// Same delegate caching as the other Async methods. The argument array order here must
        /// match OnBeginGetFontsDownloadURL.
        /// </summary>
        public void GetFontsDownloadURLAsync(RequiredFontInfo[] aFonts, string aCulture, object userState) {
            if ((this.onBeginGetFontsDownloadURLDelegate == null)) {
                this.onBeginGetFontsDownloadURLDelegate = new BeginOperationDelegate(this.OnBeginGetFontsDownloadURL);
            }
            if ((this.onEndGetFontsDownloadURLDelegate == null)) {
                this.onEndGetFontsDownloadURLDelegate = new EndOperationDelegate(this.OnEndGetFontsDownloadURL);
            }
            if ((this.onGetFontsDownloadURLCompletedDelegate == null)) {
                this.onGetFontsDownloadURLCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFontsDownloadURLCompleted);
            }
            base.InvokeAsync(this.onBeginGetFontsDownloadURLDelegate, new object[] {
                        aFonts,
                        aCulture}, this.onEndGetFontsDownloadURLDelegate, this.onGetFontsDownloadURLCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking void call. No result comes back, so success is signalled only by the absence of
        /// an exception.
        /// </summary>
        public void DeletePublishedBook(int aPubID, string aAuthorGuid) {
            base.Channel.DeletePublishedBook(aPubID, aAuthorGuid);
        }
        
        /// <summary>
        /// Begin half of the delete. EndDeletePublishedBook must still be called to complete the
        /// call and receive any error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeletePublishedBook(int aPubID, string aAuthorGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeletePublishedBook(aPubID, aAuthorGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeletePublishedBook(System.IAsyncResult result) {
            base.Channel.EndDeletePublishedBook(result);
        }
        
        /// <summary>
        /// aPubID is unboxed from int at index 0, and aAuthorGuid is cast from string at index 1.
        /// </summary>
        private System.IAsyncResult OnBeginDeletePublishedBook(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int aPubID = ((int)(inValues[0]));
            string aAuthorGuid = ((string)(inValues[1]));
            return this.BeginDeletePublishedBook(aPubID, aAuthorGuid, callback, asyncState);
        }
        
        /// <summary>
        /// The operation is void, so there is nothing to pack and null becomes the results.
        /// EndDeletePublishedBook still has to run so that a failed call reaches the handler as
        /// e.Error.
        /// </summary>
        private object[] OnEndDeletePublishedBook(System.IAsyncResult result) {
            this.EndDeletePublishedBook(result);
            return null;
        }
        
        /// <summary>
        /// Uses plain AsyncCompletedEventArgs because there are no results to expose. Only the
        /// error, the cancellation flag and the user state are passed on.
        /// </summary>
        private void OnDeletePublishedBookCompleted(object state) {
            if ((this.DeletePublishedBookCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.DeletePublishedBookCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeletePublishedBookAsync(int aPubID, string aAuthorGuid) {
            this.DeletePublishedBookAsync(aPubID, aAuthorGuid, null);
        }
        
        /// <summary>
        /// aPubID is boxed into the argument array as an int, and OnBeginDeletePublishedBook
        /// unboxes it at index 0.
        /// </summary>
        public void DeletePublishedBookAsync(int aPubID, string aAuthorGuid, object userState) {
            if ((this.onBeginDeletePublishedBookDelegate == null)) {
                this.onBeginDeletePublishedBookDelegate = new BeginOperationDelegate(this.OnBeginDeletePublishedBook);
            }
            if ((this.onEndDeletePublishedBookDelegate == null)) {
                this.onEndDeletePublishedBookDelegate = new EndOperationDelegate(this.OnEndDeletePublishedBook);
            }
            if ((this.onDeletePublishedBookCompletedDelegate == null)) {
                this.onDeletePublishedBookCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeletePublishedBookCompleted);
            }
            base.InvokeAsync(this.onBeginDeletePublishedBookDelegate, new object[] {
                        aPubID,
                        aAuthorGuid}, this.onEndDeletePublishedBookDelegate, this.onDeletePublishedBookCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking publish that returns a bool plus two out strings from the channel. In the async
        /// pair, the out parameters appear only on EndPublishBook, because their values exist only
        /// once the call completes.
        /// </summary>
        public bool PublishBook(out string aPublicGuid, out string aAuthorGuid, int aPubID, string aName, int aThumbCount, int aCoverThumbCount, int aMiniThumbCount, int aThumbWidth, int aThumbHeight, int aCoverThumbWidth, int aCoverThumbHeight) {
            return base.Channel.PublishBook(out aPublicGuid, out aAuthorGuid, aPubID, aName, aThumbCount, aCoverThumbCount, aMiniThumbCount, aThumbWidth, aThumbHeight, aCoverThumbWidth, aCoverThumbHeight);
        }
        
        /// <summary>
        /// Takes only the nine inputs. The out values are collected later by EndPublishBook from
        /// the same IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPublishBook(int aPubID, string aName, int aThumbCount, int aCoverThumbCount, int aMiniThumbCount, int aThumbWidth, int aThumbHeight, int aCoverThumbWidth, int aCoverThumbHeight, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPublishBook(aPubID, aName, aThumbCount, aCoverThumbCount, aMiniThumbCount, aThumbWidth, aThumbHeight, aCoverThumbWidth, aCoverThumbHeight, callback, asyncState);
        }
        
        /// <summary>
        /// Assigns aPublicGuid and aAuthorGuid from the completed call and returns its bool result.
        /// Errors from the remote call are thrown here instead.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndPublishBook(out string aPublicGuid, out string aAuthorGuid, System.IAsyncResult result) {
            return base.Channel.EndPublishBook(out aPublicGuid, out aAuthorGuid, result);
        }
        
        /// <summary>
        /// Unpacks nine values in the order PublishBookAsync built them: aPubID, aName, the three
        /// counts, then the four sizes. Each value except aName is unboxed as int, so a misordered
        /// array fails with InvalidCastException at the first misplaced value.
        /// </summary>
        private System.IAsyncResult OnBeginPublishBook(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int aPubID = ((int)(inValues[0]));
            string aName = ((string)(inValues[1]));
            int aThumbCount = ((int)(inValues[2]));
            int aCoverThumbCount = ((int)(inValues[3]));
            int aMiniThumbCount = ((int)(inValues[4]));
            int aThumbWidth = ((int)(inValues[5]));
            int aThumbHeight = ((int)(inValues[6]));
            int aCoverThumbWidth = ((int)(inValues[7]));
            int aCoverThumbHeight = ((int)(inValues[8]));
            return this.BeginPublishBook(aPubID, aName, aThumbCount, aCoverThumbCount, aMiniThumbCount, aThumbWidth, aThumbHeight, aCoverThumbWidth, aCoverThumbHeight, callback, asyncState);
        }
        
        /// <summary>
        /// The results order is aPublicGuid, aAuthorGuid, then the bool.
        /// PublishBookCompletedEventArgs receives this array as e.Results, so it must read the same
        /// positions. The locals start as default(string), which is null, and are overwritten by
        /// the out arguments.
        /// </summary>
        private object[] OnEndPublishBook(System.IAsyncResult result) {
            string aPublicGuid = this.GetDefaultValueForInitialization<string>();
            string aAuthorGuid = this.GetDefaultValueForInitialization<string>();
            bool retVal = this.EndPublishBook(out aPublicGuid, out aAuthorGuid, result);
            return new object[] {
                    aPublicGuid,
                    aAuthorGuid,
                    retVal};
        }
        
        /// <summary>
        /// Wraps the three-element results together with the error, cancellation and user state
        /// into PublishBookCompletedEventArgs, only when a handler is attached.
        /// </summary>
        private void OnPublishBookCompleted(object state) {
            if ((this.PublishBookCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.PublishBookCompleted(this, new PublishBookCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards all nine inputs with a null user state.
        /// </summary>
        public void PublishBookAsync(int aPubID, string aName, int aThumbCount, int aCoverThumbCount, int aMiniThumbCount, int aThumbWidth, int aThumbHeight, int aCoverThumbWidth, int aCoverThumbHeight) {
            this.PublishBookAsync(aPubID, aName, aThumbCount, aCoverThumbCount, aMiniThumbCount, aThumbWidth, aThumbHeight, aCoverThumbWidth, aCoverThumbHeight, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use. It then boxes the nine inputs into an array
        /// whose positions OnBeginPublishBook depends on, for example aName at index 1 and
        /// aCoverThumbHeight at index 8.
        /// </summary>
        public void PublishBookAsync(int aPubID, string aName, int aThumbCount, int aCoverThumbCount, int aMiniThumbCount, int aThumbWidth, int aThumbHeight, int aCoverThumbWidth, int aCoverThumbHeight, object userState) {
            if ((this.onBeginPublishBookDelegate == null)) {
                this.onBeginPublishBookDelegate = new BeginOperationDelegate(this.OnBeginPublishBook);
            }
            if ((this.onEndPublishBookDelegate == null)) {
                this.onEndPublishBookDelegate = new EndOperationDelegate(this.OnEndPublishBook);
            }
            if ((this.onPublishBookCompletedDelegate == null)) {
                this.onPublishBookCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPublishBookCompleted);
            }
            base.InvokeAsync(this.onBeginPublishBookDelegate, new object[] {
                        aPubID,
                        aName,
                        aThumbCount,
                        aCoverThumbCount,
                        aMiniThumbCount,
                        aThumbWidth,
                        aThumbHeight,
                        aCoverThumbWidth,
                        aCoverThumbHeight}, this.onEndPublishBookDelegate, this.onPublishBookCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit interface member that takes the wrapped request message. It is reachable only
        /// through a PhoboWebServiceSoap reference, so the class's public surface shows only the
        /// flattened overload below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SavePublicationDataResponse PhoboWebServiceSoap.SavePublicationData(SavePublicationDataRequest request) {
            return base.Channel.SavePublicationData(request);
        }
        
        /// <summary>
        /// Copies the auth header, id and flag into a new request and sends it through the explicit
        /// member. The cast to the interface is required because that member is not visible on the
        /// class type. The response object is discarded.
        /// </summary>
        public void SavePublicationData(WebUserAuthHeader WebUserAuthHeader, int aPubID, bool aFinal) {
            SavePublicationDataRequest inValue = new SavePublicationDataRequest();
            inValue.WebUserAuthHeader = WebUserAuthHeader;
            inValue.aPubID = aPubID;
            inValue.aFinal = aFinal;
            ((PhoboWebServiceSoap)(this)).SavePublicationData(inValue);
        }
        
        /// <summary>
        /// Explicit Begin that takes the request object and passes it straight to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PhoboWebServiceSoap.BeginSavePublicationData(SavePublicationDataRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSavePublicationData(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the same request as the synchronous overload, then starts the call through the
        /// explicit interface member. The result must go to EndSavePublicationData.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSavePublicationData(WebUserAuthHeader WebUserAuthHeader, int aPubID, bool aFinal, System.AsyncCallback callback, object asyncState) {
            SavePublicationDataRequest inValue = new SavePublicationDataRequest();
            inValue.WebUserAuthHeader = WebUserAuthHeader;
            inValue.aPubID = aPubID;
            inValue.aFinal = aFinal;
            return ((PhoboWebServiceSoap)(this)).BeginSavePublicationData(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End that returns the response message. The public void End below calls it and
        /// drops the response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SavePublicationDataResponse PhoboWebServiceSoap.EndSavePublicationData(System.IAsyncResult result) {
            return base.Channel.EndSavePublicationData(result);
        }
        
        /// <summary>
        /// Completes the call through the interface and discards the response object, so callers
        /// see only success or an exception.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSavePublicationData(System.IAsyncResult result) {
            ((PhoboWebServiceSoap)(this)).EndSavePublicationData(result);
        }
        
        /// <summary>
        /// Index 0 is the header, index 1 the int id and index 2 the bool flag. The value types are
        /// unboxed, so each must be stored with exactly that type.
        /// </summary>
        private System.IAsyncResult OnBeginSavePublicationData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            WebUserAuthHeader WebUserAuthHeader = ((WebUserAuthHeader)(inValues[0]));
            int aPubID = ((int)(inValues[1]));
            bool aFinal = ((bool)(inValues[2]));
            return this.BeginSavePublicationData(WebUserAuthHeader, aPubID, aFinal, callback, asyncState);
        }
        
        /// <summary>
        /// There is no result to hand on, so null becomes the results. The End call is still needed
        /// to finish the operation and surface any failure.
        /// </summary>
        private object[] OnEndSavePublicationData(System.IAsyncResult result) {
            this.EndSavePublicationData(result);
            return null;
        }
        
        /// <summary>
        /// Raises SavePublicationDataCompleted with plain AsyncCompletedEventArgs, since no results
        /// are passed. This happens only when a handler is attached.
        /// </summary>
        private void OnSavePublicationDataCompleted(object state) {
            if ((this.SavePublicationDataCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.SavePublicationDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SavePublicationDataAsync(WebUserAuthHeader WebUserAuthHeader, int aPubID, bool aFinal) {
            this.SavePublicationDataAsync(WebUserAuthHeader, aPubID, aFinal, null);
        }
        
        /// <summary>
        /// Packs the header, id and flag in the order OnBeginSavePublicationData reads them. The
        /// request object itself is built later, inside BeginSavePublicationData.
        /// </summary>
        public void SavePublicationDataAsync(WebUserAuthHeader WebUserAuthHeader, int aPubID, bool aFinal, object userState) {
            if ((this.onBeginSavePublicationDataDelegate == null)) {
                this.onBeginSavePublicationDataDelegate = new BeginOperationDelegate(this.OnBeginSavePublicationData);
            }
            if ((this.onEndSavePublicationDataDelegate == null)) {
                this.onEndSavePublicationDataDelegate = new EndOperationDelegate(this.OnEndSavePublicationData);
            }
            if ((this.onSavePublicationDataCompletedDelegate == null)) {
                this.onSavePublicationDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSavePublicationDataCompleted);
            }
            base.InvokeAsync(this.onBeginSavePublicationDataDelegate, new object[] {
                        WebUserAuthHeader,
                        aPubID,
                        aFinal}, this.onEndSavePublicationDataDelegate, this.onSavePublicationDataCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit interface member for the wrapped HideOtherPublications request. It forwards the
        /// request to the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HideOtherPublicationsResponse PhoboWebServiceSoap.HideOtherPublications(HideOtherPublicationsRequest request) {
            return base.Channel.HideOtherPublications(request);
        }
        
        /// <summary>
        /// Wraps the header and id array into a request and sends it through the interface. A null
        /// or empty array is passed along without checks, and the response is discarded.
        /// </summary>
        public void HideOtherPublications(WebUserAuthHeader WebUserAuthHeader, int[] aPubIDs) {
            HideOtherPublicationsRequest inValue = new HideOtherPublicationsRequest();
            inValue.WebUserAuthHeader = WebUserAuthHeader;
            inValue.aPubIDs = aPubIDs;
            ((PhoboWebServiceSoap)(this)).HideOtherPublications(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PhoboWebServiceSoap.BeginHideOtherPublications(HideOtherPublicationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginHideOtherPublications(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the request from the header and ids, then starts the call through the explicit
        /// Begin member.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginHideOtherPublications(WebUserAuthHeader WebUserAuthHeader, int[] aPubIDs, System.AsyncCallback callback, object asyncState) {
            HideOtherPublicationsRequest inValue = new HideOtherPublicationsRequest();
            inValue.WebUserAuthHeader = WebUserAuthHeader;
            inValue.aPubIDs = aPubIDs;
            return ((PhoboWebServiceSoap)(this)).BeginHideOtherPublications(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HideOtherPublicationsResponse PhoboWebServiceSoap.EndHideOtherPublications(System.IAsyncResult result) {
            return base.Channel.EndHideOtherPublications(result);
        }
        
        /// <summary>
        /// Finishes the call through the explicit End member and drops the response, leaving only
        /// success or an exception for the caller.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndHideOtherPublications(System.IAsyncResult result) {
            ((PhoboWebServiceSoap)(this)).EndHideOtherPublications(result);
        }
        
        /// <summary>
        /// The header is at index 0 and the int[] of ids at index 1, matching
        /// HideOtherPublicationsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginHideOtherPublications(object[] inValues, System.AsyncCallback callback, object asyncState) {
            WebUserAuthHeader WebUserAuthHeader = ((WebUserAuthHeader)(inValues[0]));
            int[] aPubIDs = ((int[])(inValues[1]));
            return this.BeginHideOtherPublications(WebUserAuthHeader, aPubIDs, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null as the results because the operation yields nothing. The End call still has
        /// to run to complete the call.
        /// </summary>
        private object[] OnEndHideOtherPublications(System.IAsyncResult result) {
            this.EndHideOtherPublications(result);
            return null;
        }
        
        /// <summary>
        /// Reports completion with plain AsyncCompletedEventArgs, carrying the error, cancellation
        /// flag and user state. It does nothing when no handler is attached.
        /// </summary>
        private void OnHideOtherPublicationsCompleted(object state) {
            if ((this.HideOtherPublicationsCompleted != null)) {
                System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.HideOtherPublicationsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void HideOtherPublicationsAsync(WebUserAuthHeader WebUserAuthHeader, int[] aPubIDs) {
            this.HideOtherPublicationsAsync(WebUserAuthHeader, aPubIDs, null);
        }
        
        /// <summary>
        /// Same first-use delegate caching as the other Async methods. The array order, header then
        /// ids, must match OnBeginHideOtherPublications.
        /// </summary>
        public void HideOtherPublicationsAsync(WebUserAuthHeader WebUserAuthHeader, int[] aPubIDs, object userState) {
            if ((this.onBeginHideOtherPublicationsDelegate == null)) {
                this.onBeginHideOtherPublicationsDelegate = new BeginOperationDelegate(this.OnBeginHideOtherPublications);
            }
            if ((this.onEndHideOtherPublicationsDelegate == null)) {
                this.onEndHideOtherPublicationsDelegate = new EndOperationDelegate(this.OnEndHideOtherPublications);
            }
            if ((this.onHideOtherPublicationsCompletedDelegate == null)) {
                this.onHideOtherPublicationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnHideOtherPublicationsCompleted);
            }
            base.InvokeAsync(this.onBeginHideOtherPublicationsDelegate, new object[] {
                        WebUserAuthHeader,
                        aPubIDs}, this.onEndHideOtherPublicationsDelegate, this.onHideOtherPublicationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking void call that sends the id and file name as given. The client does no
        /// processing on the name.
        /// </summary>
        public void SavePublicationImage(int aPubID, string aFileName) {
            base.Channel.SavePublicationImage(aPubID, aFileName);
        }
        
        /// <summary>
        /// Begin half of the image save. The IAsyncResult must be passed to
        /// EndSavePublicationImage.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSavePublicationImage(int aPubID, string aFileName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSavePublicationImage(aPubID, aFileName, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the save and rethrows any error from the remote call, as there is no return
        /// value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSavePublicationImage(System.IAsyncResult result) {
            base.Channel.EndSavePublicationImage(result);
        }
        
        /// <summary>
        /// aPubID is unboxed from int at index 0, and aFileName is cast from string at index 1.
        /// </summary>
        private System.IAsyncResult OnBeginSavePublicationImage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int aPubID = ((int)(inValues[0]));
            string aFileName = ((string)(inValues[1]));
            return this.BeginSavePublicationImage(aPubID, aFileName, callback, asyncState);
        }
        
        /// <summary>
        /// Null results because the operation is void. Calling EndSavePublicationImage is still
        /// required to complete the call and surface its error.
        /// </summary>
        private object[] OnEndSavePublicationImage(System.IAsyncResult result) {
            this.EndSavePublicationImage(result);
            return null;
        }
    }
}
