namespace IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService {
    // The async service contract, its channel and the completed-event arguments of the generated proxy,
    // written from the proxy's client and channel code (ProjectCostServiceClient*.cs); the contract
    // namespace and operation names are those of the server's IProjectCostService (011).

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://timeledger.example/WebSuite/Service/2015/02", ConfigurationName="ProjectCostService.IProjectCostService")]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IxsaRen.ProjectCost.WebSuite.DataContracts.SessionContext))]
    public interface IProjectCostService {

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/Approval_GetCustomerList", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/Approval_GetCustomerListResponse")]
        System.IAsyncResult BeginApproval_GetCustomerList([System.ServiceModel.MessageParameterAttribute(Name="GetCustomerListRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetCustomerListRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetCustomerListResponse EndApproval_GetCustomerList(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/Approval_GetHierarchy", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/Approval_GetHierarchyResponse")]
        System.IAsyncResult BeginApproval_GetHierarchy([System.ServiceModel.MessageParameterAttribute(Name="GetHierarchyRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetHierarchyRequest GetHierarchyRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetHierarchyResponse EndApproval_GetHierarchy(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/Approval_GetRejectionSummaryTransactions", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/Approval_GetRejectionSummaryTransactionsResponse")]
        System.IAsyncResult BeginApproval_GetRejectionSummaryTransactions([System.ServiceModel.MessageParameterAttribute(Name="GetRejectionSummaryTransactionsRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetRejectionSummaryTransactionsRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetRejectionSummaryTransactionsResponse EndApproval_GetRejectionSummaryTransactions(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/Approval_GetTransactions", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/Approval_GetTransactionsResponse")]
        System.IAsyncResult BeginApproval_GetTransactions([System.ServiceModel.MessageParameterAttribute(Name="GetTransactionsRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetTransactionsRequest GetTransactionsRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetTransactionsResponse EndApproval_GetTransactions(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/Approval_InitializeData", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/Approval_InitializeDataResponse")]
        System.IAsyncResult BeginApproval_InitializeData([System.ServiceModel.MessageParameterAttribute(Name="InitializeDataRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.Request InitializeDataRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.Response EndApproval_InitializeData(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/Approval_SaveTransactions", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/Approval_SaveTransactionsResponse")]
        System.IAsyncResult BeginApproval_SaveTransactions([System.ServiceModel.MessageParameterAttribute(Name="SaveTransactionsRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.SaveTransactionsRequest SaveTransactionsRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.SaveTransactionsResponse EndApproval_SaveTransactions(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/ChangePassword", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/ChangePasswordResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IxsaRen.ProjectCost.WebSuite.DataContracts.ChangePasswordRequest))]
        System.IAsyncResult BeginChangePassword([System.ServiceModel.MessageParameterAttribute(Name="ChangePasswordRequest")] object ChangePasswordRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.Response EndChangePassword(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetAttachmentList", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetAttachmentListResponse")]
        System.IAsyncResult BeginGetAttachmentList([System.ServiceModel.MessageParameterAttribute(Name="GetAttachmentListRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentListRequest GetAttachmentListRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentListResponse EndGetAttachmentList(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetAttachmentPart", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetAttachmentPartResponse")]
        System.IAsyncResult BeginGetAttachmentPart([System.ServiceModel.MessageParameterAttribute(Name="GetAttachmentPartRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentPartRequest GetAttachmentPartRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentPartResponse EndGetAttachmentPart(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetCompany", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetCompanyResponse")]
        System.IAsyncResult BeginGetCompany([System.ServiceModel.MessageParameterAttribute(Name="GetCompanyRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetCompanyRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.GetCompanyResponse EndGetCompany(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetExchangeRate", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetExchangeRateResponse")]
        System.IAsyncResult BeginGetExchangeRate([System.ServiceModel.MessageParameterAttribute(Name="GetExchangeRateRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.GetExchangeRateRequest GetExchangeRateRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.GetExchangeRateResponse EndGetExchangeRate(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetPayCodeRates", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetPayCodeRatesResponse")]
        System.IAsyncResult BeginGetPayCodeRates([System.ServiceModel.MessageParameterAttribute(Name="GetPayCodeRatesRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayCodeRatesRequest GetPayCodeRatesRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayCodeRatesResponse EndGetPayCodeRates(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetPayGroup", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetPayGroupResponse")]
        System.IAsyncResult BeginGetPayGroup([System.ServiceModel.MessageParameterAttribute(Name="GetPayGroupRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayGroupRequest GetPayGroupRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayGroupResponse EndGetPayGroup(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetProjects", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetProjectsResponse")]
        System.IAsyncResult BeginGetProjects([System.ServiceModel.MessageParameterAttribute(Name="GetProjectsRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetProjectsRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.GetProjectsResponse EndGetProjects(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetReasonCodes", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetReasonCodesResponse")]
        System.IAsyncResult BeginGetReasonCodes([System.ServiceModel.MessageParameterAttribute(Name="GetReasonCodesRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetReasonCodesRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonCodesResponse EndGetReasonCodes(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetReasonMessages", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetReasonMessagesResponse")]
        System.IAsyncResult BeginGetReasonMessages([System.ServiceModel.MessageParameterAttribute(Name="GetReasonMessagesRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonMessagesRequest GetReasonMessagesRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonMessagesResponse EndGetReasonMessages(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetRecordNote", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetRecordNoteResponse")]
        System.IAsyncResult BeginGetRecordNote([System.ServiceModel.MessageParameterAttribute(Name="GetRecordNoteRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.GetRecordNoteRequest GetRecordNoteRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.GetRecordNoteResponse EndGetRecordNote(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetSessionKey", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetSessionKeyResponse")]
        System.IAsyncResult BeginGetSessionKey(System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.GetSessionKeyResponse EndGetSessionKey(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetTasks", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetTasksResponse")]
        System.IAsyncResult BeginGetTasks([System.ServiceModel.MessageParameterAttribute(Name="GetTasksRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.GetTasksRequest GetTasksRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.GetTasksResponse EndGetTasks(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetUser", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/GetUserResponse")]
        System.IAsyncResult BeginGetUser([System.ServiceModel.MessageParameterAttribute(Name="GetUserRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetUserRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.GetUserResponse EndGetUser(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/LogClientError", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/LogClientErrorResponse")]
        System.IAsyncResult BeginLogClientError([System.ServiceModel.MessageParameterAttribute(Name="LogClientErrorRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.LogClientErrorRequest LogClientErrorRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.LogClientErrorResponse EndLogClientError(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/Logout", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/LogoutResponse")]
        System.IAsyncResult BeginLogout(System.AsyncCallback callback, object asyncState);

        void EndLogout(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/Login", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/LoginResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(IxsaRen.ProjectCost.WebSuite.DataContracts.LoginRequest))]
        System.IAsyncResult BeginLogin([System.ServiceModel.MessageParameterAttribute(Name="LoginRequest")] object LoginRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.LoginResponse EndLogin(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/PrepareReport", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/PrepareReportResponse")]
        System.IAsyncResult BeginPrepareReport([System.ServiceModel.MessageParameterAttribute(Name="PrepareReportRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.Request PrepareReportRequest, System.AsyncCallback callback, object asyncState);

        void EndPrepareReport(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/SaveAttachment", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/SaveAttachmentResponse")]
        System.IAsyncResult BeginSaveAttachment([System.ServiceModel.MessageParameterAttribute(Name="SaveAttachmentRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.SaveAttachmentRequest SaveAttachmentRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.Response EndSaveAttachment(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/SaveAttachmentPart", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/SaveAttachmentPartResponse")]
        System.IAsyncResult BeginSaveAttachmentPart([System.ServiceModel.MessageParameterAttribute(Name="SaveAttachmentPartRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.SaveAttachmentPartRequest SaveAttachmentPartRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.Response EndSaveAttachmentPart(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/SaveLastUsedCompany", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/SaveLastUsedCompanyResponse")]
        System.IAsyncResult BeginSaveLastUsedCompany([System.ServiceModel.MessageParameterAttribute(Name="SaveLastUsedCompanyRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.Request SaveLastUsedCompanyRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.Response EndSaveLastUsedCompany(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/SaveUserDefaults", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/SaveUserDefaultsResponse")]
        System.IAsyncResult BeginSaveUserDefaults([System.ServiceModel.MessageParameterAttribute(Name="SaveUserDefaultsRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.SaveUserDefaultsRequest SaveUserDefaultsRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.Response EndSaveUserDefaults(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_ConvertOfxToStatementTransactions", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_ConvertOfxToStatementTransactionsResponse")]
        System.IAsyncResult BeginTimeExpense_ConvertOfxToStatementTransactions([System.ServiceModel.MessageParameterAttribute(Name="ConvertOfxToStatementTransactionsRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.ConvertOfxToStatementTransactionsRequest ConvertOfxToStatementTransactionsRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetStatementTransactionsResponse EndTimeExpense_ConvertOfxToStatementTransactions(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_DeleteTransaction", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_DeleteTransactionResponse")]
        System.IAsyncResult BeginTimeExpense_DeleteTransaction([System.ServiceModel.MessageParameterAttribute(Name="DeleteTransactionRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.DeleteTransactionRequest DeleteTransactionRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.Response EndTimeExpense_DeleteTransaction(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetDaySummary", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetDaySummaryResponse")]
        System.IAsyncResult BeginTimeExpense_GetDaySummary([System.ServiceModel.MessageParameterAttribute(Name="GetDaySummaryRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetDaySummaryRequest GetDaySummaryRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetDaySummaryResponse EndTimeExpense_GetDaySummary(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetEmulateUsers", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetEmulateUsersResponse")]
        System.IAsyncResult BeginTimeExpense_GetEmulateUsers([System.ServiceModel.MessageParameterAttribute(Name="GetEmulateUsersRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetEmulateUsersRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetEmulateUsersResponse EndTimeExpense_GetEmulateUsers(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetMonthSummary", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetMonthSummaryResponse")]
        System.IAsyncResult BeginTimeExpense_GetMonthSummary([System.ServiceModel.MessageParameterAttribute(Name="GetMonthSummaryRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetMonthSummaryRequest GetMonthSummaryRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetMonthSummaryResponse EndTimeExpense_GetMonthSummary(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetRejectedTransactions", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetRejectedTransactionsResponse")]
        System.IAsyncResult BeginTimeExpense_GetRejectedTransactions([System.ServiceModel.MessageParameterAttribute(Name="GetRejectedTransactionsRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetRejectedTransactionsRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetRejectedTransactionsResponse EndTimeExpense_GetRejectedTransactions(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetStatementTransactions", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetStatementTransactionsResponse")]
        System.IAsyncResult BeginTimeExpense_GetStatementTransactions([System.ServiceModel.MessageParameterAttribute(Name="GetStatementTransactionsRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetStatementTransactionsRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetStatementTransactionsResponse EndTimeExpense_GetStatementTransactions(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetSubmissionList", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetSubmissionListResponse")]
        System.IAsyncResult BeginTimeExpense_GetSubmissionList([System.ServiceModel.MessageParameterAttribute(Name="GetSubmissionListRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionListRequest GetSubmissionListRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionListResponse EndTimeExpense_GetSubmissionList(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetSubmissionTransactions", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetSubmissionTransactionsResponse")]
        System.IAsyncResult BeginTimeExpense_GetSubmissionTransactions([System.ServiceModel.MessageParameterAttribute(Name="GetSubmissionTransactionsRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionTransactionsRequest GetSubmissionTransactionsRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionTransactionsResponse EndTimeExpense_GetSubmissionTransactions(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetTransaction", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetTransactionResponse")]
        System.IAsyncResult BeginTimeExpense_GetTransaction([System.ServiceModel.MessageParameterAttribute(Name="GetTransactionRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetTransactionRequest GetTransactionRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetTransactionResponse EndTimeExpense_GetTransaction(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetWeekSummary", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetWeekSummaryResponse")]
        System.IAsyncResult BeginTimeExpense_GetWeekSummary([System.ServiceModel.MessageParameterAttribute(Name="GetWeekSummaryRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryRequest GetWeekSummaryRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryResponse EndTimeExpense_GetWeekSummary(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetWeekSummaryAllCompanies", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_GetWeekSummaryAllCompaniesResponse")]
        System.IAsyncResult BeginTimeExpense_GetWeekSummaryAllCompanies([System.ServiceModel.MessageParameterAttribute(Name="GetWeekSummaryAllCompaniesRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryRequest GetWeekSummaryAllCompaniesRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryAllCompaniesResponse EndTimeExpense_GetWeekSummaryAllCompanies(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_SaveStatementTransactions", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_SaveStatementTransactionsResponse")]
        System.IAsyncResult BeginTimeExpense_SaveStatementTransactions([System.ServiceModel.MessageParameterAttribute(Name="SaveStatementTransactionsRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveStatementTransactionsRequest SaveStatementTransactionsRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.Response EndTimeExpense_SaveStatementTransactions(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_SaveSubmissionTransactions", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_SaveSubmissionTransactionsResponse")]
        System.IAsyncResult BeginTimeExpense_SaveSubmissionTransactions([System.ServiceModel.MessageParameterAttribute(Name="SaveSubmissionTransactionsRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveSubmissionTransactionsRequest SaveSubmissionTransactionsRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.Response EndTimeExpense_SaveSubmissionTransactions(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_SaveTransaction", ReplyAction="http://timeledger.example/WebSuite/Service/2015/02/IProjectCostService/TimeExpense_SaveTransactionResponse")]
        System.IAsyncResult BeginTimeExpense_SaveTransaction([System.ServiceModel.MessageParameterAttribute(Name="SaveTransactionRequest")] IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveTransactionRequest SaveTransactionRequest, System.AsyncCallback callback, object asyncState);

        IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveTransactionResponse EndTimeExpense_SaveTransaction(System.IAsyncResult result);

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IProjectCostServiceChannel : IProjectCostService, System.ServiceModel.IClientChannel {
    }


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class Approval_GetCustomerListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public Approval_GetCustomerListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetCustomerListResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetCustomerListResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class Approval_GetHierarchyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public Approval_GetHierarchyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetHierarchyResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetHierarchyResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class Approval_GetRejectionSummaryTransactionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public Approval_GetRejectionSummaryTransactionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetRejectionSummaryTransactionsResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetRejectionSummaryTransactionsResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class Approval_GetTransactionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public Approval_GetTransactionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetTransactionsResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetTransactionsResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class Approval_InitializeDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public Approval_InitializeDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.Response Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.Response)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class Approval_SaveTransactionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public Approval_SaveTransactionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.SaveTransactionsResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.SaveTransactionsResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ChangePasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public ChangePasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.Response Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.Response)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetAttachmentListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetAttachmentListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentListResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentListResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetAttachmentPartCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetAttachmentPartCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentPartResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentPartResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetCompanyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetCompanyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.GetCompanyResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetCompanyResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetExchangeRateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetExchangeRateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.GetExchangeRateResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetExchangeRateResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetPayCodeRatesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetPayCodeRatesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayCodeRatesResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayCodeRatesResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetPayGroupCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetPayGroupCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayGroupResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayGroupResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetProjectsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetProjectsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.GetProjectsResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetProjectsResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetReasonCodesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetReasonCodesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonCodesResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonCodesResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetReasonMessagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetReasonMessagesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonMessagesResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonMessagesResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetRecordNoteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetRecordNoteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.GetRecordNoteResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetRecordNoteResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetSessionKeyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetSessionKeyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.GetSessionKeyResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetSessionKeyResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetTasksCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetTasksCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.GetTasksResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetTasksResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.GetUserResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetUserResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class LogClientErrorCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public LogClientErrorCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.LogClientErrorResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.LogClientErrorResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class LoginCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public LoginCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.LoginResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.LoginResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SaveAttachmentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SaveAttachmentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.Response Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.Response)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SaveAttachmentPartCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SaveAttachmentPartCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.Response Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.Response)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SaveLastUsedCompanyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SaveLastUsedCompanyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.Response Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.Response)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SaveUserDefaultsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SaveUserDefaultsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.Response Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.Response)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TimeExpense_ConvertOfxToStatementTransactionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public TimeExpense_ConvertOfxToStatementTransactionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetStatementTransactionsResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetStatementTransactionsResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TimeExpense_DeleteTransactionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public TimeExpense_DeleteTransactionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.Response Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.Response)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TimeExpense_GetDaySummaryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public TimeExpense_GetDaySummaryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetDaySummaryResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetDaySummaryResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TimeExpense_GetEmulateUsersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public TimeExpense_GetEmulateUsersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetEmulateUsersResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetEmulateUsersResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TimeExpense_GetMonthSummaryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public TimeExpense_GetMonthSummaryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetMonthSummaryResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetMonthSummaryResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TimeExpense_GetRejectedTransactionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public TimeExpense_GetRejectedTransactionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetRejectedTransactionsResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetRejectedTransactionsResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TimeExpense_GetStatementTransactionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public TimeExpense_GetStatementTransactionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetStatementTransactionsResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetStatementTransactionsResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TimeExpense_GetSubmissionListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public TimeExpense_GetSubmissionListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionListResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionListResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TimeExpense_GetSubmissionTransactionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public TimeExpense_GetSubmissionTransactionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionTransactionsResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionTransactionsResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TimeExpense_GetTransactionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public TimeExpense_GetTransactionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetTransactionResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetTransactionResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TimeExpense_GetWeekSummaryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public TimeExpense_GetWeekSummaryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TimeExpense_GetWeekSummaryAllCompaniesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public TimeExpense_GetWeekSummaryAllCompaniesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryAllCompaniesResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryAllCompaniesResponse)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TimeExpense_SaveStatementTransactionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public TimeExpense_SaveStatementTransactionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.Response Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.Response)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TimeExpense_SaveSubmissionTransactionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public TimeExpense_SaveSubmissionTransactionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.Response Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.Response)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TimeExpense_SaveTransactionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public TimeExpense_SaveTransactionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveTransactionResponse Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.SaveTransactionResponse)(this.results[0]));
            }
        }
    }
}
