/*
 * Wraps each remote project-cost service operation in two layers so callers can start a call and
 * get its outcome as an event. The explicit interface members pass the Begin and End halves of
 * each call straight to the WCF channel held by ClientBase. Each region then adds an event-based
 * wrapper: a public XxxAsync method caches three delegates, and ClientBase.InvokeAsync chains
 * them. The chain runs OnBeginXxx, then OnEndXxx when the channel finishes, then OnXxxCompleted,
 * which raises the XxxCompleted event. Every operation takes exactly one request argument and
 * yields exactly one result object.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService {
    public partial class ProjectCostServiceClient : System.ServiceModel.ClientBase<IProjectCostService>, IProjectCostService {
        
        #region ApprovalGetRejectionSummaryTransactions
        
        /// <summary>
        /// Adapter with the BeginOperationDelegate shape that InvokeAsync expects. It unpacks the
        /// argument array that Approval_GetRejectionSummaryTransactionsAsync packed and starts the
        /// channel call, handing back the IAsyncResult that InvokeAsync later passes to the
        /// matching end adapter.
        /// </summary>
        private System.IAsyncResult OnBeginApproval_GetRejectionSummaryTransactions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Index 0 holds the one request the public async method put in the array. The cast can
            // only fail if something other than that method builds the array, because its
            // parameter already has this type.
            IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetRejectionSummaryTransactionsRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Request)(inValues[0]));
            // The call goes through the interface because the Begin and End members are
            // implemented explicitly, so they cannot be reached through a plain this reference.
            return ((IProjectCostService)(this)).BeginApproval_GetRejectionSummaryTransactions(GetRejectionSummaryTransactionsRequest, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter matching EndOperationDelegate. It finishes the channel call and returns the
        /// result in a one-element array, which InvokeAsync places in
        /// InvokeAsyncCompletedEventArgs.Results for the completion callback to read.
        /// </summary>
        private object[] OnEndApproval_GetRejectionSummaryTransactions(System.IAsyncResult result) {
            // If the remote call faulted or timed out, this End call throws. InvokeAsync catches
            // that exception and reports it through the Error property of the completion arguments
            // rather than letting it escape to the caller.
            IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetRejectionSummaryTransactionsResponse retVal = ((IProjectCostService)(this)).EndApproval_GetRejectionSummaryTransactions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts once the operation has ended,
        /// normally on the synchronization context that was current when the async method was
        /// called. On a UI thread, handlers can therefore touch controls directly.
        /// </summary>
        private void OnApproval_GetRejectionSummaryTransactionsCompleted(object state) {
            // With no subscriber, the result or error is dropped silently. Callers must attach a
            // handler before calling the async method if they need the outcome.
            if ((this.Approval_GetRejectionSummaryTransactionsCompleted != null)) {
                // InvokeAsync always passes its own InvokeAsyncCompletedEventArgs as the state, so
                // this cast matches what ClientBase supplies.
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // Copies the untyped results, error, cancellation flag and user state into the
                // operation-specific argument type, so handlers see a typed result instead of an
                // object array.
                this.Approval_GetRejectionSummaryTransactionsCompleted(this, new Approval_GetRejectionSummaryTransactionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState, so handlers cannot tell overlapping
        /// calls to this operation apart by UserState.
        /// </summary>
        public void Approval_GetRejectionSummaryTransactionsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetRejectionSummaryTransactionsRequest) {
            this.Approval_GetRejectionSummaryTransactionsAsync(GetRejectionSummaryTransactionsRequest, null);
        }
        
        /// <summary>
        /// Main entry for the event-based call. For example, passing request R with userState
        /// "rowA" builds inValues [R]. OnBegin casts inValues[0] back to R and starts the channel
        /// call. On completion OnEnd returns [response], and the completed event fires with Results
        /// [response] and UserState "rowA". The method returns before any network work finishes.
        /// </summary>
        public void Approval_GetRejectionSummaryTransactionsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetRejectionSummaryTransactionsRequest, object userState) {
            // Each of the three delegates is created on first use and stored in a field, so later
            // calls reuse the same instances instead of allocating new ones.
            if ((this.onBeginApproval_GetRejectionSummaryTransactionsDelegate == null)) {
                this.onBeginApproval_GetRejectionSummaryTransactionsDelegate = new BeginOperationDelegate(this.OnBeginApproval_GetRejectionSummaryTransactions);
            }
            if ((this.onEndApproval_GetRejectionSummaryTransactionsDelegate == null)) {
                this.onEndApproval_GetRejectionSummaryTransactionsDelegate = new EndOperationDelegate(this.OnEndApproval_GetRejectionSummaryTransactions);
            }
            if ((this.onApproval_GetRejectionSummaryTransactionsCompletedDelegate == null)) {
                this.onApproval_GetRejectionSummaryTransactionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnApproval_GetRejectionSummaryTransactionsCompleted);
            }
            // InvokeAsync calls the begin delegate now, the end delegate when the channel signals
            // completion, and then posts the completion callback with userState attached. The
            // request array must match what OnBegin reads at index 0.
            base.InvokeAsync(this.onBeginApproval_GetRejectionSummaryTransactionsDelegate, new object[] {
                        GetRejectionSummaryTransactionsRequest}, this.onEndApproval_GetRejectionSummaryTransactionsDelegate, this.onApproval_GetRejectionSummaryTransactionsCompletedDelegate, userState);
        }
        #endregion
        
        /// <summary>
        /// Explicit implementation of the interface Begin member. EditorBrowsableState.Advanced
        /// hides it from default IntelliSense listings, which steers callers toward
        /// Approval_GetTransactionsAsync. The call is still reachable through an
        /// IProjectCostService reference.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginApproval_GetTransactions(IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetTransactionsRequest GetTransactionsRequest, System.AsyncCallback callback, object asyncState) {
            // The channel is the proxy that ClientBase builds from the configured endpoint and
            // binding. The request is passed through unchanged.
            return base.Channel.BeginApproval_GetTransactions(GetTransactionsRequest, callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult returned by the matching Begin call. It blocks if the
        /// operation has not finished yet and rethrows any fault from the service.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetTransactionsResponse IProjectCostService.EndApproval_GetTransactions(System.IAsyncResult result) {
            return base.Channel.EndApproval_GetTransactions(result);
        }
        
        #region ApprovalGetTransactions
        
        /// <summary>
        /// Unlike the rejection summary operation, this one takes the dedicated
        /// Approval.GetTransactionsRequest type, so the cast below uses that type.
        /// </summary>
        private System.IAsyncResult OnBeginApproval_GetTransactions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetTransactionsRequest GetTransactionsRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetTransactionsRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginApproval_GetTransactions(GetTransactionsRequest, callback, asyncState);
        }
        
        /// <summary>
        /// The response is boxed into a single-slot array. The completed-event arguments read it
        /// back from there instead of receiving it as a typed value.
        /// </summary>
        private object[] OnEndApproval_GetTransactions(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetTransactionsResponse retVal = ((IProjectCostService)(this)).EndApproval_GetTransactions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Reached only after OnEndApproval_GetTransactions has run or failed. Error is set when
        /// the End call threw, and a handler should check it before touching the result.
        /// </summary>
        private void OnApproval_GetTransactionsCompleted(object state) {
            if ((this.Approval_GetTransactionsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.Approval_GetTransactionsCompleted(this, new Approval_GetTransactionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void Approval_GetTransactionsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetTransactionsRequest GetTransactionsRequest) {
            this.Approval_GetTransactionsAsync(GetTransactionsRequest, null);
        }
        
        /// <summary>
        /// Same three-delegate pattern as the other operations, with separate cached fields per
        /// operation. Calls to different operations therefore never share or overwrite each other's
        /// delegates.
        /// </summary>
        public void Approval_GetTransactionsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetTransactionsRequest GetTransactionsRequest, object userState) {
            if ((this.onBeginApproval_GetTransactionsDelegate == null)) {
                this.onBeginApproval_GetTransactionsDelegate = new BeginOperationDelegate(this.OnBeginApproval_GetTransactions);
            }
            if ((this.onEndApproval_GetTransactionsDelegate == null)) {
                this.onEndApproval_GetTransactionsDelegate = new EndOperationDelegate(this.OnEndApproval_GetTransactions);
            }
            if ((this.onApproval_GetTransactionsCompletedDelegate == null)) {
                this.onApproval_GetTransactionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnApproval_GetTransactionsCompleted);
            }
            base.InvokeAsync(this.onBeginApproval_GetTransactionsDelegate, new object[] {
                        GetTransactionsRequest}, this.onEndApproval_GetTransactionsDelegate, this.onApproval_GetTransactionsCompletedDelegate, userState);
        }
        #endregion
        
        /// <summary>
        /// Sends the shared base Request type and returns the base Response type, not an
        /// approval-specific one. Handlers receive only what that base contract carries.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginApproval_InitializeData(IxsaRen.ProjectCost.WebSuite.DataContracts.Request InitializeDataRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginApproval_InitializeData(InitializeDataRequest, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.Response IProjectCostService.EndApproval_InitializeData(System.IAsyncResult result) {
            return base.Channel.EndApproval_InitializeData(result);
        }
        
        #region ApprovalInitializeData
        
        /// <summary>
        /// The argument is cast to the same base Request type that the rejection summary and
        /// company lookups also accept. A request object of that type can therefore be built once
        /// and reused for any of these calls.
        /// </summary>
        private System.IAsyncResult OnBeginApproval_InitializeData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.Request InitializeDataRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Request)(inValues[0]));
            return ((IProjectCostService)(this)).BeginApproval_InitializeData(InitializeDataRequest, callback, asyncState);
        }
        
        private object[] OnEndApproval_InitializeData(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.Response retVal = ((IProjectCostService)(this)).EndApproval_InitializeData(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The event raised here belongs to this operation alone. Handlers attached to other
        /// operations' completed events are not invoked for an InitializeData call.
        /// </summary>
        private void OnApproval_InitializeDataCompleted(object state) {
            if ((this.Approval_InitializeDataCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.Approval_InitializeDataCompleted(this, new Approval_InitializeDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void Approval_InitializeDataAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request InitializeDataRequest) {
            this.Approval_InitializeDataAsync(InitializeDataRequest, null);
        }
        
        /// <summary>
        /// userState is never sent to the service. InvokeAsync only carries it through to the
        /// completion arguments as UserState.
        /// </summary>
        public void Approval_InitializeDataAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request InitializeDataRequest, object userState) {
            if ((this.onBeginApproval_InitializeDataDelegate == null)) {
                this.onBeginApproval_InitializeDataDelegate = new BeginOperationDelegate(this.OnBeginApproval_InitializeData);
            }
            if ((this.onEndApproval_InitializeDataDelegate == null)) {
                this.onEndApproval_InitializeDataDelegate = new EndOperationDelegate(this.OnEndApproval_InitializeData);
            }
            if ((this.onApproval_InitializeDataCompletedDelegate == null)) {
                this.onApproval_InitializeDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnApproval_InitializeDataCompleted);
            }
            base.InvokeAsync(this.onBeginApproval_InitializeDataDelegate, new object[] {
                        InitializeDataRequest}, this.onEndApproval_InitializeDataDelegate, this.onApproval_InitializeDataCompletedDelegate, userState);
        }
        #endregion
        
        /// <summary>
        /// Begin half of the save call, passed straight to the channel. Whether the save takes
        /// effect is decided by the service; this client only sends the request and reports the
        /// response or fault.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginApproval_SaveTransactions(IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.SaveTransactionsRequest SaveTransactionsRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginApproval_SaveTransactions(SaveTransactionsRequest, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.SaveTransactionsResponse IProjectCostService.EndApproval_SaveTransactions(System.IAsyncResult result) {
            return base.Channel.EndApproval_SaveTransactions(result);
        }
        
        #region ApprovalSaveTransactions
        
        private System.IAsyncResult OnBeginApproval_SaveTransactions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.SaveTransactionsRequest SaveTransactionsRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.SaveTransactionsRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginApproval_SaveTransactions(SaveTransactionsRequest, callback, asyncState);
        }
        
        /// <summary>
        /// Any service fault raised while saving surfaces here as an exception, which InvokeAsync
        /// turns into the Error of the completion arguments.
        /// </summary>
        private object[] OnEndApproval_SaveTransactions(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.SaveTransactionsResponse retVal = ((IProjectCostService)(this)).EndApproval_SaveTransactions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// A failed save is reported the same way as a failed read, through Error on the event
        /// arguments. A handler that ignores Error may treat a failed save as a success.
        /// </summary>
        private void OnApproval_SaveTransactionsCompleted(object state) {
            if ((this.Approval_SaveTransactionsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.Approval_SaveTransactionsCompleted(this, new Approval_SaveTransactionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void Approval_SaveTransactionsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.SaveTransactionsRequest SaveTransactionsRequest) {
            this.Approval_SaveTransactionsAsync(SaveTransactionsRequest, null);
        }
        
        /// <summary>
        /// Each call starts an independent operation. Two quick calls to this method produce two
        /// saves and two completed events, matched only by their userState values.
        /// </summary>
        public void Approval_SaveTransactionsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.SaveTransactionsRequest SaveTransactionsRequest, object userState) {
            if ((this.onBeginApproval_SaveTransactionsDelegate == null)) {
                this.onBeginApproval_SaveTransactionsDelegate = new BeginOperationDelegate(this.OnBeginApproval_SaveTransactions);
            }
            if ((this.onEndApproval_SaveTransactionsDelegate == null)) {
                this.onEndApproval_SaveTransactionsDelegate = new EndOperationDelegate(this.OnEndApproval_SaveTransactions);
            }
            if ((this.onApproval_SaveTransactionsCompletedDelegate == null)) {
                this.onApproval_SaveTransactionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnApproval_SaveTransactionsCompleted);
            }
            base.InvokeAsync(this.onBeginApproval_SaveTransactionsDelegate, new object[] {
                        SaveTransactionsRequest}, this.onEndApproval_SaveTransactionsDelegate, this.onApproval_SaveTransactionsCompletedDelegate, userState);
        }
        #endregion
        
        /// <summary>
        /// The request parameter is typed as object, so any value can be passed here and the
        /// serializer on the channel decides whether it can be sent.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginChangePassword(object ChangePasswordRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangePassword(ChangePasswordRequest, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.Response IProjectCostService.EndChangePassword(System.IAsyncResult result) {
            return base.Channel.EndChangePassword(result);
        }
        
        #region ChangePassword
        
        private System.IAsyncResult OnBeginChangePassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Casting to object never fails, so any argument, including null, reaches the channel
            // unchanged.
            object ChangePasswordRequest = ((object)(inValues[0]));
            return ((IProjectCostService)(this)).BeginChangePassword(ChangePasswordRequest, callback, asyncState);
        }
        
        private object[] OnEndChangePassword(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.Response retVal = ((IProjectCostService)(this)).EndChangePassword(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Unlike the typed operations, nothing at compile time checks the request type passed to
        /// ChangePasswordAsync. A mismatch would surface only when the channel call fails, and then
        /// through Error here.
        /// </summary>
        private void OnChangePasswordCompleted(object state) {
            if ((this.ChangePasswordCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ChangePasswordCompleted(this, new ChangePasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ChangePasswordAsync(object ChangePasswordRequest) {
            this.ChangePasswordAsync(ChangePasswordRequest, null);
        }
        
        public void ChangePasswordAsync(object ChangePasswordRequest, object userState) {
            if ((this.onBeginChangePasswordDelegate == null)) {
                this.onBeginChangePasswordDelegate = new BeginOperationDelegate(this.OnBeginChangePassword);
            }
            if ((this.onEndChangePasswordDelegate == null)) {
                this.onEndChangePasswordDelegate = new EndOperationDelegate(this.OnEndChangePassword);
            }
            if ((this.onChangePasswordCompletedDelegate == null)) {
                this.onChangePasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangePasswordCompleted);
            }
            base.InvokeAsync(this.onBeginChangePasswordDelegate, new object[] {
                        ChangePasswordRequest}, this.onEndChangePasswordDelegate, this.onChangePasswordCompletedDelegate, userState);
        }
        #endregion
        
        /// <summary>
        /// Begin half of the attachment listing call, passed straight to the channel with its
        /// dedicated request type.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginGetAttachmentList(IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentListRequest GetAttachmentListRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAttachmentList(GetAttachmentListRequest, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentListResponse IProjectCostService.EndGetAttachmentList(System.IAsyncResult result) {
            return base.Channel.EndGetAttachmentList(result);
        }
        
        #region GetAttachmentList
        
        /// <summary>
        /// Reads the GetAttachmentListRequest that GetAttachmentListAsync placed at index 0 and
        /// starts the call through the explicit interface member above.
        /// </summary>
        private System.IAsyncResult OnBeginGetAttachmentList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentListRequest GetAttachmentListRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentListRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginGetAttachmentList(GetAttachmentListRequest, callback, asyncState);
        }
        
        private object[] OnEndGetAttachmentList(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentListResponse retVal = ((IProjectCostService)(this)).EndGetAttachmentList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAttachmentListCompleted(object state) {
            if ((this.GetAttachmentListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetAttachmentListCompleted(this, new GetAttachmentListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAttachmentListAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentListRequest GetAttachmentListRequest) {
            this.GetAttachmentListAsync(GetAttachmentListRequest, null);
        }
        
        /// <summary>
        /// Each call posts its own completion, so overlapping attachment list requests are told
        /// apart only by the userState value passed here.
        /// </summary>
        public void GetAttachmentListAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentListRequest GetAttachmentListRequest, object userState) {
            if ((this.onBeginGetAttachmentListDelegate == null)) {
                this.onBeginGetAttachmentListDelegate = new BeginOperationDelegate(this.OnBeginGetAttachmentList);
            }
            if ((this.onEndGetAttachmentListDelegate == null)) {
                this.onEndGetAttachmentListDelegate = new EndOperationDelegate(this.OnEndGetAttachmentList);
            }
            if ((this.onGetAttachmentListCompletedDelegate == null)) {
                this.onGetAttachmentListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAttachmentListCompleted);
            }
            base.InvokeAsync(this.onBeginGetAttachmentListDelegate, new object[] {
                        GetAttachmentListRequest}, this.onEndGetAttachmentListDelegate, this.onGetAttachmentListCompletedDelegate, userState);
        }
        #endregion
        
        /// <summary>
        /// Begin half of the attachment part call. Each call sends one request and returns one
        /// response; splitting an attachment across several calls is left to the caller.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginGetAttachmentPart(IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentPartRequest GetAttachmentPartRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAttachmentPart(GetAttachmentPartRequest, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentPartResponse IProjectCostService.EndGetAttachmentPart(System.IAsyncResult result) {
            return base.Channel.EndGetAttachmentPart(result);
        }
        
        #region GetAttachmentPart
        
        private System.IAsyncResult OnBeginGetAttachmentPart(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentPartRequest GetAttachmentPartRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentPartRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginGetAttachmentPart(GetAttachmentPartRequest, callback, asyncState);
        }
        
        /// <summary>
        /// The response from the End call above is returned as the single element of the results
        /// array.
        /// </summary>
        private object[] OnEndGetAttachmentPart(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentPartResponse retVal = ((IProjectCostService)(this)).EndGetAttachmentPart(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAttachmentPartCompleted(object state) {
            if ((this.GetAttachmentPartCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetAttachmentPartCompleted(this, new GetAttachmentPartCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAttachmentPartAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentPartRequest GetAttachmentPartRequest) {
            this.GetAttachmentPartAsync(GetAttachmentPartRequest, null);
        }
        
        /// <summary>
        /// A caller reading several parts in sequence has to start the next call from its completed
        /// handler, since this method returns before the response arrives.
        /// </summary>
        public void GetAttachmentPartAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentPartRequest GetAttachmentPartRequest, object userState) {
            if ((this.onBeginGetAttachmentPartDelegate == null)) {
                this.onBeginGetAttachmentPartDelegate = new BeginOperationDelegate(this.OnBeginGetAttachmentPart);
            }
            if ((this.onEndGetAttachmentPartDelegate == null)) {
                this.onEndGetAttachmentPartDelegate = new EndOperationDelegate(this.OnEndGetAttachmentPart);
            }
            if ((this.onGetAttachmentPartCompletedDelegate == null)) {
                this.onGetAttachmentPartCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAttachmentPartCompleted);
            }
            base.InvokeAsync(this.onBeginGetAttachmentPartDelegate, new object[] {
                        GetAttachmentPartRequest}, this.onEndGetAttachmentPartDelegate, this.onGetAttachmentPartCompletedDelegate, userState);
        }
        #endregion
        
        /// <summary>
        /// Takes the shared base Request type, like the initialize and rejection summary
        /// operations, but returns the dedicated GetCompanyResponse.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginGetCompany(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetCompanyRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCompany(GetCompanyRequest, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.GetCompanyResponse IProjectCostService.EndGetCompany(System.IAsyncResult result) {
            return base.Channel.EndGetCompany(result);
        }
        
        #region GetCompany
        
        private System.IAsyncResult OnBeginGetCompany(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetCompanyRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Request)(inValues[0]));
            return ((IProjectCostService)(this)).BeginGetCompany(GetCompanyRequest, callback, asyncState);
        }
        
        private object[] OnEndGetCompany(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetCompanyResponse retVal = ((IProjectCostService)(this)).EndGetCompany(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Handlers receive a GetCompanyCompletedEventArgs built from the shared results array,
        /// error, cancellation flag and user state.
        /// </summary>
        private void OnGetCompanyCompleted(object state) {
            if ((this.GetCompanyCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCompanyCompleted(this, new GetCompanyCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCompanyAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetCompanyRequest) {
            this.GetCompanyAsync(GetCompanyRequest, null);
        }
        
        public void GetCompanyAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetCompanyRequest, object userState) {
            if ((this.onBeginGetCompanyDelegate == null)) {
                this.onBeginGetCompanyDelegate = new BeginOperationDelegate(this.OnBeginGetCompany);
            }
            if ((this.onEndGetCompanyDelegate == null)) {
                this.onEndGetCompanyDelegate = new EndOperationDelegate(this.OnEndGetCompany);
            }
            if ((this.onGetCompanyCompletedDelegate == null)) {
                this.onGetCompanyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompanyCompleted);
            }
            base.InvokeAsync(this.onBeginGetCompanyDelegate, new object[] {
                        GetCompanyRequest}, this.onEndGetCompanyDelegate, this.onGetCompanyCompletedDelegate, userState);
        }
        #endregion
        
        /// <summary>
        /// Begin half of the exchange rate lookup, passed unchanged to the channel with its
        /// dedicated request type.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginGetExchangeRate(IxsaRen.ProjectCost.WebSuite.DataContracts.GetExchangeRateRequest GetExchangeRateRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetExchangeRate(GetExchangeRateRequest, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.GetExchangeRateResponse IProjectCostService.EndGetExchangeRate(System.IAsyncResult result) {
            return base.Channel.EndGetExchangeRate(result);
        }
        
        #region GetExchangeRate
        
        /// <summary>
        /// The cast matches the GetExchangeRateRequest parameter of GetExchangeRateAsync, which is
        /// the only code shown that fills this array.
        /// </summary>
        private System.IAsyncResult OnBeginGetExchangeRate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetExchangeRateRequest GetExchangeRateRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetExchangeRateRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginGetExchangeRate(GetExchangeRateRequest, callback, asyncState);
        }
        
        private object[] OnEndGetExchangeRate(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.GetExchangeRateResponse retVal = ((IProjectCostService)(this)).EndGetExchangeRate(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// If the lookup failed, Error is set, and the handler must not use the rate result.
        /// </summary>
        private void OnGetExchangeRateCompleted(object state) {
            if ((this.GetExchangeRateCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetExchangeRateCompleted(this, new GetExchangeRateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetExchangeRateAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.GetExchangeRateRequest GetExchangeRateRequest) {
            this.GetExchangeRateAsync(GetExchangeRateRequest, null);
        }
        
        public void GetExchangeRateAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.GetExchangeRateRequest GetExchangeRateRequest, object userState) {
            if ((this.onBeginGetExchangeRateDelegate == null)) {
                this.onBeginGetExchangeRateDelegate = new BeginOperationDelegate(this.OnBeginGetExchangeRate);
            }
            if ((this.onEndGetExchangeRateDelegate == null)) {
                this.onEndGetExchangeRateDelegate = new EndOperationDelegate(this.OnEndGetExchangeRate);
            }
            if ((this.onGetExchangeRateCompletedDelegate == null)) {
                this.onGetExchangeRateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetExchangeRateCompleted);
            }
            base.InvokeAsync(this.onBeginGetExchangeRateDelegate, new object[] {
                        GetExchangeRateRequest}, this.onEndGetExchangeRateDelegate, this.onGetExchangeRateCompletedDelegate, userState);
        }
        #endregion
        
        /// <summary>
        /// Begin half of the pay code rate lookup. It passes the request to the channel like every
        /// other explicit Begin member here and returns the channel's IAsyncResult for the matching
        /// End call.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginGetPayCodeRates(IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayCodeRatesRequest GetPayCodeRatesRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPayCodeRates(GetPayCodeRatesRequest, callback, asyncState);
        }
    }
}
