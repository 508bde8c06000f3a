/*
 * Client proxy methods that forward each PhoboWebServiceSoap operation to the channel held by
 * ClientBase, in three calling styles. The blocking form and the Begin/End pair call base.Channel
 * directly. The event-based XxxAsync form instead hands ClientBase.InvokeAsync a cached begin
 * delegate, the arguments packed into an object array, a cached end delegate and a completion
 * callback. InvokeAsync runs the OnBegin method, which unpacks that array by position, then the
 * OnEnd method, which wraps any return value in a one-element array, and finally the OnCompleted
 * method, which raises the matching Completed event. StoreFileChunk differs in that its four
 * parameters travel in a StoreFileChunkRequest message reached through explicit interface members.
 * Warning 1591, missing XML comments on public members, is switched off here and restored at the
 * end of the file.
 */
#pragma warning disable 1591

namespace Zendavio.LorsaVan.PhoboWebService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Represents the client proxy for the PhoboWebService service.
    /// </summary>
    public partial class PhoboWebServiceSoapClient : System.ServiceModel.ClientBase<PhoboWebServiceSoap>, PhoboWebServiceSoap {
        
        /// <summary>
        /// Invokes the GetPublicationFiles operation.
        /// </summary>
        public string[] GetPublicationFiles(int aPubID) {
            // Blocks the calling thread until the service replies. A fault or communication error
            // is thrown here as an exception rather than reported through an event.
            return base.Channel.GetPublicationFiles(aPubID);
        }
        
        /// <summary>
        /// Begins an asynchronous invocation of the GetPublicationFiles operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPublicationFiles(int aPubID, System.AsyncCallback callback, object asyncState) {
            // Returns at once, and the callback fires when the reply arrives. The caller must then
            // pass the returned IAsyncResult to EndGetPublicationFiles to get the array or have
            // the failure rethrown.
            return base.Channel.BeginGetPublicationFiles(aPubID, callback, asyncState);
        }
        
        /// <summary>
        /// Completes an asynchronous invocation of the GetPublicationFiles operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string[] EndGetPublicationFiles(System.IAsyncResult result) {
            // Takes the IAsyncResult returned by BeginGetPublicationFiles on this client and
            // blocks if the call has not finished yet; any error from the call is thrown here.
            return base.Channel.EndGetPublicationFiles(result);
        }
        
        /// <summary>
        /// Matches BeginOperationDelegate so that InvokeAsync can start the call. It reads
        /// arguments by position, so index 0 must hold the int packed by GetPublicationFilesAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetPublicationFiles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Unboxing cast: a value of any other type in slot 0 throws InvalidCastException.
            int aPubID = ((int)(inValues[0]));
            return this.BeginGetPublicationFiles(aPubID, callback, asyncState);
        }
        
        /// <summary>
        /// Runs after the call finishes. The result is wrapped in a one-element object array
        /// because InvokeAsync carries results as object[] into the completion event args. An
        /// exception from EndGetPublicationFiles is caught by InvokeAsync and reaches handlers as
        /// Error.
        /// </summary>
        private object[] OnEndGetPublicationFiles(System.IAsyncResult result) {
            string[] retVal = this.EndGetPublicationFiles(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// InvokeAsync posts this through the synchronization context captured when the call
        /// started, so in a UI application the handlers run on the UI thread. The state is the
        /// InvokeAsyncCompletedEventArgs built by InvokeAsync.
        /// </summary>
        private void OnGetPublicationFilesCompleted(object state) {
            // With no subscriber, the result is dropped without notice, and so is any error.
            if ((this.GetPublicationFilesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // Rewraps Results, Error, Cancelled and UserState in the operation-specific args,
                // so handlers can read the returned string array through that type.
                this.GetPublicationFilesCompleted(this, new GetPublicationFilesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Invokes the GetPublicationFiles operation asynchronously.
        /// </summary>
        public void GetPublicationFilesAsync(int aPubID) {
            // Passes a null userState, so handlers see UserState as null and cannot use it to tell
            // overlapping calls apart.
            this.GetPublicationFilesAsync(aPubID, null);
        }
        
        /// <summary>
        /// Invokes the GetPublicationFiles operation asynchronously.
        /// </summary>
        public void GetPublicationFilesAsync(int aPubID, object userState) {
            // The three delegates are created on the first call and stored in fields, so later
            // calls reuse the same instances.
            if ((this.onBeginGetPublicationFilesDelegate == null)) {
                this.onBeginGetPublicationFilesDelegate = new BeginOperationDelegate(this.OnBeginGetPublicationFiles);
            }
            if ((this.onEndGetPublicationFilesDelegate == null)) {
                this.onEndGetPublicationFilesDelegate = new EndOperationDelegate(this.OnEndGetPublicationFiles);
            }
            if ((this.onGetPublicationFilesCompletedDelegate == null)) {
                this.onGetPublicationFilesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPublicationFilesCompleted);
            }
            // The order of the argument array must match the indexes OnBeginGetPublicationFiles
            // reads. This method returns before the call completes, and the result arrives only
            // through GetPublicationFilesCompleted.
            base.InvokeAsync(this.onBeginGetPublicationFilesDelegate, new object[] {
                        aPubID}, this.onEndGetPublicationFilesDelegate, this.onGetPublicationFilesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Invokes the GetDesignDataPackageUrl operation.
        /// </summary>
        public string GetDesignDataPackageUrl(int aDesignID, int aReleaseID) {
            // Same blocking pattern as GetPublicationFiles, but with two int arguments. The string
            // from the service is returned unchanged.
            return base.Channel.GetDesignDataPackageUrl(aDesignID, aReleaseID);
        }
        
        /// <summary>
        /// Begins an asynchronous invocation of the GetDesignDataPackageUrl operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDesignDataPackageUrl(int aDesignID, int aReleaseID, System.AsyncCallback callback, object asyncState) {
            // Both ids are passed to the channel in the order design, then release. The callback
            // and asyncState come back through the IAsyncResult.
            return base.Channel.BeginGetDesignDataPackageUrl(aDesignID, aReleaseID, callback, asyncState);
        }
        
        /// <summary>
        /// Completes an asynchronous invocation of the GetDesignDataPackageUrl operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetDesignDataPackageUrl(System.IAsyncResult result) {
            // Blocks until the reply arrives, then returns the string or throws the call's error.
            return base.Channel.EndGetDesignDataPackageUrl(result);
        }
        
        /// <summary>
        /// Reads the two ints by position: slot 0 is the design id and slot 1 the release id,
        /// matching the order packed in GetDesignDataPackageUrlAsync. Both are int, so packing them
        /// in the wrong order would send the ids in the wrong parameters with no cast error.
        /// </summary>
        private System.IAsyncResult OnBeginGetDesignDataPackageUrl(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int aDesignID = ((int)(inValues[0]));
            int aReleaseID = ((int)(inValues[1]));
            return this.BeginGetDesignDataPackageUrl(aDesignID, aReleaseID, callback, asyncState);
        }
        
        /// <summary>
        /// The single string result becomes element 0 of the array handed to
        /// GetDesignDataPackageUrlCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetDesignDataPackageUrl(System.IAsyncResult result) {
            string retVal = this.EndGetDesignDataPackageUrl(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Follows the same completion path as OnGetPublicationFilesCompleted; only the event args
        /// type differs.
        /// </summary>
        private void OnGetDesignDataPackageUrlCompleted(object state) {
            if ((this.GetDesignDataPackageUrlCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetDesignDataPackageUrlCompleted(this, new GetDesignDataPackageUrlCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Invokes the GetDesignDataPackageUrl operation asynchronously.
        /// </summary>
        public void GetDesignDataPackageUrlAsync(int aDesignID, int aReleaseID) {
            // Forwards with a null userState.
            this.GetDesignDataPackageUrlAsync(aDesignID, aReleaseID, null);
        }
        
        /// <summary>
        /// Invokes the GetDesignDataPackageUrl operation asynchronously.
        /// </summary>
        public void GetDesignDataPackageUrlAsync(int aDesignID, int aReleaseID, object userState) {
            // Creates the delegates lazily and keeps them for later calls, as the other Async
            // methods do.
            if ((this.onBeginGetDesignDataPackageUrlDelegate == null)) {
                this.onBeginGetDesignDataPackageUrlDelegate = new BeginOperationDelegate(this.OnBeginGetDesignDataPackageUrl);
            }
            if ((this.onEndGetDesignDataPackageUrlDelegate == null)) {
                this.onEndGetDesignDataPackageUrlDelegate = new EndOperationDelegate(this.OnEndGetDesignDataPackageUrl);
            }
            if ((this.onGetDesignDataPackageUrlCompletedDelegate == null)) {
                this.onGetDesignDataPackageUrlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDesignDataPackageUrlCompleted);
            }
            // For GetDesignDataPackageUrlAsync(7, 3), the array is {7, 3}, and
            // OnBeginGetDesignDataPackageUrl then reads 7 as aDesignID and 3 as aReleaseID.
            base.InvokeAsync(this.onBeginGetDesignDataPackageUrlDelegate, new object[] {
                        aDesignID,
                        aReleaseID}, this.onEndGetDesignDataPackageUrlDelegate, this.onGetDesignDataPackageUrlCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Invokes the SelectOrderedPublications operation.
        /// </summary>
        public int[] SelectOrderedPublications(int[] aPubIDs) {
            // The int array goes to the channel as given, and the service's int array comes back.
            // The client does no ordering or filtering itself.
            return base.Channel.SelectOrderedPublications(aPubIDs);
        }
        
        /// <summary>
        /// Begins an asynchronous invocation of the SelectOrderedPublications operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSelectOrderedPublications(int[] aPubIDs, System.AsyncCallback callback, object asyncState) {
            // The array reference is handed to the channel together with the callback and state.
            return base.Channel.BeginSelectOrderedPublications(aPubIDs, callback, asyncState);
        }
        
        /// <summary>
        /// Completes an asynchronous invocation of the SelectOrderedPublications operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int[] EndSelectOrderedPublications(System.IAsyncResult result) {
            return base.Channel.EndSelectOrderedPublications(result);
        }
        
        private System.IAsyncResult OnBeginSelectOrderedPublications(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Casts back from object; a null array passes through as null.
            int[] aPubIDs = ((int[])(inValues[0]));
            return this.BeginSelectOrderedPublications(aPubIDs, callback, asyncState);
        }
        
        private object[] OnEndSelectOrderedPublications(System.IAsyncResult result) {
            // The whole result array becomes one element of the outer object array, not one
            // element per id.
            int[] retVal = this.EndSelectOrderedPublications(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises SelectOrderedPublicationsCompleted with the typed args when anyone is subscribed.
        /// </summary>
        private void OnSelectOrderedPublicationsCompleted(object state) {
            if ((this.SelectOrderedPublicationsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SelectOrderedPublicationsCompleted(this, new SelectOrderedPublicationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Invokes the SelectOrderedPublications operation asynchronously.
        /// </summary>
        public void SelectOrderedPublicationsAsync(int[] aPubIDs) {
            // Forwards with a null userState.
            this.SelectOrderedPublicationsAsync(aPubIDs, null);
        }
        
        /// <summary>
        /// Invokes the SelectOrderedPublications operation asynchronously.
        /// </summary>
        public void SelectOrderedPublicationsAsync(int[] aPubIDs, object userState) {
            // Lazy, cached delegate creation, as in the other Async methods.
            if ((this.onBeginSelectOrderedPublicationsDelegate == null)) {
                this.onBeginSelectOrderedPublicationsDelegate = new BeginOperationDelegate(this.OnBeginSelectOrderedPublications);
            }
            if ((this.onEndSelectOrderedPublicationsDelegate == null)) {
                this.onEndSelectOrderedPublicationsDelegate = new EndOperationDelegate(this.OnEndSelectOrderedPublications);
            }
            if ((this.onSelectOrderedPublicationsCompletedDelegate == null)) {
                this.onSelectOrderedPublicationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSelectOrderedPublicationsCompleted);
            }
            // The whole int array takes a single slot, so OnBeginSelectOrderedPublications reads
            // it from index 0 rather than spreading its elements.
            base.InvokeAsync(this.onBeginSelectOrderedPublicationsDelegate, new object[] {
                        aPubIDs}, this.onEndSelectOrderedPublicationsDelegate, this.onSelectOrderedPublicationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Invokes the CheckFileResume operation.
        /// </summary>
        public long CheckFileResume(string aFileName) {
            // Returns the long the service reports for the given file name; the client adds no
            // checks of its own.
            return base.Channel.CheckFileResume(aFileName);
        }
        
        /// <summary>
        /// Begins an asynchronous invocation of the CheckFileResume operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckFileResume(string aFileName, System.AsyncCallback callback, object asyncState) {
            // The file name is the only argument. The long result is obtained later from
            // EndCheckFileResume.
            return base.Channel.BeginCheckFileResume(aFileName, callback, asyncState);
        }
        
        /// <summary>
        /// Completes an asynchronous invocation of the CheckFileResume operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public long EndCheckFileResume(System.IAsyncResult result) {
            return base.Channel.EndCheckFileResume(result);
        }
        
        private System.IAsyncResult OnBeginCheckFileResume(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Slot 0 must hold the string packed by CheckFileResumeAsync.
            string aFileName = ((string)(inValues[0]));
            return this.BeginCheckFileResume(aFileName, callback, asyncState);
        }
        
        private object[] OnEndCheckFileResume(System.IAsyncResult result) {
            // Boxes the long result into the one-element array that
            // CheckFileResumeCompletedEventArgs receives.
            long retVal = this.EndCheckFileResume(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises CheckFileResumeCompleted when subscribed; otherwise the result and any error are
        /// dropped.
        /// </summary>
        private void OnCheckFileResumeCompleted(object state) {
            if ((this.CheckFileResumeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CheckFileResumeCompleted(this, new CheckFileResumeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Invokes the CheckFileResume operation asynchronously.
        /// </summary>
        public void CheckFileResumeAsync(string aFileName) {
            // Forwards with a null userState.
            this.CheckFileResumeAsync(aFileName, null);
        }
        
        /// <summary>
        /// Invokes the CheckFileResume operation asynchronously.
        /// </summary>
        public void CheckFileResumeAsync(string aFileName, object userState) {
            // Lazy, cached delegate creation.
            if ((this.onBeginCheckFileResumeDelegate == null)) {
                this.onBeginCheckFileResumeDelegate = new BeginOperationDelegate(this.OnBeginCheckFileResume);
            }
            if ((this.onEndCheckFileResumeDelegate == null)) {
                this.onEndCheckFileResumeDelegate = new EndOperationDelegate(this.OnEndCheckFileResume);
            }
            if ((this.onCheckFileResumeCompletedDelegate == null)) {
                this.onCheckFileResumeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckFileResumeCompleted);
            }
            // The single string argument sits at index 0, where OnBeginCheckFileResume reads it.
            base.InvokeAsync(this.onBeginCheckFileResumeDelegate, new object[] {
                        aFileName}, this.onEndCheckFileResumeDelegate, this.onCheckFileResumeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit implementation of the interface member that takes the request message. It is
        /// hidden from callers of the class and reachable only through a PhoboWebServiceSoap
        /// reference, which is how the public overloads below call it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PhoboWebService.StoreFileChunkResponse PhoboWebService.PhoboWebServiceSoap.StoreFileChunk(PhoboWebService.StoreFileChunkRequest request) {
            // Passes the request message to the channel and returns its response message.
            return base.Channel.StoreFileChunk(request);
        }
        
        /// <summary>
        /// Invokes the StoreFileChunk operation.
        /// </summary>
        public void StoreFileChunk(string aFileName, byte[] aFileData, int aOffset, string aHash) {
            // Packs the four flat parameters into one StoreFileChunkRequest, the form the
            // interface operation expects.
            PhoboWebService.StoreFileChunkRequest inValue = new PhoboWebService.StoreFileChunkRequest();
            inValue.aFileName = aFileName;
            inValue.aFileData = aFileData;
            inValue.aOffset = aOffset;
            inValue.aHash = aHash;
            // The cast to the interface is needed because the request-taking StoreFileChunk is an
            // explicit member; calling StoreFileChunk on this without the cast would not reach it.
            // To the caller, success means only that no exception was thrown.
            PhoboWebService.StoreFileChunkResponse retVal = ((PhoboWebService.PhoboWebServiceSoap)(this)).StoreFileChunk(inValue);
        }
        
        /// <summary>
        /// Asynchronous counterpart of the explicit member, forwarding the built request to the
        /// channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PhoboWebService.PhoboWebServiceSoap.BeginStoreFileChunk(PhoboWebService.StoreFileChunkRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStoreFileChunk(request, callback, asyncState);
        }
        
        /// <summary>
        /// Begins an asynchronous invocation of the StoreFileChunk operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStoreFileChunk(string aFileName, byte[] aFileData, int aOffset, string aHash, System.AsyncCallback callback, object asyncState) {
            // Builds the same request as the blocking StoreFileChunk, so both paths send matching
            // messages for matching arguments.
            PhoboWebService.StoreFileChunkRequest inValue = new PhoboWebService.StoreFileChunkRequest();
            inValue.aFileName = aFileName;
            inValue.aFileData = aFileData;
            inValue.aOffset = aOffset;
            inValue.aHash = aHash;
            // The cast reaches the explicit BeginStoreFileChunk that takes the request message.
            return ((PhoboWebService.PhoboWebServiceSoap)(this)).BeginStoreFileChunk(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End counterpart; it returns the channel's response message to whoever calls
        /// through the interface.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PhoboWebService.StoreFileChunkResponse PhoboWebService.PhoboWebServiceSoap.EndStoreFileChunk(System.IAsyncResult result) {
            return base.Channel.EndStoreFileChunk(result);
        }
        
        /// <summary>
        /// Completes an asynchronous invocation of the StoreFileChunk operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndStoreFileChunk(System.IAsyncResult result) {
            ((PhoboWebService.PhoboWebServiceSoap)(this)).EndStoreFileChunk(result);
        }
        
        /// <summary>
        /// Reads the four arguments by position, in the order StoreFileChunkAsync packs them: name,
        /// data, offset, hash. Strings sit at both 0 and 3, so swapping those two would not be
        /// caught by the casts.
        /// </summary>
        private System.IAsyncResult OnBeginStoreFileChunk(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string aFileName = ((string)(inValues[0]));
            byte[] aFileData = ((byte[])(inValues[1]));
            // Unboxes the offset as int; a long in this slot would throw InvalidCastException.
            int aOffset = ((int)(inValues[2]));
            string aHash = ((string)(inValues[3]));
            return this.BeginStoreFileChunk(aFileName, aFileData, aOffset, aHash, callback, asyncState);
        }
        
        /// <summary>
        /// The operation gives the caller no value, so no result array is built.
        /// </summary>
        private object[] OnEndStoreFileChunk(System.IAsyncResult result) {
            this.EndStoreFileChunk(result);
            // A null result means InvokeAsync carries no results, which is why the completion
            // handler below uses plain AsyncCompletedEventArgs.
            return null;
        }
        
        /// <summary>
        /// Handlers get only Error, Cancelled and UserState, so checking Error is the only way to
        /// learn whether the chunk call failed.
        /// </summary>
        private void OnStoreFileChunkCompleted(object state) {
            if ((this.StoreFileChunkCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // Uses the base AsyncCompletedEventArgs because there is no return value to
                // expose.
                this.StoreFileChunkCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Invokes the StoreFileChunk operation asynchronously.
        /// </summary>
        public void StoreFileChunkAsync(string aFileName, byte[] aFileData, int aOffset, string aHash) {
            // Forwards with a null userState.
            this.StoreFileChunkAsync(aFileName, aFileData, aOffset, aHash, null);
        }
        
        /// <summary>
        /// Invokes the StoreFileChunk operation asynchronously.
        /// </summary>
        public void StoreFileChunkAsync(string aFileName, byte[] aFileData, int aOffset, string aHash, object userState) {
            // Lazy, cached delegate creation, as in the other Async methods.
            if ((this.onBeginStoreFileChunkDelegate == null)) {
                this.onBeginStoreFileChunkDelegate = new BeginOperationDelegate(this.OnBeginStoreFileChunk);
            }
            if ((this.onEndStoreFileChunkDelegate == null)) {
                this.onEndStoreFileChunkDelegate = new EndOperationDelegate(this.OnEndStoreFileChunk);
            }
            if ((this.onStoreFileChunkCompletedDelegate == null)) {
                this.onStoreFileChunkCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStoreFileChunkCompleted);
            }
            // The order here must match the indexes in OnBeginStoreFileChunk: 0 name, 1 data, 2
            // offset, 3 hash.
            base.InvokeAsync(this.onBeginStoreFileChunkDelegate, new object[] {
                        aFileName,
                        aFileData,
                        aOffset,
                        aHash}, this.onEndStoreFileChunkDelegate, this.onStoreFileChunkCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Invokes the FinishFileUpload operation.
        /// </summary>
        public void FinishFileUpload(string aFileName, string aHash) {
            // Void operation: success is only the absence of an exception.
            base.Channel.FinishFileUpload(aFileName, aHash);
        }
        
        /// <summary>
        /// Begins an asynchronous invocation of the FinishFileUpload operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginFinishFileUpload(string aFileName, string aHash, System.AsyncCallback callback, object asyncState) {
            // File name and hash are passed in that order to the channel.
            return base.Channel.BeginFinishFileUpload(aFileName, aHash, callback, asyncState);
        }
        
        /// <summary>
        /// Completes an asynchronous invocation of the FinishFileUpload operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndFinishFileUpload(System.IAsyncResult result) {
            // Blocks until completion and rethrows the call's error, if any.
            base.Channel.EndFinishFileUpload(result);
        }
        
        /// <summary>
        /// Slot 0 is the file name and slot 1 the hash. Both are strings, so a swapped packing
        /// order would not be caught by the casts.
        /// </summary>
        private System.IAsyncResult OnBeginFinishFileUpload(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string aFileName = ((string)(inValues[0]));
            string aHash = ((string)(inValues[1]));
            return this.BeginFinishFileUpload(aFileName, aHash, callback, asyncState);
        }
        
        /// <summary>
        /// Calls End to observe completion or failure, then returns null because there is no value
        /// to carry.
        /// </summary>
        private object[] OnEndFinishFileUpload(System.IAsyncResult result) {
            this.EndFinishFileUpload(result);
            return null;
        }
        
        /// <summary>
        /// Raises FinishFileUploadCompleted with plain AsyncCompletedEventArgs, so the outcome is
        /// read only through Error and Cancelled.
        /// </summary>
        private void OnFinishFileUploadCompleted(object state) {
            if ((this.FinishFileUploadCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.FinishFileUploadCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Invokes the FinishFileUpload operation asynchronously.
        /// </summary>
        public void FinishFileUploadAsync(string aFileName, string aHash) {
            // Forwards with a null userState.
            this.FinishFileUploadAsync(aFileName, aHash, null);
        }
        
        /// <summary>
        /// Invokes the FinishFileUpload operation asynchronously.
        /// </summary>
        public void FinishFileUploadAsync(string aFileName, string aHash, object userState) {
            // Lazy, cached delegate creation.
            if ((this.onBeginFinishFileUploadDelegate == null)) {
                this.onBeginFinishFileUploadDelegate = new BeginOperationDelegate(this.OnBeginFinishFileUpload);
            }
            if ((this.onEndFinishFileUploadDelegate == null)) {
                this.onEndFinishFileUploadDelegate = new EndOperationDelegate(this.OnEndFinishFileUpload);
            }
            if ((this.onFinishFileUploadCompletedDelegate == null)) {
                this.onFinishFileUploadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnFinishFileUploadCompleted);
            }
            // Name first, hash second, matching OnBeginFinishFileUpload.
            base.InvokeAsync(this.onBeginFinishFileUploadDelegate, new object[] {
                        aFileName,
                        aHash}, this.onEndFinishFileUploadDelegate, this.onFinishFileUploadCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Invokes the MergeRelease operation.
        /// </summary>
        public void MergeRelease(int aRelID) {
            // Blocking void call; failure surfaces only as an exception.
            base.Channel.MergeRelease(aRelID);
        }
        
        /// <summary>
        /// Begins an asynchronous invocation of the MergeRelease operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginMergeRelease(int aRelID, System.AsyncCallback callback, object asyncState) {
            // Starts the call; completion must be collected with EndMergeRelease.
            return base.Channel.BeginMergeRelease(aRelID, callback, asyncState);
        }
        
        /// <summary>
        /// Completes an asynchronous invocation of the MergeRelease operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndMergeRelease(System.IAsyncResult result) {
            // Blocks until done and rethrows any error from the call.
            base.Channel.EndMergeRelease(result);
        }
        
        /// <summary>
        /// Slot 0 must hold the int release id packed by MergeReleaseAsync.
        /// </summary>
        private System.IAsyncResult OnBeginMergeRelease(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int aRelID = ((int)(inValues[0]));
            return this.BeginMergeRelease(aRelID, callback, asyncState);
        }
        
        /// <summary>
        /// No return value, so null is handed back to InvokeAsync after End confirms completion.
        /// </summary>
        private object[] OnEndMergeRelease(System.IAsyncResult result) {
            this.EndMergeRelease(result);
            return null;
        }
        
        /// <summary>
        /// Raises MergeReleaseCompleted with plain AsyncCompletedEventArgs when subscribed.
        /// </summary>
        private void OnMergeReleaseCompleted(object state) {
            if ((this.MergeReleaseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.MergeReleaseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Invokes the MergeRelease operation asynchronously.
        /// </summary>
        public void MergeReleaseAsync(int aRelID) {
            // Forwards with a null userState.
            this.MergeReleaseAsync(aRelID, null);
        }
        
        /// <summary>
        /// Invokes the MergeRelease operation asynchronously.
        /// </summary>
        public void MergeReleaseAsync(int aRelID, object userState) {
            // Lazy, cached delegate creation.
            if ((this.onBeginMergeReleaseDelegate == null)) {
                this.onBeginMergeReleaseDelegate = new BeginOperationDelegate(this.OnBeginMergeRelease);
            }
            if ((this.onEndMergeReleaseDelegate == null)) {
                this.onEndMergeReleaseDelegate = new EndOperationDelegate(this.OnEndMergeRelease);
            }
            if ((this.onMergeReleaseCompletedDelegate == null)) {
                this.onMergeReleaseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMergeReleaseCompleted);
            }
            // The single int argument goes at index 0.
            base.InvokeAsync(this.onBeginMergeReleaseDelegate, new object[] {
                        aRelID}, this.onEndMergeReleaseDelegate, this.onMergeReleaseCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Invokes the ClearMergeReleaseResult operation.
        /// </summary>
        public void ClearMergeReleaseResult(int aRelID) {
            // Blocking void call that takes a release id, like MergeRelease; failure surfaces only
            // as an exception.
            base.Channel.ClearMergeReleaseResult(aRelID);
        }
        
        /// <summary>
        /// Begins an asynchronous invocation of the ClearMergeReleaseResult operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginClearMergeReleaseResult(int aRelID, System.AsyncCallback callback, object asyncState) {
            // Starts the call and returns at once; EndClearMergeReleaseResult must be called with
            // the returned IAsyncResult.
            return base.Channel.BeginClearMergeReleaseResult(aRelID, callback, asyncState);
        }
        
        /// <summary>
        /// Completes an asynchronous invocation of the ClearMergeReleaseResult operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndClearMergeReleaseResult(System.IAsyncResult result) {
            // Blocks until the call completes and rethrows its error, if any.
            base.Channel.EndClearMergeReleaseResult(result);
        }
    }
}

#pragma warning restore 1591
