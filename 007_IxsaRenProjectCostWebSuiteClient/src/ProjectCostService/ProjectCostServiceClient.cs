namespace IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService {
    using System.Windows.Data;
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.Animation;
    using System.ComponentModel;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ProjectCostServiceClient : System.ServiceModel.ClientBase<IProjectCostService>, IProjectCostService {
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginApproval_GetCustomerListDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndApproval_GetCustomerListDelegate;
        
        private System.Threading.SendOrPostCallback onApproval_GetCustomerListCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginApproval_GetHierarchyDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndApproval_GetHierarchyDelegate;
        
        private System.Threading.SendOrPostCallback onApproval_GetHierarchyCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginApproval_GetRejectionSummaryTransactionsDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndApproval_GetRejectionSummaryTransactionsDelegate;
        
        private System.Threading.SendOrPostCallback onApproval_GetRejectionSummaryTransactionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginApproval_GetTransactionsDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndApproval_GetTransactionsDelegate;
        
        private System.Threading.SendOrPostCallback onApproval_GetTransactionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginApproval_InitializeDataDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndApproval_InitializeDataDelegate;
        
        private System.Threading.SendOrPostCallback onApproval_InitializeDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginApproval_SaveTransactionsDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndApproval_SaveTransactionsDelegate;
        
        private System.Threading.SendOrPostCallback onApproval_SaveTransactionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginChangePasswordDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndChangePasswordDelegate;
        
        private System.Threading.SendOrPostCallback onChangePasswordCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginGetAttachmentListDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndGetAttachmentListDelegate;
        
        private System.Threading.SendOrPostCallback onGetAttachmentListCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginGetAttachmentPartDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndGetAttachmentPartDelegate;
        
        private System.Threading.SendOrPostCallback onGetAttachmentPartCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginGetCompanyDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndGetCompanyDelegate;
        
        private System.Threading.SendOrPostCallback onGetCompanyCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginGetExchangeRateDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndGetExchangeRateDelegate;
        
        private System.Threading.SendOrPostCallback onGetExchangeRateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginGetPayCodeRatesDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndGetPayCodeRatesDelegate;
        
        private System.Threading.SendOrPostCallback onGetPayCodeRatesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginGetPayGroupDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndGetPayGroupDelegate;
        
        private System.Threading.SendOrPostCallback onGetPayGroupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginGetProjectsDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndGetProjectsDelegate;
        
        private System.Threading.SendOrPostCallback onGetProjectsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginGetReasonCodesDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndGetReasonCodesDelegate;
        
        private System.Threading.SendOrPostCallback onGetReasonCodesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginGetReasonMessagesDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndGetReasonMessagesDelegate;
        
        private System.Threading.SendOrPostCallback onGetReasonMessagesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginGetRecordNoteDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndGetRecordNoteDelegate;
        
        private System.Threading.SendOrPostCallback onGetRecordNoteCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginGetSessionKeyDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndGetSessionKeyDelegate;
        
        private System.Threading.SendOrPostCallback onGetSessionKeyCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginGetTasksDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndGetTasksDelegate;
        
        private System.Threading.SendOrPostCallback onGetTasksCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginGetUserDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndGetUserDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginLogClientErrorDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndLogClientErrorDelegate;
        
        private System.Threading.SendOrPostCallback onLogClientErrorCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginLogoutDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndLogoutDelegate;
        
        private System.Threading.SendOrPostCallback onLogoutCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginLoginDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndLoginDelegate;
        
        private System.Threading.SendOrPostCallback onLoginCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginPrepareReportDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndPrepareReportDelegate;
        
        private System.Threading.SendOrPostCallback onPrepareReportCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginSaveAttachmentDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndSaveAttachmentDelegate;
        
        private System.Threading.SendOrPostCallback onSaveAttachmentCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginSaveAttachmentPartDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndSaveAttachmentPartDelegate;
        
        private System.Threading.SendOrPostCallback onSaveAttachmentPartCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginSaveLastUsedCompanyDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndSaveLastUsedCompanyDelegate;
        
        private System.Threading.SendOrPostCallback onSaveLastUsedCompanyCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginSaveUserDefaultsDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndSaveUserDefaultsDelegate;
        
        private System.Threading.SendOrPostCallback onSaveUserDefaultsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginTimeExpense_ConvertOfxToStatementTransactionsDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndTimeExpense_ConvertOfxToStatementTransactionsDelegate;
        
        private System.Threading.SendOrPostCallback onTimeExpense_ConvertOfxToStatementTransactionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginTimeExpense_DeleteTransactionDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndTimeExpense_DeleteTransactionDelegate;
        
        private System.Threading.SendOrPostCallback onTimeExpense_DeleteTransactionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginTimeExpense_GetDaySummaryDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndTimeExpense_GetDaySummaryDelegate;
        
        private System.Threading.SendOrPostCallback onTimeExpense_GetDaySummaryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginTimeExpense_GetEmulateUsersDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndTimeExpense_GetEmulateUsersDelegate;
        
        private System.Threading.SendOrPostCallback onTimeExpense_GetEmulateUsersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginTimeExpense_GetMonthSummaryDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndTimeExpense_GetMonthSummaryDelegate;
        
        private System.Threading.SendOrPostCallback onTimeExpense_GetMonthSummaryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginTimeExpense_GetRejectedTransactionsDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndTimeExpense_GetRejectedTransactionsDelegate;
        
        private System.Threading.SendOrPostCallback onTimeExpense_GetRejectedTransactionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginTimeExpense_GetStatementTransactionsDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndTimeExpense_GetStatementTransactionsDelegate;
        
        private System.Threading.SendOrPostCallback onTimeExpense_GetStatementTransactionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginTimeExpense_GetSubmissionListDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndTimeExpense_GetSubmissionListDelegate;
        
        private System.Threading.SendOrPostCallback onTimeExpense_GetSubmissionListCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginTimeExpense_GetSubmissionTransactionsDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndTimeExpense_GetSubmissionTransactionsDelegate;
        
        private System.Threading.SendOrPostCallback onTimeExpense_GetSubmissionTransactionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginTimeExpense_GetTransactionDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndTimeExpense_GetTransactionDelegate;
        
        private System.Threading.SendOrPostCallback onTimeExpense_GetTransactionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginTimeExpense_GetWeekSummaryDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndTimeExpense_GetWeekSummaryDelegate;
        
        private System.Threading.SendOrPostCallback onTimeExpense_GetWeekSummaryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginTimeExpense_GetWeekSummaryAllCompaniesDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndTimeExpense_GetWeekSummaryAllCompaniesDelegate;
        
        private System.Threading.SendOrPostCallback onTimeExpense_GetWeekSummaryAllCompaniesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginTimeExpense_SaveStatementTransactionsDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndTimeExpense_SaveStatementTransactionsDelegate;
        
        private System.Threading.SendOrPostCallback onTimeExpense_SaveStatementTransactionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginTimeExpense_SaveSubmissionTransactionsDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndTimeExpense_SaveSubmissionTransactionsDelegate;
        
        private System.Threading.SendOrPostCallback onTimeExpense_SaveSubmissionTransactionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginTimeExpense_SaveTransactionDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndTimeExpense_SaveTransactionDelegate;
        
        private System.Threading.SendOrPostCallback onTimeExpense_SaveTransactionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public ProjectCostServiceClient() {
        }
        
        public ProjectCostServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ProjectCostServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProjectCostServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProjectCostServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpC" +
                            "ookieContainerBindingElement.");
                }
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<Approval_GetCustomerListCompletedEventArgs> Approval_GetCustomerListCompleted;
        
        /// <remarks/>
        public event System.EventHandler<Approval_GetHierarchyCompletedEventArgs> Approval_GetHierarchyCompleted;
        
        /// <remarks/>
        public event System.EventHandler<Approval_GetRejectionSummaryTransactionsCompletedEventArgs> Approval_GetRejectionSummaryTransactionsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<Approval_GetTransactionsCompletedEventArgs> Approval_GetTransactionsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<Approval_InitializeDataCompletedEventArgs> Approval_InitializeDataCompleted;
        
        /// <remarks/>
        public event System.EventHandler<Approval_SaveTransactionsCompletedEventArgs> Approval_SaveTransactionsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<ChangePasswordCompletedEventArgs> ChangePasswordCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetAttachmentListCompletedEventArgs> GetAttachmentListCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetAttachmentPartCompletedEventArgs> GetAttachmentPartCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetCompanyCompletedEventArgs> GetCompanyCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetExchangeRateCompletedEventArgs> GetExchangeRateCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetPayCodeRatesCompletedEventArgs> GetPayCodeRatesCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetPayGroupCompletedEventArgs> GetPayGroupCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetProjectsCompletedEventArgs> GetProjectsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetReasonCodesCompletedEventArgs> GetReasonCodesCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetReasonMessagesCompletedEventArgs> GetReasonMessagesCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetRecordNoteCompletedEventArgs> GetRecordNoteCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetSessionKeyCompletedEventArgs> GetSessionKeyCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetTasksCompletedEventArgs> GetTasksCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetUserCompletedEventArgs> GetUserCompleted;
        
        /// <remarks/>
        public event System.EventHandler<LogClientErrorCompletedEventArgs> LogClientErrorCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LogoutCompleted;
        
        /// <remarks/>
        public event System.EventHandler<LoginCompletedEventArgs> LoginCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PrepareReportCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SaveAttachmentCompletedEventArgs> SaveAttachmentCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SaveAttachmentPartCompletedEventArgs> SaveAttachmentPartCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SaveLastUsedCompanyCompletedEventArgs> SaveLastUsedCompanyCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SaveUserDefaultsCompletedEventArgs> SaveUserDefaultsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<TimeExpense_ConvertOfxToStatementTransactionsCompletedEventArgs> TimeExpense_ConvertOfxToStatementTransactionsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<TimeExpense_DeleteTransactionCompletedEventArgs> TimeExpense_DeleteTransactionCompleted;
        
        /// <remarks/>
        public event System.EventHandler<TimeExpense_GetDaySummaryCompletedEventArgs> TimeExpense_GetDaySummaryCompleted;
        
        /// <remarks/>
        public event System.EventHandler<TimeExpense_GetEmulateUsersCompletedEventArgs> TimeExpense_GetEmulateUsersCompleted;
        
        /// <remarks/>
        public event System.EventHandler<TimeExpense_GetMonthSummaryCompletedEventArgs> TimeExpense_GetMonthSummaryCompleted;
        
        /// <remarks/>
        public event System.EventHandler<TimeExpense_GetRejectedTransactionsCompletedEventArgs> TimeExpense_GetRejectedTransactionsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<TimeExpense_GetStatementTransactionsCompletedEventArgs> TimeExpense_GetStatementTransactionsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<TimeExpense_GetSubmissionListCompletedEventArgs> TimeExpense_GetSubmissionListCompleted;
        
        /// <remarks/>
        public event System.EventHandler<TimeExpense_GetSubmissionTransactionsCompletedEventArgs> TimeExpense_GetSubmissionTransactionsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<TimeExpense_GetTransactionCompletedEventArgs> TimeExpense_GetTransactionCompleted;
        
        /// <remarks/>
        public event System.EventHandler<TimeExpense_GetWeekSummaryCompletedEventArgs> TimeExpense_GetWeekSummaryCompleted;
        
        /// <remarks/>
        public event System.EventHandler<TimeExpense_GetWeekSummaryAllCompaniesCompletedEventArgs> TimeExpense_GetWeekSummaryAllCompaniesCompleted;
        
        /// <remarks/>
        public event System.EventHandler<TimeExpense_SaveStatementTransactionsCompletedEventArgs> TimeExpense_SaveStatementTransactionsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<TimeExpense_SaveSubmissionTransactionsCompletedEventArgs> TimeExpense_SaveSubmissionTransactionsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<TimeExpense_SaveTransactionCompletedEventArgs> TimeExpense_SaveTransactionCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginApproval_GetCustomerList(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetCustomerListRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginApproval_GetCustomerList(GetCustomerListRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetCustomerListResponse IProjectCostService.EndApproval_GetCustomerList(System.IAsyncResult result) {
            return base.Channel.EndApproval_GetCustomerList(result);
        }
        
        private System.IAsyncResult OnBeginApproval_GetCustomerList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetCustomerListRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Request)(inValues[0]));
            return ((IProjectCostService)(this)).BeginApproval_GetCustomerList(GetCustomerListRequest, callback, asyncState);
        }
        
        private object[] OnEndApproval_GetCustomerList(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetCustomerListResponse retVal = ((IProjectCostService)(this)).EndApproval_GetCustomerList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnApproval_GetCustomerListCompleted(object state) {
            if ((this.Approval_GetCustomerListCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.Approval_GetCustomerListCompleted(this, new Approval_GetCustomerListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void Approval_GetCustomerListAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetCustomerListRequest) {
            this.Approval_GetCustomerListAsync(GetCustomerListRequest, null);
        }
        
        /// <remarks/>
        public void Approval_GetCustomerListAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetCustomerListRequest, object userState) {
            if ((this.onBeginApproval_GetCustomerListDelegate == null)) {
                this.onBeginApproval_GetCustomerListDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginApproval_GetCustomerList);
            }
            if ((this.onEndApproval_GetCustomerListDelegate == null)) {
                this.onEndApproval_GetCustomerListDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndApproval_GetCustomerList);
            }
            if ((this.onApproval_GetCustomerListCompletedDelegate == null)) {
                this.onApproval_GetCustomerListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnApproval_GetCustomerListCompleted);
            }
            base.InvokeAsync(this.onBeginApproval_GetCustomerListDelegate, new object[] {
                        GetCustomerListRequest}, this.onEndApproval_GetCustomerListDelegate, this.onApproval_GetCustomerListCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginApproval_GetHierarchy(IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetHierarchyRequest GetHierarchyRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginApproval_GetHierarchy(GetHierarchyRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetHierarchyResponse IProjectCostService.EndApproval_GetHierarchy(System.IAsyncResult result) {
            return base.Channel.EndApproval_GetHierarchy(result);
        }
        
        private System.IAsyncResult OnBeginApproval_GetHierarchy(object[] inValues, System.AsyncCallback callback, object asyncState) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetHierarchyRequest GetHierarchyRequest = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetHierarchyRequest)(inValues[0]));
            return ((IProjectCostService)(this)).BeginApproval_GetHierarchy(GetHierarchyRequest, callback, asyncState);
        }
        
        private object[] OnEndApproval_GetHierarchy(System.IAsyncResult result) {
            IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetHierarchyResponse retVal = ((IProjectCostService)(this)).EndApproval_GetHierarchy(result);
            return new object[] {
                    retVal};
        }
        
        private void OnApproval_GetHierarchyCompleted(object state) {
            if ((this.Approval_GetHierarchyCompleted != null)) {
                System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProjectCostService>.InvokeAsyncCompletedEventArgs)(state));
                this.Approval_GetHierarchyCompleted(this, new Approval_GetHierarchyCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void Approval_GetHierarchyAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetHierarchyRequest GetHierarchyRequest) {
            this.Approval_GetHierarchyAsync(GetHierarchyRequest, null);
        }
        
        /// <remarks/>
        public void Approval_GetHierarchyAsync(IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetHierarchyRequest GetHierarchyRequest, object userState) {
            if ((this.onBeginApproval_GetHierarchyDelegate == null)) {
                this.onBeginApproval_GetHierarchyDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.BeginOperationDelegate(this.OnBeginApproval_GetHierarchy);
            }
            if ((this.onEndApproval_GetHierarchyDelegate == null)) {
                this.onEndApproval_GetHierarchyDelegate = new System.ServiceModel.ClientBase<IProjectCostService>.EndOperationDelegate(this.OnEndApproval_GetHierarchy);
            }
            if ((this.onApproval_GetHierarchyCompletedDelegate == null)) {
                this.onApproval_GetHierarchyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnApproval_GetHierarchyCompleted);
            }
            base.InvokeAsync(this.onBeginApproval_GetHierarchyDelegate, new object[] {
                        GetHierarchyRequest}, this.onEndApproval_GetHierarchyDelegate, this.onApproval_GetHierarchyCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IProjectCostService.BeginApproval_GetRejectionSummaryTransactions(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetRejectionSummaryTransactionsRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginApproval_GetRejectionSummaryTransactions(GetRejectionSummaryTransactionsRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetRejectionSummaryTransactionsResponse IProjectCostService.EndApproval_GetRejectionSummaryTransactions(System.IAsyncResult result) {
            return base.Channel.EndApproval_GetRejectionSummaryTransactions(result);
        }
    }
}
