/*
 * Wraps remote calls about publications, subjects, countries, transport tables, vouchers and
 * prices in a client proxy built on ClientBase. Most operations appear three ways: a blocking
 * call, a Begin/End pair forwarded to the channel, and an event-based Async method. The Async path
 * packs the arguments into an object array and hands it to ClientBase.InvokeAsync with three
 * cached delegates. The base class calls the OnBegin method to unpack the values and start the
 * call, then the OnEnd method to finish it and box the result, then posts the OnCompleted method,
 * which raises the matching Completed event. Two operations also convert between flat parameters
 * and request/response message objects.
 */
namespace Zendavio.LorsaVan.PhoboWebService {
    using System;
    
    
    public partial class PhoboWebServiceSoapClient : System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>, Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap {
        
        /// <summary>
        /// Runs after the base class has finished the save call, posted through the synchronization
        /// context captured when SavePublicationImageAsync started, so in a UI application
        /// subscribers run on the starting thread. With no subscribers the outcome is dropped,
        /// including any error, because nothing rethrows e.Error.
        /// </summary>
        private void OnSavePublicationImageCompleted(object state) {
            if ((this.SavePublicationImageCompleted != null)) {
                // InvokeAsync always hands this callback its own InvokeAsyncCompletedEventArgs as
                // the state object, so this cast matches what the base class sends; a different
                // callback wired to the same delegate field would fail here with
                // InvalidCastException.
                System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                // The save returns nothing, so the plain AsyncCompletedEventArgs carries only the
                // error, the cancel flag and the caller's token, and e.Results is not read.
                this.SavePublicationImageCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload: the userState is null, so handlers see a null e.UserState and
        /// cannot tell overlapping save calls apart by token.
        /// </summary>
        public void SavePublicationImageAsync(int aPubID, string aFileName) {
            this.SavePublicationImageAsync(aPubID, aFileName, null);
        }
        
        /// <summary>
        /// Each delegate field is created on the first call and reused by later calls, so repeated
        /// Async calls do not allocate new delegates; the null checks only skip creation and do not
        /// change which methods run.
        /// </summary>
        public void SavePublicationImageAsync(int aPubID, string aFileName, object userState) {
            if ((this.onBeginSavePublicationImageDelegate == null)) {
                this.onBeginSavePublicationImageDelegate = new System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginSavePublicationImage);
            }
            if ((this.onEndSavePublicationImageDelegate == null)) {
                this.onEndSavePublicationImageDelegate = new System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndSavePublicationImage);
            }
            if ((this.onSavePublicationImageCompletedDelegate == null)) {
                this.onSavePublicationImageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSavePublicationImageCompleted);
            }
            // Argument order in this array is a contract with the begin delegate, which reads the
            // values back by index; adding or reordering a parameter means changing both places
            // together.
            base.InvokeAsync(this.onBeginSavePublicationImageDelegate, new object[] {
                        aPubID,
                        aFileName}, this.onEndSavePublicationImageDelegate, this.onSavePublicationImageCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that goes straight to the channel; it returns only when the reply arrives,
        /// and any communication or service fault surfaces as an exception here rather than through
        /// an event.
        /// </summary>
        public PublicationState[] SelectPublicationsStates(int[] aPubIDs) {
            return base.Channel.SelectPublicationsStates(aPubIDs);
        }
        
        /// <summary>
        /// Advanced editor browsability hides this member from default IntelliSense listings but
        /// does not restrict callers; the Begin/End pair is the lower-level form that the Async
        /// method builds on.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSelectPublicationsStates(int[] aPubIDs, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSelectPublicationsStates(aPubIDs, callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult returned by the matching Begin call; the channel finishes
        /// the call and returns the states, or throws the fault that happened during the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public PublicationState[] EndSelectPublicationsStates(System.IAsyncResult result) {
            return base.Channel.EndSelectPublicationsStates(result);
        }
        
        /// <summary>
        /// Called by InvokeAsync with the array built in SelectPublicationsStatesAsync; the
        /// callback and asyncState come from the base class and must be passed on unchanged so it
        /// can finish the call.
        /// </summary>
        private System.IAsyncResult OnBeginSelectPublicationsStates(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Index 0 holds the id array exactly as the caller gave it; a null array casts to null
            // and is sent on without a check.
            int[] aPubIDs = ((int[])(inValues[0]));
            return this.BeginSelectPublicationsStates(aPubIDs, callback, asyncState);
        }
        
        /// <summary>
        /// Called by the base class when the call ends; the result is wrapped in a one-element
        /// array, which InvokeAsync hands on as e.Results to the completion callback.
        /// </summary>
        private object[] OnEndSelectPublicationsStates(System.IAsyncResult result) {
            PublicationState[] retVal = this.EndSelectPublicationsStates(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Posted by the base class after OnEndSelectPublicationsStates has run or thrown; an
        /// exception thrown there appears here as e.Error instead of escaping.
        /// </summary>
        private void OnSelectPublicationsStatesCompleted(object state) {
            if ((this.SelectPublicationsStatesCompleted != null)) {
                System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                // e.Results is handed to the typed event args together with the error state; when
                // e.Error is set, the one-element array from OnEndSelectPublicationsStates was
                // never produced.
                this.SelectPublicationsStatesCompleted(this, new SelectPublicationsStatesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Same as the two-argument overload with a null userState token.
        /// </summary>
        public void SelectPublicationsStatesAsync(int[] aPubIDs) {
            this.SelectPublicationsStatesAsync(aPubIDs, null);
        }
        
        /// <summary>
        /// Lazily builds and caches the begin, end and completion delegates, then starts the call;
        /// the method returns at once and the outcome arrives only through
        /// SelectPublicationsStatesCompleted.
        /// </summary>
        public void SelectPublicationsStatesAsync(int[] aPubIDs, object userState) {
            if ((this.onBeginSelectPublicationsStatesDelegate == null)) {
                this.onBeginSelectPublicationsStatesDelegate = new System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginSelectPublicationsStates);
            }
            if ((this.onEndSelectPublicationsStatesDelegate == null)) {
                this.onEndSelectPublicationsStatesDelegate = new System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndSelectPublicationsStates);
            }
            if ((this.onSelectPublicationsStatesCompletedDelegate == null)) {
                this.onSelectPublicationsStatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSelectPublicationsStatesCompleted);
            }
            // The single-element array here lines up with the index 0 read in
            // OnBeginSelectPublicationsStates.
            base.InvokeAsync(this.onBeginSelectPublicationsStatesDelegate, new object[] {
                        aPubIDs}, this.onEndSelectPublicationsStatesDelegate, this.onSelectPublicationsStatesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends three ids and returns the service's yes/no answer directly.
        /// </summary>
        public bool ValidatePublication(int aPubID, int aProID, int aPvaID) {
            return base.Channel.ValidatePublication(aPubID, aProID, aPvaID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginValidatePublication(int aPubID, int aProID, int aPvaID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidatePublication(aPubID, aProID, aPvaID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndValidatePublication(System.IAsyncResult result) {
            return base.Channel.EndValidatePublication(result);
        }
        
        /// <summary>
        /// The three values are read back by position in the order ValidatePublicationAsync packed
        /// them; all three are int, so swapping two positions would still cast cleanly yet send the
        /// ids to the wrong parameters.
        /// </summary>
        private System.IAsyncResult OnBeginValidatePublication(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int aPubID = ((int)(inValues[0]));
            int aProID = ((int)(inValues[1]));
            int aPvaID = ((int)(inValues[2]));
            return this.BeginValidatePublication(aPubID, aProID, aPvaID, callback, asyncState);
        }
        
        /// <summary>
        /// The bool is boxed into the one-element array that becomes e.Results for
        /// ValidatePublicationCompletedEventArgs.
        /// </summary>
        private object[] OnEndValidatePublication(System.IAsyncResult result) {
            bool retVal = this.EndValidatePublication(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Skips all work when nothing is subscribed, so a failed validation started through the
        /// Async method goes unnoticed unless a handler is attached before the call ends.
        /// </summary>
        private void OnValidatePublicationCompleted(object state) {
            if ((this.ValidatePublicationCompleted != null)) {
                System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.ValidatePublicationCompleted(this, new ValidatePublicationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so the completion event gets no caller token.
        /// </summary>
        public void ValidatePublicationAsync(int aPubID, int aProID, int aPvaID) {
            this.ValidatePublicationAsync(aPubID, aProID, aPvaID, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use and starts the validation; order of the three
        /// ids in the array below must match OnBeginValidatePublication.
        /// </summary>
        public void ValidatePublicationAsync(int aPubID, int aProID, int aPvaID, object userState) {
            if ((this.onBeginValidatePublicationDelegate == null)) {
                this.onBeginValidatePublicationDelegate = new System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginValidatePublication);
            }
            if ((this.onEndValidatePublicationDelegate == null)) {
                this.onEndValidatePublicationDelegate = new System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndValidatePublication);
            }
            if ((this.onValidatePublicationCompletedDelegate == null)) {
                this.onValidatePublicationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidatePublicationCompleted);
            }
            // Example: ValidatePublicationAsync(5, 8, 13) packs {5, 8, 13};
            // OnBeginValidatePublication reads 5 as aPubID, 8 as aProID and 13 as aPvaID.
            base.InvokeAsync(this.onBeginValidatePublicationDelegate, new object[] {
                        aPubID,
                        aProID,
                        aPvaID}, this.onEndValidatePublicationDelegate, this.onValidatePublicationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call with no return value; completion without an exception is the only sign
        /// that the service handled it.
        /// </summary>
        public void FinishPublicationUpload(int aPubID) {
            base.Channel.FinishPublicationUpload(aPubID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginFinishPublicationUpload(int aPubID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginFinishPublicationUpload(aPubID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndFinishPublicationUpload(System.IAsyncResult result) {
            base.Channel.EndFinishPublicationUpload(result);
        }
        
        /// <summary>
        /// Only one value travels through the array, the publication id at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginFinishPublicationUpload(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int aPubID = ((int)(inValues[0]));
            return this.BeginFinishPublicationUpload(aPubID, callback, asyncState);
        }
        
        /// <summary>
        /// The operation has no result, so EndFinishPublicationUpload is still called to complete
        /// the call and raise any fault, and null is returned as the results array.
        /// </summary>
        private object[] OnEndFinishPublicationUpload(System.IAsyncResult result) {
            this.EndFinishPublicationUpload(result);
            return null;
        }
        
        /// <summary>
        /// Because the end delegate returns null, this handler builds plain AsyncCompletedEventArgs
        /// and never touches e.Results.
        /// </summary>
        private void OnFinishPublicationUploadCompleted(object state) {
            if ((this.FinishPublicationUploadCompleted != null)) {
                System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.FinishPublicationUploadCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void FinishPublicationUploadAsync(int aPubID) {
            this.FinishPublicationUploadAsync(aPubID, null);
        }
        
        /// <summary>
        /// Same delegate-caching and start pattern as the other Async methods; the publication id
        /// is the only packed argument.
        /// </summary>
        public void FinishPublicationUploadAsync(int aPubID, object userState) {
            if ((this.onBeginFinishPublicationUploadDelegate == null)) {
                this.onBeginFinishPublicationUploadDelegate = new System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginFinishPublicationUpload);
            }
            if ((this.onEndFinishPublicationUploadDelegate == null)) {
                this.onEndFinishPublicationUploadDelegate = new System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndFinishPublicationUpload);
            }
            if ((this.onFinishPublicationUploadCompletedDelegate == null)) {
                this.onFinishPublicationUploadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnFinishPublicationUploadCompleted);
            }
            base.InvokeAsync(this.onBeginFinishPublicationUploadDelegate, new object[] {
                        aPubID}, this.onEndFinishPublicationUploadDelegate, this.onFinishPublicationUploadCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns a subject data table fetched by the id passed in.
        /// </summary>
        public Subjects.SubjectDataTable GetSubjectTable(int AsubID) {
            return base.Channel.GetSubjectTable(AsubID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSubjectTable(int AsubID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSubjectTable(AsubID, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Subjects.SubjectDataTable EndGetSubjectTable(System.IAsyncResult result) {
            return base.Channel.EndGetSubjectTable(result);
        }
        
        /// <summary>
        /// Reads the id back from index 0 where GetSubjectTableAsync placed it and starts the Begin
        /// call with the base class's callback.
        /// </summary>
        private System.IAsyncResult OnBeginGetSubjectTable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int AsubID = ((int)(inValues[0]));
            return this.BeginGetSubjectTable(AsubID, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned table so it reaches GetSubjectTableCompletedEventArgs as e.Results.
        /// </summary>
        private object[] OnEndGetSubjectTable(System.IAsyncResult result) {
            Subjects.SubjectDataTable retVal = this.EndGetSubjectTable(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetSubjectTableCompleted with the boxed table or the error captured while ending
        /// the call.
        /// </summary>
        private void OnGetSubjectTableCompleted(object state) {
            if ((this.GetSubjectTableCompleted != null)) {
                System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSubjectTableCompleted(this, new GetSubjectTableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Shorthand for the overload below with no userState.
        /// </summary>
        public void GetSubjectTableAsync(int AsubID) {
            this.GetSubjectTableAsync(AsubID, null);
        }
        
        /// <summary>
        /// Starts the subject lookup and returns immediately; the three delegate fields are filled
        /// only on the first call.
        /// </summary>
        public void GetSubjectTableAsync(int AsubID, object userState) {
            if ((this.onBeginGetSubjectTableDelegate == null)) {
                this.onBeginGetSubjectTableDelegate = new System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetSubjectTable);
            }
            if ((this.onEndGetSubjectTableDelegate == null)) {
                this.onEndGetSubjectTableDelegate = new System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndGetSubjectTable);
            }
            if ((this.onGetSubjectTableCompletedDelegate == null)) {
                this.onGetSubjectTableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSubjectTableCompleted);
            }
            base.InvokeAsync(this.onBeginGetSubjectTableDelegate, new object[] {
                        AsubID}, this.onEndGetSubjectTableDelegate, this.onGetSubjectTableCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call with no parameters that returns the country table.
        /// </summary>
        public Countries.CountryDataTable GetCountryTable() {
            return base.Channel.GetCountryTable();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCountryTable(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCountryTable(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Countries.CountryDataTable EndGetCountryTable(System.IAsyncResult result) {
            return base.Channel.EndGetCountryTable(result);
        }
        
        /// <summary>
        /// inValues is ignored because GetCountryTableAsync passes null for it; any future code
        /// here that reads inValues would throw NullReferenceException.
        /// </summary>
        private System.IAsyncResult OnBeginGetCountryTable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetCountryTable(callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the country table into the one-element array that becomes e.Results.
        /// </summary>
        private object[] OnEndGetCountryTable(System.IAsyncResult result) {
            Countries.CountryDataTable retVal = this.EndGetCountryTable(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetCountryTableCompleted only when someone has subscribed.
        /// </summary>
        private void OnGetCountryTableCompleted(object state) {
            if ((this.GetCountryTableCompleted != null)) {
                System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCountryTableCompleted(this, new GetCountryTableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState token to the overload below.
        /// </summary>
        public void GetCountryTableAsync() {
            this.GetCountryTableAsync(null);
        }
        
        public void GetCountryTableAsync(object userState) {
            if ((this.onBeginGetCountryTableDelegate == null)) {
                this.onBeginGetCountryTableDelegate = new System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetCountryTable);
            }
            if ((this.onEndGetCountryTableDelegate == null)) {
                this.onEndGetCountryTableDelegate = new System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndGetCountryTable);
            }
            if ((this.onGetCountryTableCompletedDelegate == null)) {
                this.onGetCountryTableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCountryTableCompleted);
            }
            // Null stands in for the argument array because the operation takes no parameters;
            // OnBeginGetCountryTable is written not to read it.
            base.InvokeAsync(this.onBeginGetCountryTableDelegate, null, this.onEndGetCountryTableDelegate, this.onGetCountryTableCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit interface implementation that sends a whole request message object; being
        /// explicit, it is reachable only through a PhoboWebServiceSoap reference, which is why the
        /// public overloads below cast this to the interface.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zendavio.LorsaVan.PhoboWebService.GetTransportTableResponse Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap.GetTransportTable(Zendavio.LorsaVan.PhoboWebService.GetTransportTableRequest request) {
            return base.Channel.GetTransportTable(request);
        }
        
        /// <summary>
        /// Flattened form of the transport call: copies each argument into a new request object,
        /// sends it, and unwraps the table from the response, so callers never handle the message
        /// types.
        /// </summary>
        public Transports.TransportDataTable GetTransportTable(int AcntID, int AlngID, int aDomID, int aSubID, System.DateTime aDate, int aOfiID, System.Nullable<int> aProID, System.Nullable<int> aPvaID, decimal aQuantity) {
            Zendavio.LorsaVan.PhoboWebService.GetTransportTableRequest inValue = new Zendavio.LorsaVan.PhoboWebService.GetTransportTableRequest();
            inValue.AcntID = AcntID;
            inValue.AlngID = AlngID;
            inValue.aDomID = aDomID;
            inValue.aSubID = aSubID;
            inValue.aDate = aDate;
            inValue.aOfiID = aOfiID;
            inValue.aProID = aProID;
            inValue.aPvaID = aPvaID;
            inValue.aQuantity = aQuantity;
            // The cast selects the explicit interface method above rather than this public
            // overload, which has a different signature; that method forwards to the channel.
            Zendavio.LorsaVan.PhoboWebService.GetTransportTableResponse retVal = ((Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap)(this)).GetTransportTable(inValue);
            // Only the result member of the response is returned; a null table in the response is
            // passed back as null.
            return retVal.GetTransportTableResult;
        }
        
        /// <summary>
        /// Explicit Begin for the message-based form; reached from the flattened
        /// BeginGetTransportTable below through an interface cast.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap.BeginGetTransportTable(Zendavio.LorsaVan.PhoboWebService.GetTransportTableRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTransportTable(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the same request as the blocking GetTransportTable; a field added to the request
        /// must be set in both methods or the asynchronous path will send its default value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTransportTable(int AcntID, int AlngID, int aDomID, int aSubID, System.DateTime aDate, int aOfiID, System.Nullable<int> aProID, System.Nullable<int> aPvaID, decimal aQuantity, System.AsyncCallback callback, object asyncState) {
            Zendavio.LorsaVan.PhoboWebService.GetTransportTableRequest inValue = new Zendavio.LorsaVan.PhoboWebService.GetTransportTableRequest();
            inValue.AcntID = AcntID;
            inValue.AlngID = AlngID;
            inValue.aDomID = aDomID;
            inValue.aSubID = aSubID;
            inValue.aDate = aDate;
            inValue.aOfiID = aOfiID;
            inValue.aProID = aProID;
            inValue.aPvaID = aPvaID;
            inValue.aQuantity = aQuantity;
            // The returned IAsyncResult must later be passed to EndGetTransportTable to obtain the
            // table.
            return ((Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap)(this)).BeginGetTransportTable(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the whole response message; the public EndGetTransportTable below unwraps it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zendavio.LorsaVan.PhoboWebService.GetTransportTableResponse Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap.EndGetTransportTable(System.IAsyncResult result) {
            return base.Channel.EndGetTransportTable(result);
        }
        
        /// <summary>
        /// Completes the call through the explicit interface End and returns only the table from
        /// the response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Transports.TransportDataTable EndGetTransportTable(System.IAsyncResult result) {
            Zendavio.LorsaVan.PhoboWebService.GetTransportTableResponse retVal = ((Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap)(this)).EndGetTransportTable(result);
            return retVal.GetTransportTableResult;
        }
        
        /// <summary>
        /// Unpacks nine values in the order GetTransportTableAsync packed them; each cast must
        /// match the exact boxed type or it throws InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetTransportTable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int AcntID = ((int)(inValues[0]));
            int AlngID = ((int)(inValues[1]));
            int aDomID = ((int)(inValues[2]));
            int aSubID = ((int)(inValues[3]));
            System.DateTime aDate = ((System.DateTime)(inValues[4]));
            int aOfiID = ((int)(inValues[5]));
            // A null int? boxes to a null reference, and casting null back to int? gives a null
            // value, so an omitted aProID or aPvaID passes through these two casts unchanged.
            System.Nullable<int> aProID = ((System.Nullable<int>)(inValues[6]));
            System.Nullable<int> aPvaID = ((System.Nullable<int>)(inValues[7]));
            // aQuantity is unboxed as decimal, which works because the Async method's parameter is
            // decimal: a caller passing the int literal 10 has it converted to 10m before boxing,
            // so the unboxing here succeeds.
            decimal aQuantity = ((decimal)(inValues[8]));
            return this.BeginGetTransportTable(AcntID, AlngID, aDomID, aSubID, aDate, aOfiID, aProID, aPvaID, aQuantity, callback, asyncState);
        }
        
        /// <summary>
        /// Receives the table already unwrapped by EndGetTransportTable and boxes it as the single
        /// result.
        /// </summary>
        private object[] OnEndGetTransportTable(System.IAsyncResult result) {
            Transports.TransportDataTable retVal = this.EndGetTransportTable(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetTransportTableCompleted with the boxed table, or with the error if ending the
        /// call threw.
        /// </summary>
        private void OnGetTransportTableCompleted(object state) {
            if ((this.GetTransportTableCompleted != null)) {
                System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTransportTableCompleted(this, new GetTransportTableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards all nine values with a null userState.
        /// </summary>
        public void GetTransportTableAsync(int AcntID, int AlngID, int aDomID, int aSubID, System.DateTime aDate, int aOfiID, System.Nullable<int> aProID, System.Nullable<int> aPvaID, decimal aQuantity) {
            this.GetTransportTableAsync(AcntID, AlngID, aDomID, aSubID, aDate, aOfiID, aProID, aPvaID, aQuantity, null);
        }
        
        /// <summary>
        /// Caches the three delegates and starts the transport lookup; the packed array below is
        /// the only place that fixes the index used for each parameter in OnBeginGetTransportTable.
        /// </summary>
        public void GetTransportTableAsync(int AcntID, int AlngID, int aDomID, int aSubID, System.DateTime aDate, int aOfiID, System.Nullable<int> aProID, System.Nullable<int> aPvaID, decimal aQuantity, object userState) {
            if ((this.onBeginGetTransportTableDelegate == null)) {
                this.onBeginGetTransportTableDelegate = new System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetTransportTable);
            }
            if ((this.onEndGetTransportTableDelegate == null)) {
                this.onEndGetTransportTableDelegate = new System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndGetTransportTable);
            }
            if ((this.onGetTransportTableCompletedDelegate == null)) {
                this.onGetTransportTableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTransportTableCompleted);
            }
            // Example: (1, 2, 3, 4, aDate, 5, null, 7, 10m) packs nine slots, and
            // OnBeginGetTransportTable reads slot 6 as a null aProID, slot 7 as 7 and slot 8 as
            // 10m.
            base.InvokeAsync(this.onBeginGetTransportTableDelegate, new object[] {
                        AcntID,
                        AlngID,
                        aDomID,
                        aSubID,
                        aDate,
                        aOfiID,
                        aProID,
                        aPvaID,
                        aQuantity}, this.onEndGetTransportTableDelegate, this.onGetTransportTableCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit interface implementation for the voucher query in message form; the flattened
        /// GetVoucherInfo below reaches it through an interface cast.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zendavio.LorsaVan.PhoboWebService.GetVoucherInfoResponse Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap.GetVoucherInfo(Zendavio.LorsaVan.PhoboWebService.GetVoucherInfoRequest request) {
            return base.Channel.GetVoucherInfo(request);
        }
        
        /// <summary>
        /// Copies the eight arguments into a request object, sends it through the explicit
        /// interface method, and returns only the VoucherInfo inside the response.
        /// </summary>
        public Zendavio.LorsaVan.PhoboWebService.VoucherInfo GetVoucherInfo(string aVoucher, int aSubID, int aOfiID, int aProID, int aPvaID, System.DateTime aDate, int acrcID, System.Nullable<int> aordID) {
            Zendavio.LorsaVan.PhoboWebService.GetVoucherInfoRequest inValue = new Zendavio.LorsaVan.PhoboWebService.GetVoucherInfoRequest();
            inValue.aVoucher = aVoucher;
            inValue.aSubID = aSubID;
            inValue.aOfiID = aOfiID;
            inValue.aProID = aProID;
            inValue.aPvaID = aPvaID;
            inValue.aDate = aDate;
            inValue.acrcID = acrcID;
            inValue.aordID = aordID;
            // The interface cast is needed because the message-based GetVoucherInfo is an explicit
            // implementation and cannot be called through this directly.
            Zendavio.LorsaVan.PhoboWebService.GetVoucherInfoResponse retVal = ((Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap)(this)).GetVoucherInfo(inValue);
            return retVal.GetVoucherInfoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap.BeginGetVoucherInfo(Zendavio.LorsaVan.PhoboWebService.GetVoucherInfoRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVoucherInfo(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the same voucher request as the blocking call; a new request field must be set
        /// here too so both paths send the same data.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetVoucherInfo(string aVoucher, int aSubID, int aOfiID, int aProID, int aPvaID, System.DateTime aDate, int acrcID, System.Nullable<int> aordID, System.AsyncCallback callback, object asyncState) {
            Zendavio.LorsaVan.PhoboWebService.GetVoucherInfoRequest inValue = new Zendavio.LorsaVan.PhoboWebService.GetVoucherInfoRequest();
            inValue.aVoucher = aVoucher;
            inValue.aSubID = aSubID;
            inValue.aOfiID = aOfiID;
            inValue.aProID = aProID;
            inValue.aPvaID = aPvaID;
            inValue.aDate = aDate;
            inValue.acrcID = acrcID;
            inValue.aordID = aordID;
            return ((Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap)(this)).BeginGetVoucherInfo(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zendavio.LorsaVan.PhoboWebService.GetVoucherInfoResponse Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap.EndGetVoucherInfo(System.IAsyncResult result) {
            return base.Channel.EndGetVoucherInfo(result);
        }
        
        /// <summary>
        /// Ends the call through the explicit interface End and returns just the VoucherInfo from
        /// the response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Zendavio.LorsaVan.PhoboWebService.VoucherInfo EndGetVoucherInfo(System.IAsyncResult result) {
            Zendavio.LorsaVan.PhoboWebService.GetVoucherInfoResponse retVal = ((Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap)(this)).EndGetVoucherInfo(result);
            return retVal.GetVoucherInfoResult;
        }
        
        /// <summary>
        /// Eight values are read back by position; the string voucher sits at index 0, so a null
        /// voucher casts to null and is sent unchecked.
        /// </summary>
        private System.IAsyncResult OnBeginGetVoucherInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string aVoucher = ((string)(inValues[0]));
            int aSubID = ((int)(inValues[1]));
            int aOfiID = ((int)(inValues[2]));
            // Here aProID and aPvaID are plain int, unlike the transport call, so boxed values in
            // these slots must be non-null ints or the unboxing throws.
            int aProID = ((int)(inValues[3]));
            int aPvaID = ((int)(inValues[4]));
            System.DateTime aDate = ((System.DateTime)(inValues[5]));
            int acrcID = ((int)(inValues[6]));
            // Only aordID is nullable in this operation; a null slot becomes a null int? as with
            // the transport ids.
            System.Nullable<int> aordID = ((System.Nullable<int>)(inValues[7]));
            return this.BeginGetVoucherInfo(aVoucher, aSubID, aOfiID, aProID, aPvaID, aDate, acrcID, aordID, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the unwrapped VoucherInfo as the single result for
        /// GetVoucherInfoCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetVoucherInfo(System.IAsyncResult result) {
            Zendavio.LorsaVan.PhoboWebService.VoucherInfo retVal = this.EndGetVoucherInfo(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetVoucherInfoCompleted only when subscribed, carrying either the boxed
        /// VoucherInfo or the error.
        /// </summary>
        private void OnGetVoucherInfoCompleted(object state) {
            if ((this.GetVoucherInfoCompleted != null)) {
                System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVoucherInfoCompleted(this, new GetVoucherInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetVoucherInfoAsync(string aVoucher, int aSubID, int aOfiID, int aProID, int aPvaID, System.DateTime aDate, int acrcID, System.Nullable<int> aordID) {
            this.GetVoucherInfoAsync(aVoucher, aSubID, aOfiID, aProID, aPvaID, aDate, acrcID, aordID, null);
        }
        
        /// <summary>
        /// Lazily caches the three voucher delegates and starts the call; the array order below
        /// must stay in step with OnBeginGetVoucherInfo.
        /// </summary>
        public void GetVoucherInfoAsync(string aVoucher, int aSubID, int aOfiID, int aProID, int aPvaID, System.DateTime aDate, int acrcID, System.Nullable<int> aordID, object userState) {
            if ((this.onBeginGetVoucherInfoDelegate == null)) {
                this.onBeginGetVoucherInfoDelegate = new System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetVoucherInfo);
            }
            if ((this.onEndGetVoucherInfoDelegate == null)) {
                this.onEndGetVoucherInfoDelegate = new System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndGetVoucherInfo);
            }
            if ((this.onGetVoucherInfoCompletedDelegate == null)) {
                this.onGetVoucherInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVoucherInfoCompleted);
            }
            // Slot order: voucher, subject, office, product, variant, date, currency, order, which
            // are indexes 0 through 7 as read in OnBeginGetVoucherInfo.
            base.InvokeAsync(this.onBeginGetVoucherInfoDelegate, new object[] {
                        aVoucher,
                        aSubID,
                        aOfiID,
                        aProID,
                        aPvaID,
                        aDate,
                        acrcID,
                        aordID}, this.onEndGetVoucherInfoDelegate, this.onGetVoucherInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking price lookup that sends seven plain arguments to the channel; unlike the
        /// transport and voucher calls, no request message object is built.
        /// </summary>
        public PriceInfo GetPriceInfo(int aProID, int aDomID, int aSubID, System.DateTime aDate, int aCrcID, int aPvaID, int aQuantity) {
            return base.Channel.GetPriceInfo(aProID, aDomID, aSubID, aDate, aCrcID, aPvaID, aQuantity);
        }
        
        /// <summary>
        /// Forwards the seven values and the callback straight to the channel; the matching
        /// EndGetPriceInfo returns the PriceInfo.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPriceInfo(int aProID, int aDomID, int aSubID, System.DateTime aDate, int aCrcID, int aPvaID, int aQuantity, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPriceInfo(aProID, aDomID, aSubID, aDate, aCrcID, aPvaID, aQuantity, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public PriceInfo EndGetPriceInfo(System.IAsyncResult result) {
            return base.Channel.EndGetPriceInfo(result);
        }
        
        /// <summary>
        /// Unpacks seven values in the order GetPriceInfoAsync packed them, with the date at index
        /// 3.
        /// </summary>
        private System.IAsyncResult OnBeginGetPriceInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int aProID = ((int)(inValues[0]));
            int aDomID = ((int)(inValues[1]));
            int aSubID = ((int)(inValues[2]));
            System.DateTime aDate = ((System.DateTime)(inValues[3]));
            int aCrcID = ((int)(inValues[4]));
            int aPvaID = ((int)(inValues[5]));
            // aQuantity is an int here, unlike the decimal in the transport call, so the boxed
            // slot must hold an int.
            int aQuantity = ((int)(inValues[6]));
            return this.BeginGetPriceInfo(aProID, aDomID, aSubID, aDate, aCrcID, aPvaID, aQuantity, callback, asyncState);
        }
        
        private object[] OnEndGetPriceInfo(System.IAsyncResult result) {
            PriceInfo retVal = this.EndGetPriceInfo(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetPriceInfoCompleted with the boxed PriceInfo or the error from ending the call;
        /// with no subscribers the result is discarded.
        /// </summary>
        private void OnGetPriceInfoCompleted(object state) {
            if ((this.GetPriceInfoCompleted != null)) {
                System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPriceInfoCompleted(this, new GetPriceInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes the seven values on with a null userState.
        /// </summary>
        public void GetPriceInfoAsync(int aProID, int aDomID, int aSubID, System.DateTime aDate, int aCrcID, int aPvaID, int aQuantity) {
            this.GetPriceInfoAsync(aProID, aDomID, aSubID, aDate, aCrcID, aPvaID, aQuantity, null);
        }
        
        /// <summary>
        /// Caches the three price delegates on first use and starts the lookup without waiting for
        /// it.
        /// </summary>
        public void GetPriceInfoAsync(int aProID, int aDomID, int aSubID, System.DateTime aDate, int aCrcID, int aPvaID, int aQuantity, object userState) {
            if ((this.onBeginGetPriceInfoDelegate == null)) {
                this.onBeginGetPriceInfoDelegate = new System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.BeginOperationDelegate(this.OnBeginGetPriceInfo);
            }
            if ((this.onEndGetPriceInfoDelegate == null)) {
                this.onEndGetPriceInfoDelegate = new System.ServiceModel.ClientBase<Zendavio.LorsaVan.PhoboWebService.PhoboWebServiceSoap>.EndOperationDelegate(this.OnEndGetPriceInfo);
            }
            if ((this.onGetPriceInfoCompletedDelegate == null)) {
                this.onGetPriceInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPriceInfoCompleted);
            }
            // Example: GetPriceInfoAsync(4, 1, 2, aDate, 3, 9, 6) fills slots 0 to 6 so
            // OnBeginGetPriceInfo reads 4 as aProID, aDate from slot 3 and 6 as aQuantity.
            base.InvokeAsync(this.onBeginGetPriceInfoDelegate, new object[] {
                        aProID,
                        aDomID,
                        aSubID,
                        aDate,
                        aCrcID,
                        aPvaID,
                        aQuantity}, this.onEndGetPriceInfoDelegate, this.onGetPriceInfoCompletedDelegate, userState);
        }
    }
}
