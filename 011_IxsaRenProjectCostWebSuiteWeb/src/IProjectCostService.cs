/*
 * Declares the WCF service contract that web suite clients call: each method is an operation, and
 * its method name, MessageParameter Name and return type together fix the message format. Renaming
 * a method, changing a MessageParameter Name or changing the contract Namespace therefore changes
 * what existing clients must send. Every operation declares UnexpectedFault, so a failure can
 * reach the client as a typed SOAP fault. Many operations reuse the base Request or Response types
 * instead of dedicated ones. SessionContext is a known type for the whole contract, while Login
 * and ChangePassword add their own request types per operation.
 */
using System.ServiceModel;
using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    /// <summary>
    /// This is the service contract for the WebSuite service
    /// </summary>
    [ServiceContract(Namespace = "http://timeledger.example/WebSuite/Service/2015/02")]
    [ServiceKnownType(typeof(DataContracts.SessionContext))]
    public interface IProjectCostService
    {
        /// <summary>
        /// Gets the list of approval manager's customers
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.Approval.GetCustomerListResponse Approval_GetCustomerList([MessageParameter(Name = "GetCustomerListRequest")] DataContracts.Request getCustomerListRequest);

        /// <summary>
        /// Get the approval hierarchy
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.Approval.GetHierarchyResponse Approval_GetHierarchy([MessageParameter(Name = "GetHierarchyRequest")] DataContracts.Approval.GetHierarchyRequest getHierarchyRequest);

        /// <summary>
        /// Gets the list of locked transactions rejected by the current user
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.Approval.GetRejectionSummaryTransactionsResponse Approval_GetRejectionSummaryTransactions([MessageParameter(Name = "GetRejectionSummaryTransactionsRequest")] DataContracts.Request getRejectionSummaryTransactionsRequest);

        /// <summary>
        /// Gets the transactions for approval
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.Approval.GetTransactionsResponse Approval_GetTransactions([MessageParameter(Name = "GetTransactionsRequest")] DataContracts.Approval.GetTransactionsRequest getTransactionsRequest);

        /// <summary>
        /// Initializes the data 
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.Response Approval_InitializeData([MessageParameter(Name = "InitializeDataRequest")] DataContracts.Request initializeDataRequest);

        /// <summary>
        /// Saves approved or rejected transactions to ProjectCost
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.Approval.SaveTransactionsResponse Approval_SaveTransactions([MessageParameter(Name = "SaveTransactionsRequest")] DataContracts.Approval.SaveTransactionsRequest saveTransactionsRequest);

        /// <summary>
        /// Changes the authenticated user's password to the new password
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        [ServiceKnownType(typeof(DataContracts.ChangePasswordRequest))]
        DataContracts.Response ChangePassword([MessageParameter(Name = "ChangePasswordRequest")] object changePasswordRequest);

        /// <summary>
        /// Get a list of attachments with lower and upper index
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.GetAttachmentListResponse GetAttachmentList([MessageParameter(Name = "GetAttachmentListRequest")] DataContracts.GetAttachmentListRequest getAttachmentListRequest);

        /// <summary>
        /// Gets the attachment in a series of parts.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.GetAttachmentPartResponse GetAttachmentPart([MessageParameter(Name = "GetAttachmentPartRequest")] DataContracts.GetAttachmentPartRequest getAttachmentPartRequest);

        /// <summary>
        /// Gets company information
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.GetCompanyResponse GetCompany([MessageParameter(Name = "GetCompanyRequest")] DataContracts.Request getCompanyRequest);

        /// <summary>
        /// Gets the exchange rate for a given currency and work period
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.GetExchangeRateResponse GetExchangeRate([MessageParameter(Name = "GetExchangeRateRequest")] DataContracts.GetExchangeRateRequest getExchangeRateRequest);

        /// <summary>
        /// Gets the list of pay codes and their associated hourly rates
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.GetPayCodeRatesResponse GetPayCodeRates([MessageParameter(Name = "GetPayCodeRatesRequest")] DataContracts.GetPayCodeRatesRequest getPayCodeRatesRequest);

        /// <summary>
        /// Reads pay group data through a dedicated GetPayGroupRequest. The MessageParameter Name,
        /// not the C# parameter name, is the element name clients put on the wire.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.GetPayGroupResponse GetPayGroup([MessageParameter(Name = "GetPayGroupRequest")] DataContracts.GetPayGroupRequest getPayGroupRequest);

        /// <summary>
        /// Takes the shared base Request rather than a dedicated request type, so the only input is
        /// what that base type carries.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.GetProjectsResponse GetProjects([MessageParameter(Name = "GetProjectsRequest")] DataContracts.Request getProjectsRequest);

        /// <summary>
        /// Like GetProjects, this takes only the base Request; GetReasonMessages below is the
        /// variant with its own request type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.GetReasonCodesResponse GetReasonCodes([MessageParameter(Name = "GetReasonCodesRequest")] DataContracts.Request getReasonCodesRequest);

        /// <summary>
        /// Uses a dedicated GetReasonMessagesRequest, so it carries more input than GetReasonCodes,
        /// which accepts only the base Request.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.GetReasonMessagesResponse GetReasonMessages([MessageParameter(Name = "GetReasonMessagesRequest")] DataContracts.GetReasonMessagesRequest getReasonMessagesRequest);

        /// <summary>
        /// Fetches a record note through its own request and response pair, with UnexpectedFault as
        /// the only declared fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.GetRecordNoteResponse GetRecordNote([MessageParameter(Name = "GetRecordNoteRequest")] DataContracts.GetRecordNoteRequest getRecordNoteRequest);

        /// <summary>
        /// Gets the session key for a user
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.GetSessionKeyResponse GetSessionKey();

        /// <summary>
        /// Task lookup takes a dedicated GetTasksRequest, unlike GetProjects, which takes just the
        /// base Request.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.GetTasksResponse GetTasks([MessageParameter(Name = "GetTasksRequest")] DataContracts.GetTasksRequest getTasksRequest);

        /// <summary>
        /// Takes only the base Request and returns a GetUserResponse, so any selection must come
        /// from fields on that base type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.GetUserResponse GetUser([MessageParameter(Name = "GetUserRequest")] DataContracts.Request getUserRequest);

        /// <summary>
        /// Lets the client send its own error report to the service; even this call declares
        /// UnexpectedFault, so logging can itself fail with a fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.LogClientErrorResponse LogClientError([MessageParameter(Name = "LogClientErrorRequest")] DataContracts.LogClientErrorRequest logClientErrorRequest);

        /// <summary>
        /// Current user logout
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        void Logout();

        /// <summary>
        /// The parameter is typed as object, so DataContractSerializer can only deserialize a
        /// LoginRequest because the ServiceKnownType below lists it. A body of any other unlisted
        /// type fails before the method runs.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        [ServiceKnownType(typeof(DataContracts.LoginRequest))]
        DataContracts.LoginResponse Login([MessageParameter(Name = "LoginRequest")] object loginRequest);

        /// <summary>
        /// Returns void but is not marked one-way, so the client still waits for a reply message
        /// and can still receive an UnexpectedFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        void PrepareReport([MessageParameter(Name = "PrepareReportRequest")] DataContracts.Request prepareReportRequest);

        /// <summary>
        /// SaveAttachment
        /// </summary>
        /// <param name="saveAttachmentRequest">The save attachment request.</param>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.Response SaveAttachment([MessageParameter(Name = "SaveAttachmentRequest")] DataContracts.SaveAttachmentRequest saveAttachmentRequest);

        /// <summary>
        /// Part-wise upload that returns only the base Response, so no part-specific data comes
        /// back to the caller.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.Response SaveAttachmentPart([MessageParameter(Name = "SaveAttachmentPartRequest")] DataContracts.SaveAttachmentPartRequest saveAttachmentPartRequest);

        /// <summary>
        /// Takes the base Request and returns the base Response, so the company to save must come
        /// from fields on those shared types.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.Response SaveLastUsedCompany([MessageParameter(Name = "SaveLastUsedCompanyRequest")] DataContracts.Request saveLastUsedCompanyRequest);

        /// <summary>
        /// Uses a dedicated SaveUserDefaultsRequest but returns only the base Response.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.Response SaveUserDefaults([MessageParameter(Name = "SaveUserDefaultsRequest")] DataContracts.SaveUserDefaultsRequest saveUserDefaultsRequest);

        /// <summary>
        /// Returns GetStatementTransactionsResponse, the same type as
        /// TimeExpense_GetStatementTransactions, so clients can handle converted and stored
        /// statement transactions with the same code.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.TimeExpense.GetStatementTransactionsResponse TimeExpense_ConvertOfxToStatementTransactions([MessageParameter(Name = "ConvertOfxToStatementTransactionsRequest")] DataContracts.TimeExpense.ConvertOfxToStatementTransactionsRequest convertOfxToStatementTransactionsRequest);

        /// <summary>
        /// Deletion returns only the base Response; there is no dedicated delete response type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.Response TimeExpense_DeleteTransaction([MessageParameter(Name = "DeleteTransactionRequest")] DataContracts.TimeExpense.DeleteTransactionRequest deleteTransactionRequest);

        /// <summary>
        /// Day summary uses its own request and response types; the week and month summaries below
        /// follow the same pattern.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.TimeExpense.GetDaySummaryResponse TimeExpense_GetDaySummary([MessageParameter(Name = "GetDaySummaryRequest")] DataContracts.TimeExpense.GetDaySummaryRequest getDaySummaryRequest);

        /// <summary>
        /// Takes only the base Request, so the list it returns cannot be filtered by any
        /// operation-specific field.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.TimeExpense.GetEmulateUsersResponse TimeExpense_GetEmulateUsers([MessageParameter(Name = "GetEmulateUsersRequest")] DataContracts.Request getEmulateUsersRequest);

        /// <summary>
        /// Month-level counterpart of TimeExpense_GetDaySummary, with its own request and response
        /// types.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.TimeExpense.GetMonthSummaryResponse TimeExpense_GetMonthSummary([MessageParameter(Name = "GetMonthSummaryRequest")] DataContracts.TimeExpense.GetMonthSummaryRequest getMonthSummaryRequest);

        /// <summary>
        /// Takes only the base Request, so which rejected transactions come back cannot be narrowed
        /// by request fields of its own.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.TimeExpense.GetRejectedTransactionsResponse TimeExpense_GetRejectedTransactions([MessageParameter(Name = "GetRejectedTransactionsRequest")] DataContracts.Request getRejectedTransactionsRequest);

        /// <summary>
        /// Shares its response type with TimeExpense_ConvertOfxToStatementTransactions but takes
        /// just the base Request.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.TimeExpense.GetStatementTransactionsResponse TimeExpense_GetStatementTransactions([MessageParameter(Name = "GetStatementTransactionsRequest")] DataContracts.Request getStatementTransactionsRequest);

        /// <summary>
        /// Submission list lookup with dedicated request and response types.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.TimeExpense.GetSubmissionListResponse TimeExpense_GetSubmissionList([MessageParameter(Name = "GetSubmissionListRequest")] DataContracts.TimeExpense.GetSubmissionListRequest getSubmissionListRequest);

        /// <summary>
        /// Reads the transactions of a submission; its save counterpart is
        /// TimeExpense_SaveSubmissionTransactions.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.TimeExpense.GetSubmissionTransactionsResponse TimeExpense_GetSubmissionTransactions([MessageParameter(Name = "GetSubmissionTransactionsRequest")] DataContracts.TimeExpense.GetSubmissionTransactionsRequest getSubmissionTransactionsRequest);

        /// <summary>
        /// Single-transaction read whose request and response are paired with
        /// TimeExpense_SaveTransaction.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.TimeExpense.GetTransactionResponse TimeExpense_GetTransaction([MessageParameter(Name = "GetTransactionRequest")] DataContracts.TimeExpense.GetTransactionRequest getTransactionRequest);

        /// <summary>
        /// Gets the weekly summary
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.TimeExpense.GetWeekSummaryResponse TimeExpense_GetWeekSummary([MessageParameter(Name = "GetWeekSummaryRequest")] DataContracts.TimeExpense.GetWeekSummaryRequest getWeekSummaryRequest);

        /// <summary>
        /// Gets the weekly summary for all companies
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.TimeExpense.GetWeekSummaryAllCompaniesResponse TimeExpense_GetWeekSummaryAllCompanies([MessageParameter(Name = "GetWeekSummaryAllCompaniesRequest")] DataContracts.TimeExpense.GetWeekSummaryRequest getWeekSummaryAllCompaniesRequest);

        /// <summary>
        /// Saving statement transactions returns only the base Response, unlike
        /// TimeExpense_SaveTransaction, which has its own response type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.Response TimeExpense_SaveStatementTransactions([MessageParameter(Name = "SaveStatementTransactionsRequest")] DataContracts.TimeExpense.SaveStatementTransactionsRequest saveStatementTransactionsRequest);

        /// <summary>
        /// Returns only the base Response; results beyond success or an UnexpectedFault must be
        /// read back with TimeExpense_GetSubmissionTransactions.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.Response TimeExpense_SaveSubmissionTransactions([MessageParameter(Name = "SaveSubmissionTransactionsRequest")] DataContracts.TimeExpense.SaveSubmissionTransactionsRequest saveSubmissionTransactionsRequest);

        /// <summary>
        /// The only TimeExpense save operation with a dedicated response type,
        /// SaveTransactionResponse.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnexpectedFault))]
        DataContracts.TimeExpense.SaveTransactionResponse TimeExpense_SaveTransaction([MessageParameter(Name = "SaveTransactionRequest")] DataContracts.TimeExpense.SaveTransactionRequest saveTransactionRequest);
    }
}
