/*
 * Exposes each IProjectCostService operation in event-based async form on top of WCF's Begin/End
 * channel calls. A caller invokes a public XxxAsync method. That method builds three delegates on
 * first use, caches them, and hands them to ClientBase.InvokeAsync. The base class then calls
 * OnBeginXxx with the packed argument array, later calls OnEndXxx to unpack the response, and
 * finally posts OnXxxCompleted to the synchronization context captured at call time.
 * OnXxxCompleted wraps the base completion arguments in an operation-specific event args object
 * and raises the matching Completed event. The explicit interface Begin/End members pass straight
 * through to the channel, and the private helpers can only reach them through an interface cast.
 */
using System.ServiceModel;


namespace IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService {
    public partial class ProjectCostServiceClient : System.ServiceModel.ClientBase<IProjectCostService>, IProjectCostService {
        
        /// <summary>
        /// Explicit implementation, so it can only be reached through an IProjectCostService
        /// reference; the attribute hides it from default IntelliSense listings. It completes the
        /// channel call started by BeginGetPayCodeRates and returns the response, and it throws if
        /// the call itself failed.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayCodeRatesResponse IProjectCostService.EndGetPayCodeRates(System.IAsyncResult result) {
            return base.Channel.EndGetPayCodeRates(result);
        }
        
        /// <summary>
        /// Matches ClientBase.BeginOperationDelegate. InvokeAsync passes back the same object array
        /// built in GetPayCodeRatesAsync, so element 0 is the request placed there, and this read
        /// must stay in step with that packing.
        /// </summary>
        private System.IAsyncResult OnBeginGetPayCodeRates(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The cast holds for arrays built by GetPayCodeRatesAsync, because that method's
            // parameter already has this type; a null request passes through as null.
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayCodeRatesRequest GetPayCodeRatesRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayCodeRatesRequest)(inValues[0]));
            // Casting this to the interface is required because the Begin member is implemented
            // explicitly and is not visible on the class itself.
            return ((IProjectCostService)(this)).BeginGetPayCodeRates(GetPayCodeRatesRequest, callback, asyncState);
        }
        
        /// <summary>
        /// Matches EndOperationDelegate. InvokeAsync stores the returned array as the completion
        /// Results, so the response sits at index 0 for the event args. If EndGetPayCodeRates
        /// throws, InvokeAsync records the exception as the completion Error and this array is
        /// never built.
        /// </summary>
        private object[] OnEndGetPayCodeRates(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayCodeRatesResponse retVal = ((IProjectCostService)(this)).EndGetPayCodeRates(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts, so handlers run on the context
        /// that was current when GetPayCodeRatesAsync was called, such as a UI thread, not on the
        /// thread that received the reply.
        /// </summary>
        private void OnGetPayCodeRatesCompleted(object state) {
            // With no subscriber, the completion, including any Error, is dropped here and nothing
            // else observes it.
            if ((this.GetPayCodeRatesCompleted != null)) {
                // state is the InvokeAsyncCompletedEventArgs built by the base class for callbacks
                // it posts, so the cast holds on that path.
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                // The four values are copied into the operation-specific args type; Results still
                // holds the one-element array from OnEndGetPayCodeRates.
                this.GetPayCodeRatesCompleted(this, new GetPayCodeRatesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that forwards a null user state, so a handler cannot use UserState
        /// to tell overlapping calls apart.
        /// </summary>
        public void GetPayCodeRatesAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayCodeRatesRequest GetPayCodeRatesRequest) {
            this.GetPayCodeRatesAsync(GetPayCodeRatesRequest, null);
        }
        
        /// <summary>
        /// userState comes back unchanged as UserState in the completion args, which lets a caller
        /// match several overlapping GetPayCodeRates calls to their results.
        /// </summary>
        public void GetPayCodeRatesAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayCodeRatesRequest GetPayCodeRatesRequest, object userState) {
            // The three delegates are created on first use and kept in fields, so later calls on
            // the same client reuse them instead of allocating new ones each time.
            if ((this.onBeginGetPayCodeRatesDelegate == null)) {
                this.onBeginGetPayCodeRatesDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginGetPayCodeRates);
            }
            if ((this.onEndGetPayCodeRatesDelegate == null)) {
                this.onEndGetPayCodeRatesDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndGetPayCodeRates);
            }
            // The SendOrPostCallback is what InvokeAsync posts to the captured context, rather
            // than running the completion on the reply thread.
            if ((this.onGetPayCodeRatesCompletedDelegate == null)) {
                this.onGetPayCodeRatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPayCodeRatesCompleted);
            }
            // The request is packed as the sole element of inValues, which OnBeginGetPayCodeRates
            // reads back at index 0. InvokeAsync returns before the service replies, so the
            // outcome only arrives through GetPayCodeRatesCompleted.
            base.InvokeAsync(this.onBeginGetPayCodeRatesDelegate, new object[] {
                        GetPayCodeRatesRequest}, this.onEndGetPayCodeRatesDelegate, this.onGetPayCodeRatesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Passes the GetPayGroup request straight to the channel; when the call comes from
        /// OnBeginGetPayGroup, callback and asyncState belong to the base class.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginGetPayGroup(IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayGroupRequest GetPayGroupRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPayGroup(GetPayGroupRequest, callback, asyncState);
        }
        
        /// <summary>
        /// Completes GetPayGroup on the channel; OnEndGetPayGroup reaches it only through the
        /// interface cast.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayGroupResponse IProjectCostService.EndGetPayGroup(System.IAsyncResult result) {
            return base.Channel.EndGetPayGroup(result);
        }
        
        /// <summary>
        /// Same unpacking as the other OnBegin helpers; element 0 must be a GetPayGroupRequest,
        /// which GetPayGroupAsync's parameter type ensures.
        /// </summary>
        private System.IAsyncResult OnBeginGetPayGroup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayGroupRequest GetPayGroupRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayGroupRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginGetPayGroup(GetPayGroupRequest, callback, asyncState);
        }
        
        /// <summary>
        /// The response is the only element, at index 0, of the Results later handed to
        /// GetPayGroupCompletedEventArgs; changing the array's length or order changes what the
        /// event args receive.
        /// </summary>
        private object[] OnEndGetPayGroup(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayGroupResponse retVal = ((IProjectCostService)(this)).EndGetPayGroup(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GetPayGroupCompletedEventArgs from the base arguments only when a handler is
        /// attached.
        /// </summary>
        private void OnGetPayGroupCompleted(object state) {
            if ((this.GetPayGroupCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPayGroupCompleted(this, new GetPayGroupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the two-argument overload with a null user state.
        /// </summary>
        public void GetPayGroupAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayGroupRequest GetPayGroupRequest) {
            this.GetPayGroupAsync(GetPayGroupRequest, null);
        }
        
        /// <summary>
        /// Each operation has its own three delegate fields, so GetPayGroup delegates never route
        /// to another operation's helpers.
        /// </summary>
        public void GetPayGroupAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayGroupRequest GetPayGroupRequest, object userState) {
            if ((this.onBeginGetPayGroupDelegate == null)) {
                this.onBeginGetPayGroupDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginGetPayGroup);
            }
            if ((this.onEndGetPayGroupDelegate == null)) {
                this.onEndGetPayGroupDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndGetPayGroup);
            }
            if ((this.onGetPayGroupCompletedDelegate == null)) {
                this.onGetPayGroupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPayGroupCompleted);
            }
            // Starts the call without blocking; the GetPayGroupResponse is delivered only through
            // GetPayGroupCompleted.
            base.InvokeAsync(this.onBeginGetPayGroupDelegate, new object[] {
                        GetPayGroupRequest}, this.onEndGetPayGroupDelegate, this.onGetPayGroupCompletedDelegate, userState);
        }
        
        /// <summary>
        /// GetProjects takes the general Request type rather than a dedicated request class, as
        /// GetReasonCodes and GetUser do in this client.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginGetProjects(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetProjectsRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProjects(GetProjectsRequest, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the GetProjectsResponse for the IAsyncResult produced by BeginGetProjects; it
        /// must be given that same result object.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.GetProjectsResponse IProjectCostService.EndGetProjects(System.IAsyncResult result) {
            return base.Channel.EndGetProjects(result);
        }
        
        /// <summary>
        /// Casts element 0 to Request; any object of that type or a subclass passes, since
        /// GetProjectsAsync declares its parameter as Request.
        /// </summary>
        private System.IAsyncResult OnBeginGetProjects(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetProjectsRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Request)(inValues[0]));
            return ((IProjectCostService)(this)).BeginGetProjects(GetProjectsRequest, callback, asyncState);
        }
        
        /// <summary>
        /// Hands back the GetProjectsResponse as the single entry of the results array.
        /// </summary>
        private object[] OnEndGetProjects(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetProjectsResponse retVal = ((IProjectCostService)(this)).EndGetProjects(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Handlers of GetProjectsCompleted run on the context captured when GetProjectsAsync was
        /// called.
        /// </summary>
        private void OnGetProjectsCompleted(object state) {
            if ((this.GetProjectsCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetProjectsCompleted(this, new GetProjectsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetProjectsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetProjectsRequest) {
            this.GetProjectsAsync(GetProjectsRequest, null);
        }
        
        /// <summary>
        /// Builds or reuses the GetProjects delegate trio, then starts the call with the request as
        /// the only argument.
        /// </summary>
        public void GetProjectsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetProjectsRequest, object userState) {
            if ((this.onBeginGetProjectsDelegate == null)) {
                this.onBeginGetProjectsDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginGetProjects);
            }
            if ((this.onEndGetProjectsDelegate == null)) {
                this.onEndGetProjectsDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndGetProjects);
            }
            if ((this.onGetProjectsCompletedDelegate == null)) {
                this.onGetProjectsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProjectsCompleted);
            }
            base.InvokeAsync(this.onBeginGetProjectsDelegate, new object[] {
                        GetProjectsRequest}, this.onEndGetProjectsDelegate, this.onGetProjectsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Pass-through to the channel for GetReasonCodes, which, like GetProjects, sends the
        /// general Request type.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginGetReasonCodes(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetReasonCodesRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReasonCodes(GetReasonCodesRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonCodesResponse IProjectCostService.EndGetReasonCodes(System.IAsyncResult result) {
            return base.Channel.EndGetReasonCodes(result);
        }
        
        /// <summary>
        /// Reads the Request from index 0 of the array packed by GetReasonCodesAsync and starts the
        /// channel call through the interface.
        /// </summary>
        private System.IAsyncResult OnBeginGetReasonCodes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetReasonCodesRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Request)(inValues[0]));
            return ((IProjectCostService)(this)).BeginGetReasonCodes(GetReasonCodesRequest, callback, asyncState);
        }
        
        private object[] OnEndGetReasonCodes(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonCodesResponse retVal = ((IProjectCostService)(this)).EndGetReasonCodes(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Translates the base completion state into GetReasonCodesCompletedEventArgs, keeping
        /// Error, Cancelled and UserState as they arrived.
        /// </summary>
        private void OnGetReasonCodesCompleted(object state) {
            if ((this.GetReasonCodesCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReasonCodesCompleted(this, new GetReasonCodesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetReasonCodesAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetReasonCodesRequest) {
            this.GetReasonCodesAsync(GetReasonCodesRequest, null);
        }
        
        /// <summary>
        /// The first call creates the three GetReasonCodes delegates, and each later call on this
        /// client reuses them.
        /// </summary>
        public void GetReasonCodesAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetReasonCodesRequest, object userState) {
            if ((this.onBeginGetReasonCodesDelegate == null)) {
                this.onBeginGetReasonCodesDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginGetReasonCodes);
            }
            if ((this.onEndGetReasonCodesDelegate == null)) {
                this.onEndGetReasonCodesDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndGetReasonCodes);
            }
            if ((this.onGetReasonCodesCompletedDelegate == null)) {
                this.onGetReasonCodesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReasonCodesCompleted);
            }
            base.InvokeAsync(this.onBeginGetReasonCodesDelegate, new object[] {
                        GetReasonCodesRequest}, this.onEndGetReasonCodesDelegate, this.onGetReasonCodesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Begins GetReasonMessages on the channel with its dedicated request type.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginGetReasonMessages(IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonMessagesRequest GetReasonMessagesRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReasonMessages(GetReasonMessagesRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonMessagesResponse IProjectCostService.EndGetReasonMessages(System.IAsyncResult result) {
            return base.Channel.EndGetReasonMessages(result);
        }
        
        private System.IAsyncResult OnBeginGetReasonMessages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonMessagesRequest GetReasonMessagesRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonMessagesRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginGetReasonMessages(GetReasonMessagesRequest, callback, asyncState);
        }
        
        /// <summary>
        /// A throw from EndGetReasonMessages propagates out of this helper, and InvokeAsync turns
        /// it into the Error of the completion.
        /// </summary>
        private object[] OnEndGetReasonMessages(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonMessagesResponse retVal = ((IProjectCostService)(this)).EndGetReasonMessages(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetReasonMessagesCompleted only when at least one handler is attached; otherwise
        /// the outcome is discarded.
        /// </summary>
        private void OnGetReasonMessagesCompleted(object state) {
            if ((this.GetReasonMessagesCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReasonMessagesCompleted(this, new GetReasonMessagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetReasonMessagesAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonMessagesRequest GetReasonMessagesRequest) {
            this.GetReasonMessagesAsync(GetReasonMessagesRequest, null);
        }
        
        /// <summary>
        /// Ties the GetReasonMessages helpers together: the begin helper unpacks the request, the
        /// end helper packs the response, and the completed callback raises the event.
        /// </summary>
        public void GetReasonMessagesAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonMessagesRequest GetReasonMessagesRequest, object userState) {
            if ((this.onBeginGetReasonMessagesDelegate == null)) {
                this.onBeginGetReasonMessagesDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginGetReasonMessages);
            }
            if ((this.onEndGetReasonMessagesDelegate == null)) {
                this.onEndGetReasonMessagesDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndGetReasonMessages);
            }
            if ((this.onGetReasonMessagesCompletedDelegate == null)) {
                this.onGetReasonMessagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReasonMessagesCompleted);
            }
            base.InvokeAsync(this.onBeginGetReasonMessagesDelegate, new object[] {
                        GetReasonMessagesRequest}, this.onEndGetReasonMessagesDelegate, this.onGetReasonMessagesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Begins GetRecordNote on the channel; the returned IAsyncResult is what EndGetRecordNote
        /// later receives.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginGetRecordNote(IxsaRen.ProjectCost.WebSuite.DataContracts.GetRecordNoteRequest GetRecordNoteRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRecordNote(GetRecordNoteRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.GetRecordNoteResponse IProjectCostService.EndGetRecordNote(System.IAsyncResult result) {
            return base.Channel.EndGetRecordNote(result);
        }
        
        /// <summary>
        /// Element 0 of inValues holds the GetRecordNoteRequest placed there by GetRecordNoteAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetRecordNote(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetRecordNoteRequest GetRecordNoteRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetRecordNoteRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginGetRecordNote(GetRecordNoteRequest, callback, asyncState);
        }
        
        private object[] OnEndGetRecordNote(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetRecordNoteResponse retVal = ((IProjectCostService)(this)).EndGetRecordNote(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the context captured by InvokeAsync and forwards Results, Error, Cancelled and
        /// UserState unchanged.
        /// </summary>
        private void OnGetRecordNoteCompleted(object state) {
            if ((this.GetRecordNoteCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRecordNoteCompleted(this, new GetRecordNoteCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRecordNoteAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.GetRecordNoteRequest GetRecordNoteRequest) {
            this.GetRecordNoteAsync(GetRecordNoteRequest, null);
        }
        
        /// <summary>
        /// Follows the same pattern as the other operations: cached delegates, then InvokeAsync
        /// with a one-element argument array.
        /// </summary>
        public void GetRecordNoteAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.GetRecordNoteRequest GetRecordNoteRequest, object userState) {
            if ((this.onBeginGetRecordNoteDelegate == null)) {
                this.onBeginGetRecordNoteDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginGetRecordNote);
            }
            if ((this.onEndGetRecordNoteDelegate == null)) {
                this.onEndGetRecordNoteDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndGetRecordNote);
            }
            if ((this.onGetRecordNoteCompletedDelegate == null)) {
                this.onGetRecordNoteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRecordNoteCompleted);
            }
            base.InvokeAsync(this.onBeginGetRecordNoteDelegate, new object[] {
                        GetRecordNoteRequest}, this.onEndGetRecordNoteDelegate, this.onGetRecordNoteCompletedDelegate, userState);
        }
        
        /// <summary>
        /// GetSessionKey is the only operation in this client with no request parameter, so only
        /// the callback and state reach the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginGetSessionKey(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSessionKey(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.GetSessionKeyResponse IProjectCostService.EndGetSessionKey(System.IAsyncResult result) {
            return base.Channel.EndGetSessionKey(result);
        }
        
        /// <summary>
        /// inValues is ignored here. GetSessionKeyAsync passes null for it, so this helper must not
        /// index into the array.
        /// </summary>
        private System.IAsyncResult OnBeginGetSessionKey(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((IProjectCostService)(this)).BeginGetSessionKey(callback, asyncState);
        }
        
        /// <summary>
        /// The session key response still travels as the sole element of the results array, so its
        /// completion args have the same shape as those of the other operations.
        /// </summary>
        private object[] OnEndGetSessionKey(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetSessionKeyResponse retVal = ((IProjectCostService)(this)).EndGetSessionKey(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSessionKeyCompleted(object state) {
            if ((this.GetSessionKeyCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSessionKeyCompleted(this, new GetSessionKeyCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the userState overload with null.
        /// </summary>
        public void GetSessionKeyAsync() {
            this.GetSessionKeyAsync(null);
        }
        
        /// <summary>
        /// Caches the three GetSessionKey delegates on first use, as every other XxxAsync method
        /// here does.
        /// </summary>
        public void GetSessionKeyAsync(object userState) {
            if ((this.onBeginGetSessionKeyDelegate == null)) {
                this.onBeginGetSessionKeyDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginGetSessionKey);
            }
            if ((this.onEndGetSessionKeyDelegate == null)) {
                this.onEndGetSessionKeyDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndGetSessionKey);
            }
            if ((this.onGetSessionKeyCompletedDelegate == null)) {
                this.onGetSessionKeyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSessionKeyCompleted);
            }
            // Passes null as inValues because the operation takes no arguments;
            // OnBeginGetSessionKey never reads it.
            base.InvokeAsync(this.onBeginGetSessionKeyDelegate, null, this.onEndGetSessionKeyDelegate, this.onGetSessionKeyCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Begins GetTasks on the channel with a GetTasksRequest.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginGetTasks(IxsaRen.ProjectCost.WebSuite.DataContracts.GetTasksRequest GetTasksRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTasks(GetTasksRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.GetTasksResponse IProjectCostService.EndGetTasks(System.IAsyncResult result) {
            return base.Channel.EndGetTasks(result);
        }
        
        private System.IAsyncResult OnBeginGetTasks(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetTasksRequest GetTasksRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetTasksRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginGetTasks(GetTasksRequest, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the GetTasksResponse at index 0. An exception from EndGetTasks leaves no results
        /// array, and the failure surfaces as Error instead.
        /// </summary>
        private object[] OnEndGetTasks(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetTasksResponse retVal = ((IProjectCostService)(this)).EndGetTasks(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTasksCompleted(object state) {
            if ((this.GetTasksCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTasksCompleted(this, new GetTasksCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTasksAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.GetTasksRequest GetTasksRequest) {
            this.GetTasksAsync(GetTasksRequest, null);
        }
        
        /// <summary>
        /// Starts GetTasks through InvokeAsync; the response reaches callers only through
        /// GetTasksCompleted, so a handler should be attached before this call.
        /// </summary>
        public void GetTasksAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.GetTasksRequest GetTasksRequest, object userState) {
            if ((this.onBeginGetTasksDelegate == null)) {
                this.onBeginGetTasksDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginGetTasks);
            }
            if ((this.onEndGetTasksDelegate == null)) {
                this.onEndGetTasksDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndGetTasks);
            }
            if ((this.onGetTasksCompletedDelegate == null)) {
                this.onGetTasksCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTasksCompleted);
            }
            base.InvokeAsync(this.onBeginGetTasksDelegate, new object[] {
                        GetTasksRequest}, this.onEndGetTasksDelegate, this.onGetTasksCompletedDelegate, userState);
        }
        
        /// <summary>
        /// GetUser also sends the general Request type rather than a dedicated request class.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginGetUser(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetUserRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUser(GetUserRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.GetUserResponse IProjectCostService.EndGetUser(System.IAsyncResult result) {
            return base.Channel.EndGetUser(result);
        }
        
        private System.IAsyncResult OnBeginGetUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Element 0 must be a Request, which GetUserAsync's parameter type ensures.
            IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetUserRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Request)(inValues[0]));
            return ((IProjectCostService)(this)).BeginGetUser(GetUserRequest, callback, asyncState);
        }
        
        private object[] OnEndGetUser(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetUserResponse retVal = ((IProjectCostService)(this)).EndGetUser(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts the posted state into GetUserCompletedEventArgs and raises GetUserCompleted if
        /// anything is subscribed.
        /// </summary>
        private void OnGetUserCompleted(object state) {
            if ((this.GetUserCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserCompleted(this, new GetUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetUserAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetUserRequest) {
            this.GetUserAsync(GetUserRequest, null);
        }
        
        /// <summary>
        /// Caches the GetUser delegates and starts the call with the request as the only packed
        /// argument.
        /// </summary>
        public void GetUserAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetUserRequest, object userState) {
            if ((this.onBeginGetUserDelegate == null)) {
                this.onBeginGetUserDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginGetUser);
            }
            if ((this.onEndGetUserDelegate == null)) {
                this.onEndGetUserDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndGetUser);
            }
            if ((this.onGetUserCompletedDelegate == null)) {
                this.onGetUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserDelegate, new object[] {
                        GetUserRequest}, this.onEndGetUserDelegate, this.onGetUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Begins LogClientError on the channel; like the other operations, its reply is a response
        /// object received through EndLogClientError.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginLogClientError(IxsaRen.ProjectCost.WebSuite.DataContracts.LogClientErrorRequest LogClientErrorRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogClientError(LogClientErrorRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.LogClientErrorResponse IProjectCostService.EndLogClientError(System.IAsyncResult result) {
            return base.Channel.EndLogClientError(result);
        }
        
        /// <summary>
        /// Unpacks the LogClientErrorRequest from index 0 before starting the channel call.
        /// </summary>
        private System.IAsyncResult OnBeginLogClientError(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.LogClientErrorRequest LogClientErrorRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.LogClientErrorRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginLogClientError(LogClientErrorRequest, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the LogClientErrorResponse as the one-element results array.
        /// </summary>
        private object[] OnEndLogClientError(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.LogClientErrorResponse retVal = ((IProjectCostService)(this)).EndLogClientError(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Without a LogClientErrorCompleted handler, the outcome of the logging call, including
        /// any failure, is not observed.
        /// </summary>
        private void OnLogClientErrorCompleted(object state) {
            if ((this.LogClientErrorCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.LogClientErrorCompleted(this, new LogClientErrorCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the overload that takes a user state, passing null.
        /// </summary>
        public void LogClientErrorAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.LogClientErrorRequest LogClientErrorRequest) {
            this.LogClientErrorAsync(LogClientErrorRequest, null);
        }
    }
}
