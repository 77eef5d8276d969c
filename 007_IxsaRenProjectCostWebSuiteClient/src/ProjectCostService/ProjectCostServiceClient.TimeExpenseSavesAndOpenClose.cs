/*
 * Implements the event-based asynchronous pattern for several time-and-expense operations and for
 * opening and closing the client, on top of WCF's ClientBase. Each public ...Async method creates
 * a begin, an end and a completion delegate on first use, caches them in fields, and hands them to
 * ClientBase.InvokeAsync with the request packed in an object array. The begin delegate unpacks
 * the request and calls the explicit IProjectCostService Begin method, which forwards to Channel.
 * The end delegate wraps the End result in a one-element array, and the completion callback raises
 * the operation's Completed event from it. The nested channel class maps each Begin/End pair to
 * ChannelBase.BeginInvoke/EndInvoke by operation name.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService {
    using System;
    
    
    public partial class ProjectCostServiceClient : System.ServiceModel.ClientBase<IProjectCostService>, IProjectCostService {
        
        /// <summary>
        /// EndOperationDelegate target that InvokeAsync calls once the begin call has finished. It
        /// calls the End method and wraps the typed response in a one-element array, because
        /// InvokeAsync only carries results as object[]. That array becomes e.Results in
        /// OnTimeExpense_GetTransactionCompleted.
        /// </summary>
        private object[] OnEndTimeExpense_GetTransaction(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetTransactionResponse retVal = ((IProjectCostService)(this)).EndTimeExpense_GetTransaction(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback passed to InvokeAsync as a SendOrPostCallback. InvokeAsync posts it
        /// through the AsyncOperation it created, so handlers run on the caller's synchronization
        /// context when one exists. With no subscriber, the outcome is dropped, including any
        /// error.
        /// </summary>
        private void OnTimeExpense_GetTransactionCompleted(object state) {
            if ((this.TimeExpense_GetTransactionCompleted != null)) {
                // State is the InvokeAsyncCompletedEventArgs that InvokeAsync builds, which is why
                // the cast is unchecked.
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState pass through unchanged. If the End call
                // threw, InvokeAsync reports the exception through Error instead of throwing it
                // here, so handlers should check Error before reading the response.
                this.TimeExpense_GetTransactionCompleted(this, new TimeExpense_GetTransactionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState. Every completion started through it
        /// reports a null UserState, so overlapping calls can only be told apart by their results.
        /// </summary>
        public void TimeExpense_GetTransactionAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetTransactionRequest GetTransactionRequest) {
            this.TimeExpense_GetTransactionAsync(GetTransactionRequest, null);
        }
        
        /// <summary>
        /// userState travels untouched to the Completed event's UserState, which lets a caller
        /// match each completion to the call that started it.
        /// </summary>
        public void TimeExpense_GetTransactionAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetTransactionRequest GetTransactionRequest, object userState) {
            // The three delegates are created on the first call and kept in fields. Later calls
            // reuse the same instances instead of allocating new ones.
            if ((this.onBeginTimeExpense_GetTransactionDelegate == null)) {
                this.onBeginTimeExpense_GetTransactionDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginTimeExpense_GetTransaction);
            }
            if ((this.onEndTimeExpense_GetTransactionDelegate == null)) {
                this.onEndTimeExpense_GetTransactionDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndTimeExpense_GetTransaction);
            }
            if ((this.onTimeExpense_GetTransactionCompletedDelegate == null)) {
                this.onTimeExpense_GetTransactionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTimeExpense_GetTransactionCompleted);
            }
            // InvokeAsync returns at once and delivers the outcome only through
            // TimeExpense_GetTransactionCompleted. The request must stay at index 0 of this array
            // to match the cast in OnBeginTimeExpense_GetTransaction.
            base.InvokeAsync(this.onBeginTimeExpense_GetTransactionDelegate, new object[] {
                        GetTransactionRequest}, this.onEndTimeExpense_GetTransactionDelegate, this.onTimeExpense_GetTransactionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit interface implementation, so this Begin/End pair is reachable only through an
        /// IProjectCostService reference. EditorBrowsable Advanced hides it from default
        /// IntelliSense listings, which steers callers to the ...Async methods and events.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginTimeExpense_GetWeekSummary(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryRequest GetWeekSummaryRequest, System.AsyncCallback callback, object asyncState) {
            // Channel is whatever CreateChannel below returned, so the call goes to the nested
            // ProjectCostServiceClientChannel.
            return base.Channel.BeginTimeExpense_GetWeekSummary(GetWeekSummaryRequest, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by the matching Begin call. It blocks until the
        /// reply is available if called early, and surfaces communication or service failures as
        /// exceptions.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryResponse IProjectCostService.EndTimeExpense_GetWeekSummary(System.IAsyncResult result) {
            return base.Channel.EndTimeExpense_GetWeekSummary(result);
        }
        
        /// <summary>
        /// BeginOperationDelegate target. It unpacks the request that
        /// TimeExpense_GetWeekSummaryAsync placed at inValues[0] and returns the IAsyncResult that
        /// InvokeAsync later hands to the end delegate.
        /// </summary>
        private System.IAsyncResult OnBeginTimeExpense_GetWeekSummary(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryRequest GetWeekSummaryRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryRequest)(inValues[0]));
            // The cast to IProjectCostService is needed because BeginTimeExpense_GetWeekSummary is
            // implemented explicitly and isn't callable on the class itself.
            return ((IProjectCostService)(this)).BeginTimeExpense_GetWeekSummary(GetWeekSummaryRequest, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the week summary response in a one-element array for InvokeAsync.
        /// </summary>
        private object[] OnEndTimeExpense_GetWeekSummary(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryResponse retVal = ((IProjectCostService)(this)).EndTimeExpense_GetWeekSummary(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Same null check as the other completion handlers: without a subscriber to
        /// TimeExpense_GetWeekSummaryCompleted, the result and any error are discarded.
        /// </summary>
        private void OnTimeExpense_GetWeekSummaryCompleted(object state) {
            if ((this.TimeExpense_GetWeekSummaryCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.TimeExpense_GetWeekSummaryCompleted(this, new TimeExpense_GetWeekSummaryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TimeExpense_GetWeekSummaryAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryRequest GetWeekSummaryRequest) {
            this.TimeExpense_GetWeekSummaryAsync(GetWeekSummaryRequest, null);
        }
        
        /// <summary>
        /// Same flow as TimeExpense_GetTransactionAsync, but with this operation's own cached
        /// delegates. Separate fields per operation ensure each completion raises only its own
        /// event.
        /// </summary>
        public void TimeExpense_GetWeekSummaryAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryRequest GetWeekSummaryRequest, object userState) {
            if ((this.onBeginTimeExpense_GetWeekSummaryDelegate == null)) {
                this.onBeginTimeExpense_GetWeekSummaryDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginTimeExpense_GetWeekSummary);
            }
            if ((this.onEndTimeExpense_GetWeekSummaryDelegate == null)) {
                this.onEndTimeExpense_GetWeekSummaryDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndTimeExpense_GetWeekSummary);
            }
            if ((this.onTimeExpense_GetWeekSummaryCompletedDelegate == null)) {
                this.onTimeExpense_GetWeekSummaryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTimeExpense_GetWeekSummaryCompleted);
            }
            // The request goes in as the sole element of inValues, read back at index 0 by
            // OnBeginTimeExpense_GetWeekSummary.
            base.InvokeAsync(this.onBeginTimeExpense_GetWeekSummaryDelegate, new object[] {
                        GetWeekSummaryRequest}, this.onEndTimeExpense_GetWeekSummaryDelegate, this.onTimeExpense_GetWeekSummaryCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes the same GetWeekSummaryRequest type as GetWeekSummary but yields a
        /// GetWeekSummaryAllCompaniesResponse. The request contract is shared while the reply type
        /// differs.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginTimeExpense_GetWeekSummaryAllCompanies(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryRequest GetWeekSummaryAllCompaniesRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTimeExpense_GetWeekSummaryAllCompanies(GetWeekSummaryAllCompaniesRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryAllCompaniesResponse IProjectCostService.EndTimeExpense_GetWeekSummaryAllCompanies(System.IAsyncResult result) {
            return base.Channel.EndTimeExpense_GetWeekSummaryAllCompanies(result);
        }
        
        private System.IAsyncResult OnBeginTimeExpense_GetWeekSummaryAllCompanies(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The cast target is GetWeekSummaryRequest, matching the parameter type; there is no
            // separate all-companies request type.
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryRequest GetWeekSummaryAllCompaniesRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginTimeExpense_GetWeekSummaryAllCompanies(GetWeekSummaryAllCompaniesRequest, callback, asyncState);
        }
        
        private object[] OnEndTimeExpense_GetWeekSummaryAllCompanies(System.IAsyncResult result) {
            // The typed all-companies response is boxed into object[] here and reaches handlers
            // through e.Results.
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryAllCompaniesResponse retVal = ((IProjectCostService)(this)).EndTimeExpense_GetWeekSummaryAllCompanies(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTimeExpense_GetWeekSummaryAllCompaniesCompleted(object state) {
            if ((this.TimeExpense_GetWeekSummaryAllCompaniesCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                // Raises only the all-companies event, never TimeExpense_GetWeekSummaryCompleted,
                // even though both operations accept the same request type.
                this.TimeExpense_GetWeekSummaryAllCompaniesCompleted(this, new TimeExpense_GetWeekSummaryAllCompaniesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TimeExpense_GetWeekSummaryAllCompaniesAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryRequest GetWeekSummaryAllCompaniesRequest) {
            this.TimeExpense_GetWeekSummaryAllCompaniesAsync(GetWeekSummaryAllCompaniesRequest, null);
        }
        
        /// <summary>
        /// Shares the request type with TimeExpense_GetWeekSummaryAsync, so passing the same
        /// request object to both starts two independent service calls with separate events.
        /// </summary>
        public void TimeExpense_GetWeekSummaryAllCompaniesAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryRequest GetWeekSummaryAllCompaniesRequest, object userState) {
            if ((this.onBeginTimeExpense_GetWeekSummaryAllCompaniesDelegate == null)) {
                this.onBeginTimeExpense_GetWeekSummaryAllCompaniesDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginTimeExpense_GetWeekSummaryAllCompanies);
            }
            if ((this.onEndTimeExpense_GetWeekSummaryAllCompaniesDelegate == null)) {
                this.onEndTimeExpense_GetWeekSummaryAllCompaniesDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndTimeExpense_GetWeekSummaryAllCompanies);
            }
            if ((this.onTimeExpense_GetWeekSummaryAllCompaniesCompletedDelegate == null)) {
                this.onTimeExpense_GetWeekSummaryAllCompaniesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTimeExpense_GetWeekSummaryAllCompaniesCompleted);
            }
            base.InvokeAsync(this.onBeginTimeExpense_GetWeekSummaryAllCompaniesDelegate, new object[] {
                        GetWeekSummaryAllCompaniesRequest}, this.onEndTimeExpense_GetWeekSummaryAllCompaniesDelegate, this.onTimeExpense_GetWeekSummaryAllCompaniesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Statement saves return the shared base Response type rather than an operation-specific
        /// response; SaveSubmissionTransactions does the same.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginTimeExpense_SaveStatementTransactions(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveStatementTransactionsRequest SaveStatementTransactionsRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTimeExpense_SaveStatementTransactions(SaveStatementTransactionsRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.Response IProjectCostService.EndTimeExpense_SaveStatementTransactions(System.IAsyncResult result) {
            return base.Channel.EndTimeExpense_SaveStatementTransactions(result);
        }
        
        private System.IAsyncResult OnBeginTimeExpense_SaveStatementTransactions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The one-element inValues array built in TimeExpense_SaveStatementTransactionsAsync
            // is unpacked here.
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveStatementTransactionsRequest SaveStatementTransactionsRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveStatementTransactionsRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginTimeExpense_SaveStatementTransactions(SaveStatementTransactionsRequest, callback, asyncState);
        }
        
        private object[] OnEndTimeExpense_SaveStatementTransactions(System.IAsyncResult result) {
            // Kept as the base Response type; the completed event args receive it through
            // e.Results like the typed replies.
            IxsaRen.ProjectCost.WebSuite.DataContracts.Response retVal = ((IProjectCostService)(this)).EndTimeExpense_SaveStatementTransactions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// A failed save still reaches this handler, with the exception in e.Error, as long as a
        /// handler is attached.
        /// </summary>
        private void OnTimeExpense_SaveStatementTransactionsCompleted(object state) {
            if ((this.TimeExpense_SaveStatementTransactionsCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.TimeExpense_SaveStatementTransactionsCompleted(this, new TimeExpense_SaveStatementTransactionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TimeExpense_SaveStatementTransactionsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveStatementTransactionsRequest SaveStatementTransactionsRequest) {
            this.TimeExpense_SaveStatementTransactionsAsync(SaveStatementTransactionsRequest, null);
        }
        
        /// <summary>
        /// Save calls go through the same InvokeAsync pipeline as the read operations. The request
        /// object is held in inValues until the begin delegate runs, so changing it right after
        /// this call returns may affect what is sent.
        /// </summary>
        public void TimeExpense_SaveStatementTransactionsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveStatementTransactionsRequest SaveStatementTransactionsRequest, object userState) {
            if ((this.onBeginTimeExpense_SaveStatementTransactionsDelegate == null)) {
                this.onBeginTimeExpense_SaveStatementTransactionsDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginTimeExpense_SaveStatementTransactions);
            }
            if ((this.onEndTimeExpense_SaveStatementTransactionsDelegate == null)) {
                this.onEndTimeExpense_SaveStatementTransactionsDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndTimeExpense_SaveStatementTransactions);
            }
            if ((this.onTimeExpense_SaveStatementTransactionsCompletedDelegate == null)) {
                this.onTimeExpense_SaveStatementTransactionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTimeExpense_SaveStatementTransactionsCompleted);
            }
            base.InvokeAsync(this.onBeginTimeExpense_SaveStatementTransactionsDelegate, new object[] {
                        SaveStatementTransactionsRequest}, this.onEndTimeExpense_SaveStatementTransactionsDelegate, this.onTimeExpense_SaveStatementTransactionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Submission saves follow the same shape as statement saves and also return the base
        /// Response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginTimeExpense_SaveSubmissionTransactions(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveSubmissionTransactionsRequest SaveSubmissionTransactionsRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTimeExpense_SaveSubmissionTransactions(SaveSubmissionTransactionsRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.Response IProjectCostService.EndTimeExpense_SaveSubmissionTransactions(System.IAsyncResult result) {
            return base.Channel.EndTimeExpense_SaveSubmissionTransactions(result);
        }
        
        private System.IAsyncResult OnBeginTimeExpense_SaveSubmissionTransactions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Index 0 holds the SaveSubmissionTransactionsRequest placed there by
            // TimeExpense_SaveSubmissionTransactionsAsync.
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveSubmissionTransactionsRequest SaveSubmissionTransactionsRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveSubmissionTransactionsRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginTimeExpense_SaveSubmissionTransactions(SaveSubmissionTransactionsRequest, callback, asyncState);
        }
        
        private object[] OnEndTimeExpense_SaveSubmissionTransactions(System.IAsyncResult result) {
            // Boxing the base Response into a one-element array matches what the completed event
            // args expect as Results.
            IxsaRen.ProjectCost.WebSuite.DataContracts.Response retVal = ((IProjectCostService)(this)).EndTimeExpense_SaveSubmissionTransactions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TimeExpense_SaveSubmissionTransactionsCompleted with the untouched error,
        /// cancellation flag and user state from InvokeAsync.
        /// </summary>
        private void OnTimeExpense_SaveSubmissionTransactionsCompleted(object state) {
            if ((this.TimeExpense_SaveSubmissionTransactionsCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.TimeExpense_SaveSubmissionTransactionsCompleted(this, new TimeExpense_SaveSubmissionTransactionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TimeExpense_SaveSubmissionTransactionsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveSubmissionTransactionsRequest SaveSubmissionTransactionsRequest) {
            this.TimeExpense_SaveSubmissionTransactionsAsync(SaveSubmissionTransactionsRequest, null);
        }
        
        /// <summary>
        /// The delegate fields are created on the first call only; each later submission save
        /// reuses them.
        /// </summary>
        public void TimeExpense_SaveSubmissionTransactionsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveSubmissionTransactionsRequest SaveSubmissionTransactionsRequest, object userState) {
            if ((this.onBeginTimeExpense_SaveSubmissionTransactionsDelegate == null)) {
                this.onBeginTimeExpense_SaveSubmissionTransactionsDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginTimeExpense_SaveSubmissionTransactions);
            }
            if ((this.onEndTimeExpense_SaveSubmissionTransactionsDelegate == null)) {
                this.onEndTimeExpense_SaveSubmissionTransactionsDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndTimeExpense_SaveSubmissionTransactions);
            }
            if ((this.onTimeExpense_SaveSubmissionTransactionsCompletedDelegate == null)) {
                this.onTimeExpense_SaveSubmissionTransactionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTimeExpense_SaveSubmissionTransactionsCompleted);
            }
            base.InvokeAsync(this.onBeginTimeExpense_SaveSubmissionTransactionsDelegate, new object[] {
                        SaveSubmissionTransactionsRequest}, this.onEndTimeExpense_SaveSubmissionTransactionsDelegate, this.onTimeExpense_SaveSubmissionTransactionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Unlike the two batch saves, a single transaction save returns a typed
        /// SaveTransactionResponse.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginTimeExpense_SaveTransaction(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveTransactionRequest SaveTransactionRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTimeExpense_SaveTransaction(SaveTransactionRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveTransactionResponse IProjectCostService.EndTimeExpense_SaveTransaction(System.IAsyncResult result) {
            return base.Channel.EndTimeExpense_SaveTransaction(result);
        }
        
        private System.IAsyncResult OnBeginTimeExpense_SaveTransaction(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The request is recovered from inValues[0] and forwarded to the explicit Begin
            // method.
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveTransactionRequest SaveTransactionRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveTransactionRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginTimeExpense_SaveTransaction(SaveTransactionRequest, callback, asyncState);
        }
        
        private object[] OnEndTimeExpense_SaveTransaction(System.IAsyncResult result) {
            // The typed SaveTransactionResponse is boxed so InvokeAsync can carry it to
            // OnTimeExpense_SaveTransactionCompleted.
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveTransactionResponse retVal = ((IProjectCostService)(this)).EndTimeExpense_SaveTransaction(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTimeExpense_SaveTransactionCompleted(object state) {
            if ((this.TimeExpense_SaveTransactionCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.TimeExpense_SaveTransactionCompleted(this, new TimeExpense_SaveTransactionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TimeExpense_SaveTransactionAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveTransactionRequest SaveTransactionRequest) {
            this.TimeExpense_SaveTransactionAsync(SaveTransactionRequest, null);
        }
        
        /// <summary>
        /// Same three-delegate setup as the other operations, keyed to this operation's own fields
        /// and event.
        /// </summary>
        public void TimeExpense_SaveTransactionAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveTransactionRequest SaveTransactionRequest, object userState) {
            if ((this.onBeginTimeExpense_SaveTransactionDelegate == null)) {
                this.onBeginTimeExpense_SaveTransactionDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginTimeExpense_SaveTransaction);
            }
            if ((this.onEndTimeExpense_SaveTransactionDelegate == null)) {
                this.onEndTimeExpense_SaveTransactionDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndTimeExpense_SaveTransaction);
            }
            if ((this.onTimeExpense_SaveTransactionCompletedDelegate == null)) {
                this.onTimeExpense_SaveTransactionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTimeExpense_SaveTransactionCompleted);
            }
            base.InvokeAsync(this.onBeginTimeExpense_SaveTransactionDelegate, new object[] {
                        SaveTransactionRequest}, this.onEndTimeExpense_SaveTransactionDelegate, this.onTimeExpense_SaveTransactionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Opening goes through ICommunicationObject.BeginOpen on the client itself. inValues is
        /// ignored because OpenAsync passes null.
        /// </summary>
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because opening yields no value. OnOpenCompleted therefore builds a plain
        /// AsyncCompletedEventArgs without Results.
        /// </summary>
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        /// <summary>
        /// OpenCompleted carries only error, cancellation and user state, since there is no
        /// response to report.
        /// </summary>
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        /// <summary>
        /// Opening explicitly lets connection setup happen off the calling thread and reports
        /// failures through OpenCompleted instead of on the first operation call.
        /// </summary>
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            // Passing null for inValues is fine because OnBeginOpen never reads them.
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Closes through ICommunicationObject.BeginClose so pending work on the channel can finish
        /// before it shuts down.
        /// </summary>
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        /// <summary>
        /// Like OnEndOpen, returns null because closing produces no result.
        /// </summary>
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        /// <summary>
        /// CloseCompleted reports only whether closing failed or was cancelled, plus the caller's
        /// user state.
        /// </summary>
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        /// <summary>
        /// Once closing completes, this WCF communication object can't be reopened; further calls
        /// need a new client instance.
        /// </summary>
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            // No input values are needed, so null is passed, mirroring OpenAsync.
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        /// <summary>
        /// ClientBase calls this the first time it needs Channel. Returning the nested channel
        /// routes every explicit Begin/End call above through ChannelBase.BeginInvoke/EndInvoke.
        /// </summary>
        protected override IProjectCostService CreateChannel() {
            return new ProjectCostServiceClientChannel(this);
        }
        
        private partial class ProjectCostServiceClientChannel : System.ServiceModel.ClientBase<IProjectCostService>.ChannelBase<IProjectCostService>, IProjectCostService {
            
            /// <summary>
            /// Handing the client to ChannelBase binds this channel to the client's endpoint and
            /// inner channel, which BeginInvoke and EndInvoke use.
            /// </summary>
            public ProjectCostServiceClientChannel(System.ServiceModel.ClientBase<IProjectCostService> client) : 
                    base(client) {
            }
            
            /// <summary>
            /// Packs the single request into the argument array in contract parameter order. The
            /// operation name string must match the contract's operation name exactly, or the call
            /// fails at runtime.
            /// </summary>
            public System.IAsyncResult BeginApproval_GetCustomerList(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetCustomerListRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetCustomerListRequest;
                // Returns immediately. The callback fires when the reply arrives, and asyncState
                // is available on the returned IAsyncResult.
                System.IAsyncResult _result = base.BeginInvoke("Approval_GetCustomerList", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Must be called with the IAsyncResult from BeginApproval_GetCustomerList, and with
            /// the same operation name in EndInvoke.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetCustomerListResponse EndApproval_GetCustomerList(System.IAsyncResult result) {
                // Empty because the operation has no out or ref parameters; EndInvoke would fill
                // any such values into this array.
                object[] _args = new object[0];
                // EndInvoke returns object, so the reply is cast to the expected response type. A
                // name mismatch with the Begin call would break this pairing.
                IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetCustomerListResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetCustomerListResponse)(base.EndInvoke("Approval_GetCustomerList", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same packing pattern for the hierarchy lookup, using its own GetHierarchyRequest
            /// type.
            /// </summary>
            public System.IAsyncResult BeginApproval_GetHierarchy(IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetHierarchyRequest GetHierarchyRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetHierarchyRequest;
                System.IAsyncResult _result = base.BeginInvoke("Approval_GetHierarchy", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the untyped EndInvoke result to GetHierarchyResponse; the operation name
            /// matches the one passed to BeginInvoke above.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetHierarchyResponse EndApproval_GetHierarchy(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetHierarchyResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetHierarchyResponse)(base.EndInvoke("Approval_GetHierarchy", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Takes the base Request type, like Approval_GetCustomerList, so only what Request
            /// itself carries is sent.
            /// </summary>
            public System.IAsyncResult BeginApproval_GetRejectionSummaryTransactions(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetRejectionSummaryTransactionsRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetRejectionSummaryTransactionsRequest;
                System.IAsyncResult _result = base.BeginInvoke("Approval_GetRejectionSummaryTransactions", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Operation names in EndInvoke and BeginInvoke must agree, otherwise the reply can't
            /// be matched to this call.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetRejectionSummaryTransactionsResponse EndApproval_GetRejectionSummaryTransactions(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetRejectionSummaryTransactionsResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetRejectionSummaryTransactionsResponse)(base.EndInvoke("Approval_GetRejectionSummaryTransactions", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Packs the GetTransactionsRequest at index 0 and starts the Approval_GetTransactions
            /// call by name.
            /// </summary>
            public System.IAsyncResult BeginApproval_GetTransactions(IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetTransactionsRequest GetTransactionsRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetTransactionsRequest;
                System.IAsyncResult _result = base.BeginInvoke("Approval_GetTransactions", _args, callback, asyncState);
                return _result;
            }
        }
    }
}
