namespace IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService {
    public partial class ProjectCostServiceClient : System.ServiceModel.ClientBase<IProjectCostService>, IProjectCostService {
        /// <summary>
        /// The three delegates are built on first use and kept in fields, so later LogClientError
        /// calls reuse them.
        /// </summary>
        public void LogClientErrorAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.LogClientErrorRequest LogClientErrorRequest, object userState) {
            if ((this.onBeginLogClientErrorDelegate == null)) {
                this.onBeginLogClientErrorDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginLogClientError);
            }
            if ((this.onEndLogClientErrorDelegate == null)) {
                this.onEndLogClientErrorDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndLogClientError);
            }
            if ((this.onLogClientErrorCompletedDelegate == null)) {
                this.onLogClientErrorCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLogClientErrorCompleted);
            }
            // The argument array must hold the request at index 0, where the begin delegate reads
            // it. userState comes back unchanged as UserState in the completed event.
            base.InvokeAsync(this.onBeginLogClientErrorDelegate, new object[] {
                        LogClientErrorRequest}, this.onEndLogClientErrorDelegate, this.onLogClientErrorCompletedDelegate, userState);
        }
        /// <summary>
        /// This is an explicit implementation hidden from IntelliSense. It forwards straight to the
        /// channel, and LogoutAsync reaches it through OnBeginLogout.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginLogout(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogout(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IProjectCostService.EndLogout(System.IAsyncResult result) {
            base.Channel.EndLogout(result);
        }
        
        /// <summary>
        /// Logout takes no arguments, so inValues is ignored; LogoutAsync passes null for it.
        /// </summary>
        private System.IAsyncResult OnBeginLogout(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((IProjectCostService)(this)).BeginLogout(callback, asyncState);
        }
        
        /// <summary>
        /// Logout returns nothing, so no result array is produced. That is why LogoutCompleted
        /// carries plain AsyncCompletedEventArgs rather than a typed result.
        /// </summary>
        private object[] OnEndLogout(System.IAsyncResult result) {
            ((IProjectCostService)(this)).EndLogout(result);
            return null;
        }
        
        /// <summary>
        /// This runs as the SendOrPostCallback handed to InvokeAsync, on the synchronization
        /// context captured when the call was started. The state is the
        /// InvokeAsyncCompletedEventArgs built by ClientBase.
        /// </summary>
        private void OnLogoutCompleted(object state) {
            // With no subscriber, the outcome is dropped, including any Error.
            if ((this.LogoutCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.LogoutCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LogoutAsync() {
            // With a null userState, handlers cannot tell overlapping Logout calls apart by
            // UserState.
            this.LogoutAsync(null);
        }
        
        public void LogoutAsync(object userState) {
            if ((this.onBeginLogoutDelegate == null)) {
                this.onBeginLogoutDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginLogout);
            }
            if ((this.onEndLogoutDelegate == null)) {
                this.onEndLogoutDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndLogout);
            }
            if ((this.onLogoutCompletedDelegate == null)) {
                this.onLogoutCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLogoutCompleted);
            }
            base.InvokeAsync(this.onBeginLogoutDelegate, null, this.onEndLogoutDelegate, this.onLogoutCompletedDelegate, userState);
        }
        
        /// <summary>
        /// LoginRequest is typed object throughout and goes to the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginLogin(object LoginRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogin(LoginRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.LoginResponse IProjectCostService.EndLogin(System.IAsyncResult result) {
            return base.Channel.EndLogin(result);
        }
        
        private System.IAsyncResult OnBeginLogin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Index 0 is the single argument LoginAsync packed. Casting to object cannot fail,
            // whatever was passed.
            object LoginRequest = ((object)(inValues[0]));
            return ((IProjectCostService)(this)).BeginLogin(LoginRequest, callback, asyncState);
        }
        
        private object[] OnEndLogin(System.IAsyncResult result) {
            // If the call faulted, EndLogin throws here. ClientBase then reports the exception
            // through e.Error of the completed event instead of to the caller.
            IxsaRen.ProjectCost.WebSuite.DataContracts.LoginResponse retVal = ((IProjectCostService)(this)).EndLogin(result);
            // This one-element array becomes e.Results, which is handed on to
            // LoginCompletedEventArgs.
            return new object[] {
                    retVal};
        }
        
        private void OnLoginCompleted(object state) {
            if ((this.LoginCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                // When EndLogin threw, e.Results is null and e.Error holds the exception, so
                // handlers check Error before reading the result.
                this.LoginCompleted(this, new LoginCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoginAsync(object LoginRequest) {
            this.LoginAsync(LoginRequest, null);
        }
        
        /// <summary>
        /// Each operation keeps its own delegate fields, so a Login can be in flight alongside a
        /// Logout or any save.
        /// </summary>
        public void LoginAsync(object LoginRequest, object userState) {
            if ((this.onBeginLoginDelegate == null)) {
                this.onBeginLoginDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginLogin);
            }
            if ((this.onEndLoginDelegate == null)) {
                this.onEndLoginDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndLogin);
            }
            if ((this.onLoginCompletedDelegate == null)) {
                this.onLoginCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginCompleted);
            }
            base.InvokeAsync(this.onBeginLoginDelegate, new object[] {
                        LoginRequest}, this.onEndLoginDelegate, this.onLoginCompletedDelegate, userState);
        }
        
        /// <summary>
        /// PrepareReport takes the base Request type and has no return value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginPrepareReport(IxsaRen.ProjectCost.WebSuite.DataContracts.Request PrepareReportRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPrepareReport(PrepareReportRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IProjectCostService.EndPrepareReport(System.IAsyncResult result) {
            base.Channel.EndPrepareReport(result);
        }
        
        private System.IAsyncResult OnBeginPrepareReport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The cast expects the Request that PrepareReportAsync placed at index 0. Packing any
            // other type there throws InvalidCastException when the call begins.
            IxsaRen.ProjectCost.WebSuite.DataContracts.Request PrepareReportRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Request)(inValues[0]));
            return ((IProjectCostService)(this)).BeginPrepareReport(PrepareReportRequest, callback, asyncState);
        }
        
        /// <summary>
        /// Success is signalled only by a null Error in PrepareReportCompleted, since no result is
        /// returned.
        /// </summary>
        private object[] OnEndPrepareReport(System.IAsyncResult result) {
            ((IProjectCostService)(this)).EndPrepareReport(result);
            return null;
        }
        
        private void OnPrepareReportCompleted(object state) {
            if ((this.PrepareReportCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                // Error, Cancelled and UserState are copied across unchanged; no result field
                // exists for this operation.
                this.PrepareReportCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PrepareReportAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request PrepareReportRequest) {
            this.PrepareReportAsync(PrepareReportRequest, null);
        }
        
        public void PrepareReportAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request PrepareReportRequest, object userState) {
            if ((this.onBeginPrepareReportDelegate == null)) {
                this.onBeginPrepareReportDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginPrepareReport);
            }
            if ((this.onEndPrepareReportDelegate == null)) {
                this.onEndPrepareReportDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndPrepareReport);
            }
            if ((this.onPrepareReportCompletedDelegate == null)) {
                this.onPrepareReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPrepareReportCompleted);
            }
            base.InvokeAsync(this.onBeginPrepareReportDelegate, new object[] {
                        PrepareReportRequest}, this.onEndPrepareReportDelegate, this.onPrepareReportCompletedDelegate, userState);
        }
        
        /// <summary>
        /// SaveAttachment and SaveAttachmentPart share the begin/end/completed shape but keep
        /// separate delegate fields and events, so their completions never mix.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginSaveAttachment(IxsaRen.ProjectCost.WebSuite.DataContracts.SaveAttachmentRequest SaveAttachmentRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveAttachment(SaveAttachmentRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.Response IProjectCostService.EndSaveAttachment(System.IAsyncResult result) {
            return base.Channel.EndSaveAttachment(result);
        }
        
        /// <summary>
        /// The object in inValues[0] must be a SaveAttachmentRequest; the array is built only by
        /// SaveAttachmentAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSaveAttachment(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.SaveAttachmentRequest SaveAttachmentRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.SaveAttachmentRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginSaveAttachment(SaveAttachmentRequest, callback, asyncState);
        }
        
        private object[] OnEndSaveAttachment(System.IAsyncResult result) {
            // The Response is wrapped as the single element of Results for
            // SaveAttachmentCompletedEventArgs.
            IxsaRen.ProjectCost.WebSuite.DataContracts.Response retVal = ((IProjectCostService)(this)).EndSaveAttachment(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSaveAttachmentCompleted(object state) {
            if ((this.SaveAttachmentCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                // A new event args object is built per completion from the base args. Errors reach
                // subscribers only through it.
                this.SaveAttachmentCompleted(this, new SaveAttachmentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveAttachmentAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.SaveAttachmentRequest SaveAttachmentRequest) {
            this.SaveAttachmentAsync(SaveAttachmentRequest, null);
        }
        
        /// <summary>
        /// userState is the only link between a SaveAttachment call and its completion. Pass
        /// distinct values when several run at once.
        /// </summary>
        public void SaveAttachmentAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.SaveAttachmentRequest SaveAttachmentRequest, object userState) {
            if ((this.onBeginSaveAttachmentDelegate == null)) {
                this.onBeginSaveAttachmentDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginSaveAttachment);
            }
            if ((this.onEndSaveAttachmentDelegate == null)) {
                this.onEndSaveAttachmentDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndSaveAttachment);
            }
            if ((this.onSaveAttachmentCompletedDelegate == null)) {
                this.onSaveAttachmentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveAttachmentCompleted);
            }
            base.InvokeAsync(this.onBeginSaveAttachmentDelegate, new object[] {
                        SaveAttachmentRequest}, this.onEndSaveAttachmentDelegate, this.onSaveAttachmentCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginSaveAttachmentPart(IxsaRen.ProjectCost.WebSuite.DataContracts.SaveAttachmentPartRequest SaveAttachmentPartRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveAttachmentPart(SaveAttachmentPartRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.Response IProjectCostService.EndSaveAttachmentPart(System.IAsyncResult result) {
            return base.Channel.EndSaveAttachmentPart(result);
        }
        
        /// <summary>
        /// This is the part-wise counterpart of OnBeginSaveAttachment. It reads the same index 0,
        /// but as a SaveAttachmentPartRequest.
        /// </summary>
        private System.IAsyncResult OnBeginSaveAttachmentPart(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.SaveAttachmentPartRequest SaveAttachmentPartRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.SaveAttachmentPartRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginSaveAttachmentPart(SaveAttachmentPartRequest, callback, asyncState);
        }
        
        private object[] OnEndSaveAttachmentPart(System.IAsyncResult result) {
            // The Response becomes Results[0] for SaveAttachmentPartCompletedEventArgs. It is
            // absent when the End call threw.
            IxsaRen.ProjectCost.WebSuite.DataContracts.Response retVal = ((IProjectCostService)(this)).EndSaveAttachmentPart(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSaveAttachmentPartCompleted(object state) {
            if ((this.SaveAttachmentPartCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.SaveAttachmentPartCompleted(this, new SaveAttachmentPartCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// This forwards with a null userState, so the completion carries null as UserState.
        /// </summary>
        public void SaveAttachmentPartAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.SaveAttachmentPartRequest SaveAttachmentPartRequest) {
            this.SaveAttachmentPartAsync(SaveAttachmentPartRequest, null);
        }
        
        public void SaveAttachmentPartAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.SaveAttachmentPartRequest SaveAttachmentPartRequest, object userState) {
            if ((this.onBeginSaveAttachmentPartDelegate == null)) {
                this.onBeginSaveAttachmentPartDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginSaveAttachmentPart);
            }
            if ((this.onEndSaveAttachmentPartDelegate == null)) {
                this.onEndSaveAttachmentPartDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndSaveAttachmentPart);
            }
            if ((this.onSaveAttachmentPartCompletedDelegate == null)) {
                this.onSaveAttachmentPartCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveAttachmentPartCompleted);
            }
            base.InvokeAsync(this.onBeginSaveAttachmentPartDelegate, new object[] {
                        SaveAttachmentPartRequest}, this.onEndSaveAttachmentPartDelegate, this.onSaveAttachmentPartCompletedDelegate, userState);
        }
        
        /// <summary>
        /// SaveLastUsedCompany takes the base Request type like PrepareReport, but unlike it
        /// returns a Response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginSaveLastUsedCompany(IxsaRen.ProjectCost.WebSuite.DataContracts.Request SaveLastUsedCompanyRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveLastUsedCompany(SaveLastUsedCompanyRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.Response IProjectCostService.EndSaveLastUsedCompany(System.IAsyncResult result) {
            return base.Channel.EndSaveLastUsedCompany(result);
        }
        
        private System.IAsyncResult OnBeginSaveLastUsedCompany(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The cast is to the base Request type, so any Request subclass packed by the caller
            // passes through.
            IxsaRen.ProjectCost.WebSuite.DataContracts.Request SaveLastUsedCompanyRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Request)(inValues[0]));
            return ((IProjectCostService)(this)).BeginSaveLastUsedCompany(SaveLastUsedCompanyRequest, callback, asyncState);
        }
        
        private object[] OnEndSaveLastUsedCompany(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.Response retVal = ((IProjectCostService)(this)).EndSaveLastUsedCompany(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSaveLastUsedCompanyCompleted(object state) {
            // Handlers attached after the call started still get this completion, because the
            // event is read only when the callback runs.
            if ((this.SaveLastUsedCompanyCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.SaveLastUsedCompanyCompleted(this, new SaveLastUsedCompanyCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveLastUsedCompanyAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request SaveLastUsedCompanyRequest) {
            this.SaveLastUsedCompanyAsync(SaveLastUsedCompanyRequest, null);
        }
        
        /// <summary>
        /// The delegates are created lazily. A client that never calls SaveLastUsedCompany never
        /// allocates them.
        /// </summary>
        public void SaveLastUsedCompanyAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request SaveLastUsedCompanyRequest, object userState) {
            if ((this.onBeginSaveLastUsedCompanyDelegate == null)) {
                this.onBeginSaveLastUsedCompanyDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginSaveLastUsedCompany);
            }
            if ((this.onEndSaveLastUsedCompanyDelegate == null)) {
                this.onEndSaveLastUsedCompanyDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndSaveLastUsedCompany);
            }
            if ((this.onSaveLastUsedCompanyCompletedDelegate == null)) {
                this.onSaveLastUsedCompanyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveLastUsedCompanyCompleted);
            }
            base.InvokeAsync(this.onBeginSaveLastUsedCompanyDelegate, new object[] {
                        SaveLastUsedCompanyRequest}, this.onEndSaveLastUsedCompanyDelegate, this.onSaveLastUsedCompanyCompletedDelegate, userState);
        }
        
        /// <summary>
        /// SaveUserDefaults forwards its typed request to the channel with the caller's callback
        /// and state untouched.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginSaveUserDefaults(IxsaRen.ProjectCost.WebSuite.DataContracts.SaveUserDefaultsRequest SaveUserDefaultsRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveUserDefaults(SaveUserDefaultsRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.Response IProjectCostService.EndSaveUserDefaults(System.IAsyncResult result) {
            return base.Channel.EndSaveUserDefaults(result);
        }
        
        private System.IAsyncResult OnBeginSaveUserDefaults(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.SaveUserDefaultsRequest SaveUserDefaultsRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.SaveUserDefaultsRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginSaveUserDefaults(SaveUserDefaultsRequest, callback, asyncState);
        }
        
        private object[] OnEndSaveUserDefaults(System.IAsyncResult result) {
            // A faulted call throws from EndSaveUserDefaults. The exception surfaces as e.Error in
            // SaveUserDefaultsCompleted.
            IxsaRen.ProjectCost.WebSuite.DataContracts.Response retVal = ((IProjectCostService)(this)).EndSaveUserDefaults(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSaveUserDefaultsCompleted(object state) {
            if ((this.SaveUserDefaultsCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                // The typed event args receive the Results array, whose only element is the
                // Response.
                this.SaveUserDefaultsCompleted(this, new SaveUserDefaultsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveUserDefaultsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.SaveUserDefaultsRequest SaveUserDefaultsRequest) {
            this.SaveUserDefaultsAsync(SaveUserDefaultsRequest, null);
        }
        
        /// <summary>
        /// The request is placed at index 0 of the argument array, matching what
        /// OnBeginSaveUserDefaults reads.
        /// </summary>
        public void SaveUserDefaultsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.SaveUserDefaultsRequest SaveUserDefaultsRequest, object userState) {
            if ((this.onBeginSaveUserDefaultsDelegate == null)) {
                this.onBeginSaveUserDefaultsDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginSaveUserDefaults);
            }
            if ((this.onEndSaveUserDefaultsDelegate == null)) {
                this.onEndSaveUserDefaultsDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndSaveUserDefaults);
            }
            if ((this.onSaveUserDefaultsCompletedDelegate == null)) {
                this.onSaveUserDefaultsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveUserDefaultsCompleted);
            }
            base.InvokeAsync(this.onBeginSaveUserDefaultsDelegate, new object[] {
                        SaveUserDefaultsRequest}, this.onEndSaveUserDefaultsDelegate, this.onSaveUserDefaultsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The TimeExpense_ prefix follows the contract operation name. The request and response
        /// come from the TimeExpense namespace and differ in kind: a Convert… request in,
        /// GetStatementTransactionsResponse out.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginTimeExpense_ConvertOfxToStatementTransactions(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.ConvertOfxToStatementTransactionsRequest ConvertOfxToStatementTransactionsRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTimeExpense_ConvertOfxToStatementTransactions(ConvertOfxToStatementTransactionsRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetStatementTransactionsResponse IProjectCostService.EndTimeExpense_ConvertOfxToStatementTransactions(System.IAsyncResult result) {
            return base.Channel.EndTimeExpense_ConvertOfxToStatementTransactions(result);
        }
        
        private System.IAsyncResult OnBeginTimeExpense_ConvertOfxToStatementTransactions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // inValues[0] must be the ConvertOfxToStatementTransactionsRequest packed by the
            // matching Async method.
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.ConvertOfxToStatementTransactionsRequest ConvertOfxToStatementTransactionsRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.ConvertOfxToStatementTransactionsRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginTimeExpense_ConvertOfxToStatementTransactions(ConvertOfxToStatementTransactionsRequest, callback, asyncState);
        }
        
        private object[] OnEndTimeExpense_ConvertOfxToStatementTransactions(System.IAsyncResult result) {
            // The result is a GetStatementTransactionsResponse, not the plain Response the save
            // operations return.
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetStatementTransactionsResponse retVal = ((IProjectCostService)(this)).EndTimeExpense_ConvertOfxToStatementTransactions(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTimeExpense_ConvertOfxToStatementTransactionsCompleted(object state) {
            if ((this.TimeExpense_ConvertOfxToStatementTransactionsCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                // The event args type carries the TimeExpense_ prefix too; its result is the
                // statement transactions response.
                this.TimeExpense_ConvertOfxToStatementTransactionsCompleted(this, new TimeExpense_ConvertOfxToStatementTransactionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TimeExpense_ConvertOfxToStatementTransactionsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.ConvertOfxToStatementTransactionsRequest ConvertOfxToStatementTransactionsRequest) {
            this.TimeExpense_ConvertOfxToStatementTransactionsAsync(ConvertOfxToStatementTransactionsRequest, null);
        }
        
        /// <summary>
        /// Overlapping conversions share the cached delegates. Only userState tells their
        /// completions apart.
        /// </summary>
        public void TimeExpense_ConvertOfxToStatementTransactionsAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.ConvertOfxToStatementTransactionsRequest ConvertOfxToStatementTransactionsRequest, object userState) {
            if ((this.onBeginTimeExpense_ConvertOfxToStatementTransactionsDelegate == null)) {
                this.onBeginTimeExpense_ConvertOfxToStatementTransactionsDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginTimeExpense_ConvertOfxToStatementTransactions);
            }
            if ((this.onEndTimeExpense_ConvertOfxToStatementTransactionsDelegate == null)) {
                this.onEndTimeExpense_ConvertOfxToStatementTransactionsDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndTimeExpense_ConvertOfxToStatementTransactions);
            }
            if ((this.onTimeExpense_ConvertOfxToStatementTransactionsCompletedDelegate == null)) {
                this.onTimeExpense_ConvertOfxToStatementTransactionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTimeExpense_ConvertOfxToStatementTransactionsCompleted);
            }
            base.InvokeAsync(this.onBeginTimeExpense_ConvertOfxToStatementTransactionsDelegate, new object[] {
                        ConvertOfxToStatementTransactionsRequest}, this.onEndTimeExpense_ConvertOfxToStatementTransactionsDelegate, this.onTimeExpense_ConvertOfxToStatementTransactionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// DeleteTransaction uses its own TimeExpense request type but returns the common Response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginTimeExpense_DeleteTransaction(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.DeleteTransactionRequest DeleteTransactionRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTimeExpense_DeleteTransaction(DeleteTransactionRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.Response IProjectCostService.EndTimeExpense_DeleteTransaction(System.IAsyncResult result) {
            return base.Channel.EndTimeExpense_DeleteTransaction(result);
        }
        
        private System.IAsyncResult OnBeginTimeExpense_DeleteTransaction(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The cast expects the DeleteTransactionRequest placed at index 0 by
            // TimeExpense_DeleteTransactionAsync.
            IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.DeleteTransactionRequest DeleteTransactionRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.DeleteTransactionRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginTimeExpense_DeleteTransaction(DeleteTransactionRequest, callback, asyncState);
        }
        
        private object[] OnEndTimeExpense_DeleteTransaction(System.IAsyncResult result) {
            // A fault here surfaces as e.Error in TimeExpense_DeleteTransactionCompleted, not as
            // an exception to the caller of the Async method.
            IxsaRen.ProjectCost.WebSuite.DataContracts.Response retVal = ((IProjectCostService)(this)).EndTimeExpense_DeleteTransaction(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTimeExpense_DeleteTransactionCompleted(object state) {
            if ((this.TimeExpense_DeleteTransactionCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                // This is raised only when a handler is attached; otherwise the deletion's outcome
                // is not reported.
                this.TimeExpense_DeleteTransactionCompleted(this, new TimeExpense_DeleteTransactionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// This passes a null userState, so handlers cannot match overlapping deletions by
        /// UserState.
        /// </summary>
        public void TimeExpense_DeleteTransactionAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.DeleteTransactionRequest DeleteTransactionRequest) {
            this.TimeExpense_DeleteTransactionAsync(DeleteTransactionRequest, null);
        }
    }
}
