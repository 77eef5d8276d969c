/*
 * Implements the asynchronous half of the project cost service contract on a WCF client channel,
 * turning each Begin/End pair into calls on ChannelBase's BeginInvoke and EndInvoke, keyed by the
 * operation's name as a string. A Begin method packs its request object, or nothing, into an
 * argument array, starts the call and returns an IAsyncResult. The caller later passes that same
 * IAsyncResult to the End method of the same name, which completes the call through EndInvoke and
 * casts the returned object to the operation's response type. The channel class declares no
 * fields; the state of calls in flight lives in the base ChannelBase and in the IAsyncResult
 * objects it hands out.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client.ProjectCostService {
    
    
    public partial class ProjectCostServiceClient : System.ServiceModel.ClientBase<IProjectCostService>, IProjectCostService {
        
        private partial class ProjectCostServiceClientChannel : System.ServiceModel.ClientBase<IProjectCostService>.ChannelBase<IProjectCostService>, IProjectCostService {
            
            /// <summary>
            /// Completes the approval transactions call. The result argument must be the
            /// IAsyncResult that the matching Begin call on this channel returned, because
            /// EndInvoke uses it to find the pending "Approval_GetTransactions" operation.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetTransactionsResponse EndApproval_GetTransactions(System.IAsyncResult result) {
                // The array is empty because this operation declares no out or ref parameters for
                // EndInvoke to fill. Every End method in this class passes a zero-length array for
                // the same reason.
                object[] _args = new object[0];
                // A fault or communication error from the call is raised here by EndInvoke, not in
                // the Begin method. The returned object is cast to the declared response type: a
                // null reply stays null, and an object of any other type throws
                // InvalidCastException.
                IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetTransactionsResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetTransactionsResponse)(base.EndInvoke("Approval_GetTransactions", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Sends the general Request contract type rather than a dedicated request class. The
            /// reply is read through EndApproval_InitializeData as a plain Response.
            /// </summary>
            public System.IAsyncResult BeginApproval_InitializeData(IxsaRen.ProjectCost.WebSuite.DataContracts.Request InitializeDataRequest, System.AsyncCallback callback, object asyncState) {
                // The array length equals the operation's count of input parameters, here one.
                // BeginInvoke maps the entries by position onto those parameters, so index 0 is
                // the first request argument.
                object[] _args = new object[1];
                // The request is stored as given, with no null check in this method. Whatever the
                // caller passes is what the channel is asked to send.
                _args[0] = InitializeDataRequest;
                // BeginInvoke starts the call and returns without waiting for the reply. When the
                // call finishes, callback is invoked, and asyncState travels through unchanged as
                // the AsyncState of the returned IAsyncResult.
                System.IAsyncResult _result = base.BeginInvoke("Approval_InitializeData", _args, callback, asyncState);
                // The caller must keep this handle and pass it to EndApproval_InitializeData to
                // get the outcome or the error.
                return _result;
            }
            
            /// <summary>
            /// Returns the base Response type. The operation carries no richer reply data than what
            /// Response holds.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.Response EndApproval_InitializeData(System.IAsyncResult result) {
                object[] _args = new object[0];
                // The operation name literal must match the one used in
                // BeginApproval_InitializeData. With a different string, EndInvoke could not pair
                // this result with the call that was started.
                IxsaRen.ProjectCost.WebSuite.DataContracts.Response _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Response)(base.EndInvoke("Approval_InitializeData", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the approval save. The request object carries whatever transactions the
            /// caller has put into it; this method neither inspects nor changes it.
            /// </summary>
            public System.IAsyncResult BeginApproval_SaveTransactions(IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.SaveTransactionsRequest SaveTransactionsRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                // For example, a SaveTransactionsRequest passed here gives _args = { request }, an
                // array of length 1.
                _args[0] = SaveTransactionsRequest;
                // The compiler does not check the operation name string. Renaming the operation in
                // the contract requires changing this literal and the one in
                // EndApproval_SaveTransactions together.
                System.IAsyncResult _result = base.BeginInvoke("Approval_SaveTransactions", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the approval save and returns its dedicated SaveTransactionsResponse,
            /// unlike most save operations here, which return the base Response.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.SaveTransactionsResponse EndApproval_SaveTransactions(System.IAsyncResult result) {
                object[] _args = new object[0];
                // The cast target has to agree with the contract's return type for this operation,
                // or the cast throws InvalidCastException at run time.
                IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.SaveTransactionsResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.SaveTransactionsResponse)(base.EndInvoke("Approval_SaveTransactions", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The request parameter is declared as object, so the compiler places no limit on the
            /// type of value passed. Whatever it holds is put into the argument array unchanged.
            /// </summary>
            public System.IAsyncResult BeginChangePassword(object ChangePasswordRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                // Because the slot is typed object, this line accepts any value, including null,
                // without conversion.
                _args[0] = ChangePasswordRequest;
                // Starts the password change through the same generic BeginInvoke path as the
                // typed operations; the declared parameter type does not change how the call is
                // started.
                System.IAsyncResult _result = base.BeginInvoke("ChangePassword", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a plain Response for the password change. Any error raised during the call
            /// surfaces from EndInvoke on the next line rather than through the return value.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.Response EndChangePassword(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.Response _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Response)(base.EndInvoke("ChangePassword", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the attachment list query with its dedicated request type. It is completed by
            /// EndGetAttachmentList with the same IAsyncResult.
            /// </summary>
            public System.IAsyncResult BeginGetAttachmentList(IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentListRequest GetAttachmentListRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetAttachmentListRequest;
                // The literal "GetAttachmentList" ties this call to the contract operation;
                // EndGetAttachmentList repeats it so the two halves refer to the same operation.
                System.IAsyncResult _result = base.BeginInvoke("GetAttachmentList", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the attachment list query and returns the typed GetAttachmentListResponse.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentListResponse EndGetAttachmentList(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentListResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentListResponse)(base.EndInvoke("GetAttachmentList", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts a single attachment part fetch. One call here means one round trip; the
            /// method does not loop over parts itself.
            /// </summary>
            public System.IAsyncResult BeginGetAttachmentPart(IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentPartRequest GetAttachmentPartRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetAttachmentPartRequest;
                // The callback may run on a thread other than the caller's, so code in it that
                // touches shared or UI state must marshal back itself.
                System.IAsyncResult _result = base.BeginInvoke("GetAttachmentPart", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes one part fetch. Calling it a second time with the same IAsyncResult is not
            /// supported by the base channel.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentPartResponse EndGetAttachmentPart(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentPartResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetAttachmentPartResponse)(base.EndInvoke("GetAttachmentPart", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Sends the base Request type. GetProjects, GetReasonCodes, GetUser and several
            /// TimeExpense operations below follow the same pattern, carrying no extra parameters
            /// beyond Request.
            /// </summary>
            public System.IAsyncResult BeginGetCompany(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetCompanyRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetCompanyRequest;
                System.IAsyncResult _result = base.BeginInvoke("GetCompany", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Casts the reply to GetCompanyResponse; this is the only place the untyped result of
            /// EndInvoke gains its contract type.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.GetCompanyResponse EndGetCompany(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.GetCompanyResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetCompanyResponse)(base.EndInvoke("GetCompany", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the exchange rate lookup with a typed GetExchangeRateRequest.
            /// </summary>
            public System.IAsyncResult BeginGetExchangeRate(IxsaRen.ProjectCost.WebSuite.DataContracts.GetExchangeRateRequest GetExchangeRateRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetExchangeRateRequest;
                System.IAsyncResult _result = base.BeginInvoke("GetExchangeRate", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the exchange rate lookup. Failures of the lookup appear as exceptions from
            /// this call, not as a null return.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.GetExchangeRateResponse EndGetExchangeRate(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.GetExchangeRateResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetExchangeRateResponse)(base.EndInvoke("GetExchangeRate", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the pay code rates query with a typed GetPayCodeRatesRequest.
            /// </summary>
            public System.IAsyncResult BeginGetPayCodeRates(IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayCodeRatesRequest GetPayCodeRatesRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetPayCodeRatesRequest;
                System.IAsyncResult _result = base.BeginInvoke("GetPayCodeRates", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the pay code rates query and returns its typed response.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayCodeRatesResponse EndGetPayCodeRates(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayCodeRatesResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayCodeRatesResponse)(base.EndInvoke("GetPayCodeRates", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the pay group query; the request goes in the single argument slot like the
            /// other one-parameter operations.
            /// </summary>
            public System.IAsyncResult BeginGetPayGroup(IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayGroupRequest GetPayGroupRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetPayGroupRequest;
                System.IAsyncResult _result = base.BeginInvoke("GetPayGroup", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the pay group query and returns GetPayGroupResponse.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayGroupResponse EndGetPayGroup(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayGroupResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetPayGroupResponse)(base.EndInvoke("GetPayGroup", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Sends only the base Request; the reply type is the specific GetProjectsResponse.
            /// </summary>
            public System.IAsyncResult BeginGetProjects(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetProjectsRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetProjectsRequest;
                System.IAsyncResult _result = base.BeginInvoke("GetProjects", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the projects query; the cast on the next line must match the contract's
            /// GetProjectsResponse.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.GetProjectsResponse EndGetProjects(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.GetProjectsResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetProjectsResponse)(base.EndInvoke("GetProjects", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Sends the base Request for the reason codes query.
            /// </summary>
            public System.IAsyncResult BeginGetReasonCodes(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetReasonCodesRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetReasonCodesRequest;
                System.IAsyncResult _result = base.BeginInvoke("GetReasonCodes", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the reason codes query and returns GetReasonCodesResponse.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonCodesResponse EndGetReasonCodes(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonCodesResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonCodesResponse)(base.EndInvoke("GetReasonCodes", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Unlike GetReasonCodes, this operation takes a dedicated GetReasonMessagesRequest
            /// rather than the base Request.
            /// </summary>
            public System.IAsyncResult BeginGetReasonMessages(IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonMessagesRequest GetReasonMessagesRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetReasonMessagesRequest;
                System.IAsyncResult _result = base.BeginInvoke("GetReasonMessages", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the reason messages query and returns its typed response.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonMessagesResponse EndGetReasonMessages(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonMessagesResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetReasonMessagesResponse)(base.EndInvoke("GetReasonMessages", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts a fetch of a record note with a typed GetRecordNoteRequest.
            /// </summary>
            public System.IAsyncResult BeginGetRecordNote(IxsaRen.ProjectCost.WebSuite.DataContracts.GetRecordNoteRequest GetRecordNoteRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetRecordNoteRequest;
                System.IAsyncResult _result = base.BeginInvoke("GetRecordNote", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the record note fetch and returns GetRecordNoteResponse.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.GetRecordNoteResponse EndGetRecordNote(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.GetRecordNoteResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetRecordNoteResponse)(base.EndInvoke("GetRecordNote", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Takes no request at all, only the callback and state, so the contract operation has
            /// no input parameters.
            /// </summary>
            public System.IAsyncResult BeginGetSessionKey(System.AsyncCallback callback, object asyncState) {
                // A zero-length argument array matches an operation with no inputs; adding a
                // request slot here would not match the contract.
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetSessionKey", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the session key call and returns GetSessionKeyResponse.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.GetSessionKeyResponse EndGetSessionKey(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.GetSessionKeyResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetSessionKeyResponse)(base.EndInvoke("GetSessionKey", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the tasks query with a typed GetTasksRequest.
            /// </summary>
            public System.IAsyncResult BeginGetTasks(IxsaRen.ProjectCost.WebSuite.DataContracts.GetTasksRequest GetTasksRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetTasksRequest;
                System.IAsyncResult _result = base.BeginInvoke("GetTasks", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the tasks query and returns GetTasksResponse.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.GetTasksResponse EndGetTasks(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.GetTasksResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetTasksResponse)(base.EndInvoke("GetTasks", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Sends the base Request for the user lookup.
            /// </summary>
            public System.IAsyncResult BeginGetUser(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetUserRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetUserRequest;
                System.IAsyncResult _result = base.BeginInvoke("GetUser", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the user lookup and returns GetUserResponse.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.GetUserResponse EndGetUser(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.GetUserResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.GetUserResponse)(base.EndInvoke("GetUser", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts sending a client error record to the service. Because it is asynchronous, the
            /// caller carries on before the service has received or stored anything.
            /// </summary>
            public System.IAsyncResult BeginLogClientError(IxsaRen.ProjectCost.WebSuite.DataContracts.LogClientErrorRequest LogClientErrorRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = LogClientErrorRequest;
                System.IAsyncResult _result = base.BeginInvoke("LogClientError", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the client error log call. An error from this call is raised here too, so
            /// code that calls it while handling another failure needs its own exception handling.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.LogClientErrorResponse EndLogClientError(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.LogClientErrorResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.LogClientErrorResponse)(base.EndInvoke("LogClientError", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Like BeginGetSessionKey, this takes no request, and the argument array is empty.
            /// </summary>
            public System.IAsyncResult BeginLogout(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("Logout", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns void because the operation has no reply value. It still has to be called
            /// with the IAsyncResult from BeginLogout so that the call is completed.
            /// </summary>
            public void EndLogout(System.IAsyncResult result) {
                object[] _args = new object[0];
                // EndInvoke's return value is ignored here, but the call is still needed: it
                // finishes the operation and raises any fault from it.
                base.EndInvoke("Logout", _args, result);
            }
            
            /// <summary>
            /// As with BeginChangePassword, the request is declared as object, so any value is
            /// accepted and passed through unchanged.
            /// </summary>
            public System.IAsyncResult BeginLogin(object LoginRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = LoginRequest;
                System.IAsyncResult _result = base.BeginInvoke("Login", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the login and returns LoginResponse, the one typed reply among the
            /// operations that take an object request.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.LoginResponse EndLogin(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.LoginResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.LoginResponse)(base.EndInvoke("Login", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts report preparation with the base Request; there is no reply data to read
            /// later.
            /// </summary>
            public System.IAsyncResult BeginPrepareReport(IxsaRen.ProjectCost.WebSuite.DataContracts.Request PrepareReportRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = PrepareReportRequest;
                System.IAsyncResult _result = base.BeginInvoke("PrepareReport", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns void like EndLogout, so the only outcome it reports is success or an
            /// exception from EndInvoke.
            /// </summary>
            public void EndPrepareReport(System.IAsyncResult result) {
                object[] _args = new object[0];
                // Calling this still matters even though nothing is returned, since errors in
                // report preparation surface only through EndInvoke.
                base.EndInvoke("PrepareReport", _args, result);
            }
            
            /// <summary>
            /// Starts saving an attachment with a typed SaveAttachmentRequest.
            /// </summary>
            public System.IAsyncResult BeginSaveAttachment(IxsaRen.ProjectCost.WebSuite.DataContracts.SaveAttachmentRequest SaveAttachmentRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = SaveAttachmentRequest;
                System.IAsyncResult _result = base.BeginInvoke("SaveAttachment", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the attachment save and returns the base Response.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.Response EndSaveAttachment(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.Response _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Response)(base.EndInvoke("SaveAttachment", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Sends one attachment part per call. Splitting data into parts and ordering the calls
            /// is left to the caller.
            /// </summary>
            public System.IAsyncResult BeginSaveAttachmentPart(IxsaRen.ProjectCost.WebSuite.DataContracts.SaveAttachmentPartRequest SaveAttachmentPartRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = SaveAttachmentPartRequest;
                System.IAsyncResult _result = base.BeginInvoke("SaveAttachmentPart", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes one part save. The returned Response covers only the part sent with the
            /// matching Begin call.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.Response EndSaveAttachmentPart(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.Response _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Response)(base.EndInvoke("SaveAttachmentPart", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Sends the base Request for saving the last used company; there is no dedicated
            /// request type.
            /// </summary>
            public System.IAsyncResult BeginSaveLastUsedCompany(IxsaRen.ProjectCost.WebSuite.DataContracts.Request SaveLastUsedCompanyRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = SaveLastUsedCompanyRequest;
                System.IAsyncResult _result = base.BeginInvoke("SaveLastUsedCompany", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes that save and returns the base Response.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.Response EndSaveLastUsedCompany(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.Response _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Response)(base.EndInvoke("SaveLastUsedCompany", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts saving user defaults with a typed SaveUserDefaultsRequest.
            /// </summary>
            public System.IAsyncResult BeginSaveUserDefaults(IxsaRen.ProjectCost.WebSuite.DataContracts.SaveUserDefaultsRequest SaveUserDefaultsRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = SaveUserDefaultsRequest;
                System.IAsyncResult _result = base.BeginInvoke("SaveUserDefaults", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the user defaults save and returns the base Response.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.Response EndSaveUserDefaults(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.Response _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Response)(base.EndInvoke("SaveUserDefaults", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Takes a TimeExpense request type whose reply comes back as the same
            /// GetStatementTransactionsResponse type that TimeExpense_GetStatementTransactions
            /// returns.
            /// </summary>
            public System.IAsyncResult BeginTimeExpense_ConvertOfxToStatementTransactions(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.ConvertOfxToStatementTransactionsRequest ConvertOfxToStatementTransactionsRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = ConvertOfxToStatementTransactionsRequest;
                System.IAsyncResult _result = base.BeginInvoke("TimeExpense_ConvertOfxToStatementTransactions", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The cast target is GetStatementTransactionsResponse, not a type named after the
            /// convert operation. The two statement operations therefore share one reply type.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetStatementTransactionsResponse EndTimeExpense_ConvertOfxToStatementTransactions(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetStatementTransactionsResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetStatementTransactionsResponse)(base.EndInvoke("TimeExpense_ConvertOfxToStatementTransactions", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts deleting a transaction with a typed DeleteTransactionRequest.
            /// </summary>
            public System.IAsyncResult BeginTimeExpense_DeleteTransaction(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.DeleteTransactionRequest DeleteTransactionRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = DeleteTransactionRequest;
                System.IAsyncResult _result = base.BeginInvoke("TimeExpense_DeleteTransaction", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the delete and returns the base Response rather than a typed reply.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.Response EndTimeExpense_DeleteTransaction(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.Response _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.Response)(base.EndInvoke("TimeExpense_DeleteTransaction", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the day summary query with a typed GetDaySummaryRequest.
            /// </summary>
            public System.IAsyncResult BeginTimeExpense_GetDaySummary(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetDaySummaryRequest GetDaySummaryRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetDaySummaryRequest;
                System.IAsyncResult _result = base.BeginInvoke("TimeExpense_GetDaySummary", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the day summary query and returns GetDaySummaryResponse.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetDaySummaryResponse EndTimeExpense_GetDaySummary(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetDaySummaryResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetDaySummaryResponse)(base.EndInvoke("TimeExpense_GetDaySummary", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Sends only the base Request for the emulate users list.
            /// </summary>
            public System.IAsyncResult BeginTimeExpense_GetEmulateUsers(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetEmulateUsersRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetEmulateUsersRequest;
                System.IAsyncResult _result = base.BeginInvoke("TimeExpense_GetEmulateUsers", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes that query and returns GetEmulateUsersResponse.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetEmulateUsersResponse EndTimeExpense_GetEmulateUsers(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetEmulateUsersResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetEmulateUsersResponse)(base.EndInvoke("TimeExpense_GetEmulateUsers", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the month summary query with a typed GetMonthSummaryRequest.
            /// </summary>
            public System.IAsyncResult BeginTimeExpense_GetMonthSummary(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetMonthSummaryRequest GetMonthSummaryRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetMonthSummaryRequest;
                System.IAsyncResult _result = base.BeginInvoke("TimeExpense_GetMonthSummary", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the month summary query and returns GetMonthSummaryResponse.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetMonthSummaryResponse EndTimeExpense_GetMonthSummary(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetMonthSummaryResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetMonthSummaryResponse)(base.EndInvoke("TimeExpense_GetMonthSummary", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Sends the base Request for the rejected transactions list.
            /// </summary>
            public System.IAsyncResult BeginTimeExpense_GetRejectedTransactions(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetRejectedTransactionsRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetRejectedTransactionsRequest;
                System.IAsyncResult _result = base.BeginInvoke("TimeExpense_GetRejectedTransactions", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes that query and returns GetRejectedTransactionsResponse.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetRejectedTransactionsResponse EndTimeExpense_GetRejectedTransactions(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetRejectedTransactionsResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetRejectedTransactionsResponse)(base.EndInvoke("TimeExpense_GetRejectedTransactions", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Sends the base Request for statement transactions. The reply type matches the one
            /// used by the OFX conversion above.
            /// </summary>
            public System.IAsyncResult BeginTimeExpense_GetStatementTransactions(IxsaRen.ProjectCost.WebSuite.DataContracts.Request GetStatementTransactionsRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetStatementTransactionsRequest;
                System.IAsyncResult _result = base.BeginInvoke("TimeExpense_GetStatementTransactions", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the statement transactions query and returns
            /// GetStatementTransactionsResponse.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetStatementTransactionsResponse EndTimeExpense_GetStatementTransactions(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetStatementTransactionsResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetStatementTransactionsResponse)(base.EndInvoke("TimeExpense_GetStatementTransactions", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the submission list query with a typed GetSubmissionListRequest.
            /// </summary>
            public System.IAsyncResult BeginTimeExpense_GetSubmissionList(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionListRequest GetSubmissionListRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetSubmissionListRequest;
                System.IAsyncResult _result = base.BeginInvoke("TimeExpense_GetSubmissionList", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the submission list query and returns GetSubmissionListResponse.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionListResponse EndTimeExpense_GetSubmissionList(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionListResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionListResponse)(base.EndInvoke("TimeExpense_GetSubmissionList", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the query for a submission's transactions with a typed
            /// GetSubmissionTransactionsRequest.
            /// </summary>
            public System.IAsyncResult BeginTimeExpense_GetSubmissionTransactions(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionTransactionsRequest GetSubmissionTransactionsRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetSubmissionTransactionsRequest;
                System.IAsyncResult _result = base.BeginInvoke("TimeExpense_GetSubmissionTransactions", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes that query and returns GetSubmissionTransactionsResponse.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionTransactionsResponse EndTimeExpense_GetSubmissionTransactions(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionTransactionsResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetSubmissionTransactionsResponse)(base.EndInvoke("TimeExpense_GetSubmissionTransactions", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the single transaction fetch with a typed GetTransactionRequest.
            /// </summary>
            public System.IAsyncResult BeginTimeExpense_GetTransaction(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetTransactionRequest GetTransactionRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetTransactionRequest;
                System.IAsyncResult _result = base.BeginInvoke("TimeExpense_GetTransaction", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the single transaction fetch and returns GetTransactionResponse.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetTransactionResponse EndTimeExpense_GetTransaction(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetTransactionResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetTransactionResponse)(base.EndInvoke("TimeExpense_GetTransaction", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the week summary query with a typed GetWeekSummaryRequest.
            /// </summary>
            public System.IAsyncResult BeginTimeExpense_GetWeekSummary(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryRequest GetWeekSummaryRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = GetWeekSummaryRequest;
                System.IAsyncResult _result = base.BeginInvoke("TimeExpense_GetWeekSummary", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the week summary query and returns GetWeekSummaryResponse.
            /// </summary>
            public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryResponse EndTimeExpense_GetWeekSummary(System.IAsyncResult result) {
                object[] _args = new object[0];
                IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryResponse _result = ((IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryResponse)(base.EndInvoke("TimeExpense_GetWeekSummary", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Reuses the GetWeekSummaryRequest type from the week summary call but names a
            /// different operation, so the service handles it as a separate operation.
            /// </summary>
            public System.IAsyncResult BeginTimeExpense_GetWeekSummaryAllCompanies(IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.GetWeekSummaryRequest GetWeekSummaryAllCompaniesRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                // The same request type fills the single slot here as in
                // BeginTimeExpense_GetWeekSummary. Only the operation name on the next line tells
                // the two calls apart.
                _args[0] = GetWeekSummaryAllCompaniesRequest;
                // The "TimeExpense_GetWeekSummaryAllCompanies" literal is the only thing that
                // routes this call away from TimeExpense_GetWeekSummary, so it must stay distinct
                // from that name.
                System.IAsyncResult _result = base.BeginInvoke("TimeExpense_GetWeekSummaryAllCompanies", _args, callback, asyncState);
                return _result;
            }
        }
    }
}
