/*
 * Exposes several TimeExpense operations of the service client as event-based asynchronous calls,
 * built on the channel's Begin/End pair. Each public ...Async method creates three delegates once
 * and passes the request to ClientBase.InvokeAsync. InvokeAsync calls the OnBegin adapter, which
 * takes the request out of an object array and calls the explicit IProjectCostService Begin
 * method, which forwards to base.Channel. When the call finishes, the OnEnd adapter calls the
 * matching End method and wraps the response in a one-element array. The completed callback then
 * turns the InvokeAsyncCompletedEventArgs into a typed event; the cached delegate fields are the
 * only state these methods share.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService {
    public partial class ProjectCostServiceClient : System.ServiceModel.ClientBase<IProjectCostService>, IProjectCostService {
        /// <summary>
        /// Starts a delete without blocking; the outcome comes only through the completed callback,
        /// never as a return value. userState is carried unchanged to the completion args'
        /// UserState, so one handler can tell several calls in flight apart.
        /// </summary>
        public void TimeExpense_DeleteTransactionAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.DeleteTransactionRequest DeleteTransactionRequest, object userState) {
            // Each of the three delegates is built on the first call and kept in its field, so
            // later calls reuse the same instances; the three null checks are independent of one
            // another.
            if ((this.onBeginTimeExpense_DeleteTransactionDelegate == null)) {
                this.onBeginTimeExpense_DeleteTransactionDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginTimeExpense_DeleteTransaction);
            }
            if ((this.onEndTimeExpense_DeleteTransactionDelegate == null)) {
                this.onEndTimeExpense_DeleteTransactionDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndTimeExpense_DeleteTransaction);
            }
            if ((this.onTimeExpense_DeleteTransactionCompletedDelegate == null)) {
                // InvokeAsync needs a SendOrPostCallback because it posts the completion through
                // the synchronization context captured when the call starts, so in a UI
                // application the handler runs on the calling thread.
                this.onTimeExpense_DeleteTransactionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTimeExpense_DeleteTransactionCompleted);
            }
            // InvokeAsync runs the begin delegate with this array, then the end delegate when the
            // call finishes, and passes the end delegate's object[] and any exception it threw
            // into InvokeAsyncCompletedEventArgs for the completed callback. The request must sit
            // at index 0 because the begin adapter reads it from there.
            base.InvokeAsync(this.onBeginTimeExpense_DeleteTransactionDelegate, new object[] {
                        DeleteTransactionRequest}, this.onEndTimeExpense_DeleteTransactionDelegate, this.onTimeExpense_DeleteTransactionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Advanced hides this member from IntelliSense by default, so callers use
        /// TimeExpense_GetDaySummaryAsync instead. As an explicit interface member it is reachable
        /// only through an IProjectCostService reference, which is why
        /// OnBeginTimeExpense_GetDaySummary casts this.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginTimeExpense_GetDaySummary(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetDaySummaryRequest GetDaySummaryRequest, System.AsyncCallback callback, object asyncState) {
            // Forwards directly to the channel that ClientBase created. The IAsyncResult returned
            // here is the one that must later be handed to EndTimeExpense_GetDaySummary, since the
            // channel pairs the two calls through it.
            return base.Channel.BeginTimeExpense_GetDaySummary(GetDaySummaryRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetDaySummaryResponse IProjectCostService.EndTimeExpense_GetDaySummary(System.IAsyncResult result) {
            // Follows the Begin/End convention: it waits if the call has not completed and
            // rethrows any fault or communication error. Under InvokeAsync that exception ends up
            // in the completion args' Error instead of reaching the caller.
            return base.Channel.EndTimeExpense_GetDaySummary(result);
        }
        
        /// <summary>
        /// Begin adapter used by InvokeAsync. inValues is the array built in
        /// TimeExpense_GetDaySummaryAsync, so index 0 holds the request; any other type there
        /// throws InvalidCastException at this cast.
        /// </summary>
        private System.IAsyncResult OnBeginTimeExpense_GetDaySummary(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetDaySummaryRequest GetDaySummaryRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetDaySummaryRequest)(inValues[0]));
            // The interface cast is needed to reach the explicit implementation. callback and
            // asyncState come from InvokeAsync and must be passed on unchanged so that it can
            // match the completion to its pending operation.
            return ((IProjectCostService)(this)).BeginTimeExpense_GetDaySummary(GetDaySummaryRequest, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter. The array it returns becomes InvokeAsyncCompletedEventArgs.Results, so the
        /// day summary response is found at Results[0].
        /// </summary>
        private object[] OnEndTimeExpense_GetDaySummary(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetDaySummaryResponse retVal = ((IProjectCostService)(this)).EndTimeExpense_GetDaySummary(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the context captured at call time. With no handler attached, the response and
        /// any error are dropped without notice.
        /// </summary>
        private void OnTimeExpense_GetDaySummaryCompleted(object state) {
            if ((this.TimeExpense_GetDaySummaryCompleted != null)) {
                // InvokeAsync passes its InvokeAsyncCompletedEventArgs as the state object, so
                // this cast recovers Results, Error, Cancelled and UserState.
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                // Copies the four values into the operation-specific args type so that handlers
                // get a typed result; the sender is this client instance.
                this.TimeExpense_GetDaySummaryCompleted(this, new TimeExpense_GetDaySummaryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState, so handlers will see UserState as
        /// null.
        /// </summary>
        public void TimeExpense_GetDaySummaryAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetDaySummaryRequest GetDaySummaryRequest) {
            this.TimeExpense_GetDaySummaryAsync(GetDaySummaryRequest, null);
        }
        
        /// <summary>
        /// Same pattern as the delete call. Nothing here waits for the service; the method returns
        /// once InvokeAsync has started the operation.
        /// </summary>
        public void TimeExpense_GetDaySummaryAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetDaySummaryRequest GetDaySummaryRequest, object userState) {
            if ((this.onBeginTimeExpense_GetDaySummaryDelegate == null)) {
                this.onBeginTimeExpense_GetDaySummaryDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginTimeExpense_GetDaySummary);
            }
            if ((this.onEndTimeExpense_GetDaySummaryDelegate == null)) {
                this.onEndTimeExpense_GetDaySummaryDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndTimeExpense_GetDaySummary);
            }
            if ((this.onTimeExpense_GetDaySummaryCompletedDelegate == null)) {
                this.onTimeExpense_GetDaySummaryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTimeExpense_GetDaySummaryCompleted);
            }
            // Wraps the single request in an object array, the form the begin adapter expects, and
            // hands all three cached delegates to InvokeAsync.
            base.InvokeAsync(this.onBeginTimeExpense_GetDaySummaryDelegate, new object[] {
                        GetDaySummaryRequest}, this.onEndTimeExpense_GetDaySummaryDelegate, this.onTimeExpense_GetDaySummaryCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Hidden from IntelliSense like the other Begin members. The parameter is the general
        /// Request type rather than a type specific to this operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginTimeExpense_GetEmulateUsers(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetEmulateUsersRequest, System.AsyncCallback callback, object asyncState) {
            // Returns the channel's IAsyncResult, which EndTimeExpense_GetEmulateUsers needs in
            // order to collect the response.
            return base.Channel.BeginTimeExpense_GetEmulateUsers(GetEmulateUsersRequest, callback, asyncState);
        }
        
        /// <summary>
        /// Reached only through the interface. An error raised by the service surfaces here when
        /// the operation is ended.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetEmulateUsersResponse IProjectCostService.EndTimeExpense_GetEmulateUsers(System.IAsyncResult result) {
            // Hands the result token back to the channel, which produces the typed
            // GetEmulateUsersResponse or throws.
            return base.Channel.EndTimeExpense_GetEmulateUsers(result);
        }
        
        /// <summary>
        /// Begin adapter for the emulate-users call. It reads the request back out of the array
        /// InvokeAsync was given.
        /// </summary>
        private System.IAsyncResult OnBeginTimeExpense_GetEmulateUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The cast targets the base Request type because that is the type
            // TimeExpense_GetEmulateUsersAsync accepts.
            IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetEmulateUsersRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Request)(inValues[0]));
            return ((IProjectCostService)(this)).BeginTimeExpense_GetEmulateUsers(GetEmulateUsersRequest, callback, asyncState);
        }
        
        /// <summary>
        /// Runs once the channel reports completion; its one-element array becomes Results in the
        /// completion args.
        /// </summary>
        private object[] OnEndTimeExpense_GetEmulateUsers(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetEmulateUsersResponse retVal = ((IProjectCostService)(this)).EndTimeExpense_GetEmulateUsers(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion dispatcher. It does nothing unless TimeExpense_GetEmulateUsersCompleted has
        /// at least one subscriber.
        /// </summary>
        private void OnTimeExpense_GetEmulateUsersCompleted(object state) {
            if ((this.TimeExpense_GetEmulateUsersCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                // Error and Cancelled are copied as well as Results, so a handler must check Error
                // before reading the result.
                this.TimeExpense_GetEmulateUsersCompleted(this, new TimeExpense_GetEmulateUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without userState; it delegates to the two-argument form with null.
        /// </summary>
        public void TimeExpense_GetEmulateUsersAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetEmulateUsersRequest) {
            this.TimeExpense_GetEmulateUsersAsync(GetEmulateUsersRequest, null);
        }
        
        /// <summary>
        /// Starts the emulate-users lookup and returns at once; the response arrives through
        /// TimeExpense_GetEmulateUsersCompleted.
        /// </summary>
        public void TimeExpense_GetEmulateUsersAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetEmulateUsersRequest, object userState) {
            // The delegates are created on first use and reused on every later call on this client
            // instance.
            if ((this.onBeginTimeExpense_GetEmulateUsersDelegate == null)) {
                this.onBeginTimeExpense_GetEmulateUsersDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginTimeExpense_GetEmulateUsers);
            }
            if ((this.onEndTimeExpense_GetEmulateUsersDelegate == null)) {
                this.onEndTimeExpense_GetEmulateUsersDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndTimeExpense_GetEmulateUsers);
            }
            if ((this.onTimeExpense_GetEmulateUsersCompletedDelegate == null)) {
                this.onTimeExpense_GetEmulateUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTimeExpense_GetEmulateUsersCompleted);
            }
            // The request occupies index 0 of the array, which is exactly where
            // OnBeginTimeExpense_GetEmulateUsers reads it.
            base.InvokeAsync(this.onBeginTimeExpense_GetEmulateUsersDelegate, new object[] {
                        GetEmulateUsersRequest}, this.onEndTimeExpense_GetEmulateUsersDelegate, this.onTimeExpense_GetEmulateUsersCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Begin member for the month summary, hidden from editor listings so that callers
        /// use the Async form.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginTimeExpense_GetMonthSummary(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetMonthSummaryRequest GetMonthSummaryRequest, System.AsyncCallback callback, object asyncState) {
            // Passes the request, the callback and the state straight to the channel without
            // inspecting any of them.
            return base.Channel.BeginTimeExpense_GetMonthSummary(GetMonthSummaryRequest, callback, asyncState);
        }
        
        /// <summary>
        /// Explicit End member; it must receive the IAsyncResult that the matching Begin call
        /// returned.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetMonthSummaryResponse IProjectCostService.EndTimeExpense_GetMonthSummary(System.IAsyncResult result) {
            // Returns the typed month summary response, or rethrows the failure of the call.
            return base.Channel.EndTimeExpense_GetMonthSummary(result);
        }
        
        /// <summary>
        /// Begin adapter that InvokeAsync calls with the array built in
        /// TimeExpense_GetMonthSummaryAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTimeExpense_GetMonthSummary(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetMonthSummaryRequest GetMonthSummaryRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetMonthSummaryRequest)(inValues[0]));
            // Going through the interface cast is the only way to call the explicit Begin
            // implementation from inside the class.
            return ((IProjectCostService)(this)).BeginTimeExpense_GetMonthSummary(GetMonthSummaryRequest, callback, asyncState);
        }
        
        private object[] OnEndTimeExpense_GetMonthSummary(System.IAsyncResult result) {
            // Collects the response once the channel reports the operation complete.
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetMonthSummaryResponse retVal = ((IProjectCostService)(this)).EndTimeExpense_GetMonthSummary(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TimeExpense_GetMonthSummaryCompleted on the posted context, and only when a
        /// handler is attached.
        /// </summary>
        private void OnTimeExpense_GetMonthSummaryCompleted(object state) {
            if ((this.TimeExpense_GetMonthSummaryCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                // Builds the typed month summary args from the generic completion args that
                // InvokeAsync produced.
                this.TimeExpense_GetMonthSummaryCompleted(this, new TimeExpense_GetMonthSummaryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState overload for callers that run a single request at a time.
        /// </summary>
        public void TimeExpense_GetMonthSummaryAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetMonthSummaryRequest GetMonthSummaryRequest) {
            this.TimeExpense_GetMonthSummaryAsync(GetMonthSummaryRequest, null);
        }
        
        /// <summary>
        /// Starts the month summary request without blocking the calling thread.
        /// </summary>
        public void TimeExpense_GetMonthSummaryAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetMonthSummaryRequest GetMonthSummaryRequest, object userState) {
            if ((this.onBeginTimeExpense_GetMonthSummaryDelegate == null)) {
                this.onBeginTimeExpense_GetMonthSummaryDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginTimeExpense_GetMonthSummary);
            }
            if ((this.onEndTimeExpense_GetMonthSummaryDelegate == null)) {
                this.onEndTimeExpense_GetMonthSummaryDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndTimeExpense_GetMonthSummary);
            }
            if ((this.onTimeExpense_GetMonthSummaryCompletedDelegate == null)) {
                this.onTimeExpense_GetMonthSummaryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTimeExpense_GetMonthSummaryCompleted);
            }
            // Hands the request and the three cached delegates to ClientBase, which drives the
            // Begin, End and completion steps in that order.
            base.InvokeAsync(this.onBeginTimeExpense_GetMonthSummaryDelegate, new object[] {
                        GetMonthSummaryRequest}, this.onEndTimeExpense_GetMonthSummaryDelegate, this.onTimeExpense_GetMonthSummaryCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Begin member for rejected transactions; like the emulate-users call, it takes the
        /// general Request type.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginTimeExpense_GetRejectedTransactions(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetRejectedTransactionsRequest, System.AsyncCallback callback, object asyncState) {
            // Starts the call on the channel and returns the token that the End call needs.
            return base.Channel.BeginTimeExpense_GetRejectedTransactions(GetRejectedTransactionsRequest, callback, asyncState);
        }
        
        /// <summary>
        /// End member reached only through the interface; it yields the rejected transactions
        /// response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetRejectedTransactionsResponse IProjectCostService.EndTimeExpense_GetRejectedTransactions(System.IAsyncResult result) {
            // Rethrows any failure of the call, which InvokeAsync then places in Error.
            return base.Channel.EndTimeExpense_GetRejectedTransactions(result);
        }
        
        /// <summary>
        /// Begin adapter; index 0 of inValues holds the request passed to
        /// TimeExpense_GetRejectedTransactionsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTimeExpense_GetRejectedTransactions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetRejectedTransactionsRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Request)(inValues[0]));
            // callback and asyncState are passed through unchanged so that ClientBase can follow
            // the operation to completion.
            return ((IProjectCostService)(this)).BeginTimeExpense_GetRejectedTransactions(GetRejectedTransactionsRequest, callback, asyncState);
        }
        
        private object[] OnEndTimeExpense_GetRejectedTransactions(System.IAsyncResult result) {
            // The response is boxed into a one-element array, matching what the completion args
            // carry as Results.
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetRejectedTransactionsResponse retVal = ((IProjectCostService)(this)).EndTimeExpense_GetRejectedTransactions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion dispatcher for rejected transactions. Without a subscriber, the outcome is
        /// discarded.
        /// </summary>
        private void OnTimeExpense_GetRejectedTransactionsCompleted(object state) {
            if ((this.TimeExpense_GetRejectedTransactionsCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                // Cancelled and UserState are forwarded together with the result, so the handler
                // sees the same values that InvokeAsync recorded.
                this.TimeExpense_GetRejectedTransactionsCompleted(this, new TimeExpense_GetRejectedTransactionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Delegates to the userState overload with null.
        /// </summary>
        public void TimeExpense_GetRejectedTransactionsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetRejectedTransactionsRequest) {
            this.TimeExpense_GetRejectedTransactionsAsync(GetRejectedTransactionsRequest, null);
        }
        
        /// <summary>
        /// Starts the rejected transactions query; the result comes back only through the completed
        /// event.
        /// </summary>
        public void TimeExpense_GetRejectedTransactionsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetRejectedTransactionsRequest, object userState) {
            if ((this.onBeginTimeExpense_GetRejectedTransactionsDelegate == null)) {
                this.onBeginTimeExpense_GetRejectedTransactionsDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginTimeExpense_GetRejectedTransactions);
            }
            if ((this.onEndTimeExpense_GetRejectedTransactionsDelegate == null)) {
                this.onEndTimeExpense_GetRejectedTransactionsDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndTimeExpense_GetRejectedTransactions);
            }
            if ((this.onTimeExpense_GetRejectedTransactionsCompletedDelegate == null)) {
                this.onTimeExpense_GetRejectedTransactionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTimeExpense_GetRejectedTransactionsCompleted);
            }
            // The array order matters: the begin adapter takes element 0 as the request.
            base.InvokeAsync(this.onBeginTimeExpense_GetRejectedTransactionsDelegate, new object[] {
                        GetRejectedTransactionsRequest}, this.onEndTimeExpense_GetRejectedTransactionsDelegate, this.onTimeExpense_GetRejectedTransactionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Begin member for statement transactions, taking the general Request type.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginTimeExpense_GetStatementTransactions(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetStatementTransactionsRequest, System.AsyncCallback callback, object asyncState) {
            // Passes the call to the channel unchanged.
            return base.Channel.BeginTimeExpense_GetStatementTransactions(GetStatementTransactionsRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetStatementTransactionsResponse IProjectCostService.EndTimeExpense_GetStatementTransactions(System.IAsyncResult result) {
            // Returns the statement transactions response, or throws if the call failed.
            return base.Channel.EndTimeExpense_GetStatementTransactions(result);
        }
        
        /// <summary>
        /// Begin adapter invoked by ClientBase with the array built in
        /// TimeExpense_GetStatementTransactionsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTimeExpense_GetStatementTransactions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetStatementTransactionsRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Request)(inValues[0]));
            return ((IProjectCostService)(this)).BeginTimeExpense_GetStatementTransactions(GetStatementTransactionsRequest, callback, asyncState);
        }
        
        private object[] OnEndTimeExpense_GetStatementTransactions(System.IAsyncResult result) {
            // Runs after completion; the returned array becomes Results in the completion args.
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetStatementTransactionsResponse retVal = ((IProjectCostService)(this)).EndTimeExpense_GetStatementTransactions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TimeExpense_GetStatementTransactionsCompleted only when someone has subscribed to
        /// it.
        /// </summary>
        private void OnTimeExpense_GetStatementTransactionsCompleted(object state) {
            if ((this.TimeExpense_GetStatementTransactionsCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                // Converts the generic completion args into the typed statement args.
                this.TimeExpense_GetStatementTransactionsCompleted(this, new TimeExpense_GetStatementTransactionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TimeExpense_GetStatementTransactionsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetStatementTransactionsRequest) {
            this.TimeExpense_GetStatementTransactionsAsync(GetStatementTransactionsRequest, null);
        }
        
        /// <summary>
        /// Starts the statement query and returns before the service answers.
        /// </summary>
        public void TimeExpense_GetStatementTransactionsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetStatementTransactionsRequest, object userState) {
            if ((this.onBeginTimeExpense_GetStatementTransactionsDelegate == null)) {
                this.onBeginTimeExpense_GetStatementTransactionsDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginTimeExpense_GetStatementTransactions);
            }
            if ((this.onEndTimeExpense_GetStatementTransactionsDelegate == null)) {
                this.onEndTimeExpense_GetStatementTransactionsDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndTimeExpense_GetStatementTransactions);
            }
            if ((this.onTimeExpense_GetStatementTransactionsCompletedDelegate == null)) {
                this.onTimeExpense_GetStatementTransactionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTimeExpense_GetStatementTransactionsCompleted);
            }
            // The cached delegates and userState are handed to InvokeAsync, which calls them in
            // Begin, End, completion order.
            base.InvokeAsync(this.onBeginTimeExpense_GetStatementTransactionsDelegate, new object[] {
                        GetStatementTransactionsRequest}, this.onEndTimeExpense_GetStatementTransactionsDelegate, this.onTimeExpense_GetStatementTransactionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Begin member for the submission list. It uses an operation-specific request type.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginTimeExpense_GetSubmissionList(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionListRequest GetSubmissionListRequest, System.AsyncCallback callback, object asyncState) {
            // Forwards the request directly to the channel.
            return base.Channel.BeginTimeExpense_GetSubmissionList(GetSubmissionListRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionListResponse IProjectCostService.EndTimeExpense_GetSubmissionList(System.IAsyncResult result) {
            // Collects the submission list response, or rethrows the failure of the call.
            return base.Channel.EndTimeExpense_GetSubmissionList(result);
        }
        
        /// <summary>
        /// Begin adapter; the cast at index 0 must match the type that
        /// TimeExpense_GetSubmissionListAsync stored there.
        /// </summary>
        private System.IAsyncResult OnBeginTimeExpense_GetSubmissionList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionListRequest GetSubmissionListRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionListRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginTimeExpense_GetSubmissionList(GetSubmissionListRequest, callback, asyncState);
        }
        
        private object[] OnEndTimeExpense_GetSubmissionList(System.IAsyncResult result) {
            // Runs after completion and wraps the response so that it becomes Results[0].
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionListResponse retVal = ((IProjectCostService)(this)).EndTimeExpense_GetSubmissionList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion dispatcher for the submission list; it does nothing without a handler.
        /// </summary>
        private void OnTimeExpense_GetSubmissionListCompleted(object state) {
            if ((this.TimeExpense_GetSubmissionListCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                // Creates typed args so that handlers can read the submission list without
                // casting.
                this.TimeExpense_GetSubmissionListCompleted(this, new TimeExpense_GetSubmissionListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TimeExpense_GetSubmissionListAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionListRequest GetSubmissionListRequest) {
            this.TimeExpense_GetSubmissionListAsync(GetSubmissionListRequest, null);
        }
        
        /// <summary>
        /// Starts the submission list query asynchronously and returns immediately.
        /// </summary>
        public void TimeExpense_GetSubmissionListAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionListRequest GetSubmissionListRequest, object userState) {
            if ((this.onBeginTimeExpense_GetSubmissionListDelegate == null)) {
                this.onBeginTimeExpense_GetSubmissionListDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginTimeExpense_GetSubmissionList);
            }
            if ((this.onEndTimeExpense_GetSubmissionListDelegate == null)) {
                this.onEndTimeExpense_GetSubmissionListDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndTimeExpense_GetSubmissionList);
            }
            if ((this.onTimeExpense_GetSubmissionListCompletedDelegate == null)) {
                this.onTimeExpense_GetSubmissionListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTimeExpense_GetSubmissionListCompleted);
            }
            // Places the request at index 0 and passes the three cached delegates to ClientBase.
            base.InvokeAsync(this.onBeginTimeExpense_GetSubmissionListDelegate, new object[] {
                        GetSubmissionListRequest}, this.onEndTimeExpense_GetSubmissionListDelegate, this.onTimeExpense_GetSubmissionListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Begin member for submission transactions, hidden from editor listings.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginTimeExpense_GetSubmissionTransactions(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionTransactionsRequest GetSubmissionTransactionsRequest, System.AsyncCallback callback, object asyncState) {
            // Starts the call on the channel and returns its IAsyncResult.
            return base.Channel.BeginTimeExpense_GetSubmissionTransactions(GetSubmissionTransactionsRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionTransactionsResponse IProjectCostService.EndTimeExpense_GetSubmissionTransactions(System.IAsyncResult result) {
            // Returns the typed submission transactions response for the matching Begin call.
            return base.Channel.EndTimeExpense_GetSubmissionTransactions(result);
        }
        
        /// <summary>
        /// Begin adapter invoked by InvokeAsync with the caller's request at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginTimeExpense_GetSubmissionTransactions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionTransactionsRequest GetSubmissionTransactionsRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionTransactionsRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginTimeExpense_GetSubmissionTransactions(GetSubmissionTransactionsRequest, callback, asyncState);
        }
        
        private object[] OnEndTimeExpense_GetSubmissionTransactions(System.IAsyncResult result) {
            // Ends the call; any exception thrown here is recorded by InvokeAsync as the Error of
            // the completion.
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionTransactionsResponse retVal = ((IProjectCostService)(this)).EndTimeExpense_GetSubmissionTransactions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TimeExpense_GetSubmissionTransactionsCompleted on the posted context if it has
        /// subscribers.
        /// </summary>
        private void OnTimeExpense_GetSubmissionTransactionsCompleted(object state) {
            if ((this.TimeExpense_GetSubmissionTransactionsCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                // Forwards Results, Error, Cancelled and UserState into the typed args.
                this.TimeExpense_GetSubmissionTransactionsCompleted(this, new TimeExpense_GetSubmissionTransactionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TimeExpense_GetSubmissionTransactionsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionTransactionsRequest GetSubmissionTransactionsRequest) {
            this.TimeExpense_GetSubmissionTransactionsAsync(GetSubmissionTransactionsRequest, null);
        }
        
        /// <summary>
        /// Starts the submission transactions request without blocking.
        /// </summary>
        public void TimeExpense_GetSubmissionTransactionsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionTransactionsRequest GetSubmissionTransactionsRequest, object userState) {
            if ((this.onBeginTimeExpense_GetSubmissionTransactionsDelegate == null)) {
                this.onBeginTimeExpense_GetSubmissionTransactionsDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginTimeExpense_GetSubmissionTransactions);
            }
            if ((this.onEndTimeExpense_GetSubmissionTransactionsDelegate == null)) {
                this.onEndTimeExpense_GetSubmissionTransactionsDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndTimeExpense_GetSubmissionTransactions);
            }
            if ((this.onTimeExpense_GetSubmissionTransactionsCompletedDelegate == null)) {
                this.onTimeExpense_GetSubmissionTransactionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTimeExpense_GetSubmissionTransactionsCompleted);
            }
            // Hands the wrapped request and the delegates to ClientBase, which runs the operation.
            base.InvokeAsync(this.onBeginTimeExpense_GetSubmissionTransactionsDelegate, new object[] {
                        GetSubmissionTransactionsRequest}, this.onEndTimeExpense_GetSubmissionTransactionsDelegate, this.onTimeExpense_GetSubmissionTransactionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Begin member for fetching a single transaction, reachable only through the interface.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginTimeExpense_GetTransaction(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetTransactionRequest GetTransactionRequest, System.AsyncCallback callback, object asyncState) {
            // Passes the request, callback and state to the channel as they are.
            return base.Channel.BeginTimeExpense_GetTransaction(GetTransactionRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetTransactionResponse IProjectCostService.EndTimeExpense_GetTransaction(System.IAsyncResult result) {
            // Produces the single-transaction response, or throws if the call failed.
            return base.Channel.EndTimeExpense_GetTransaction(result);
        }
        
        /// <summary>
        /// Begin adapter that follows the same contract as the others: it reads the request from
        /// index 0 of inValues.
        /// </summary>
        private System.IAsyncResult OnBeginTimeExpense_GetTransaction(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetTransactionRequest GetTransactionRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetTransactionRequest)(inValues[0]));
            // The interface cast reaches the explicit BeginTimeExpense_GetTransaction, and
            // callback and asyncState pass through so that ClientBase can complete the operation.
            return ((IProjectCostService)(this)).BeginTimeExpense_GetTransaction(GetTransactionRequest, callback, asyncState);
        }
    }
}
