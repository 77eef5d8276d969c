/*
 * Serves the time and expense API as POST endpoints under api/TimeExpense, and only callers in the
 * ProjectCostUser role can reach them. Every action has the same shape. It writes a Start trace
 * and rejects a null body with 400 after logging the raw request. It then builds a
 * DataAccessContext from the authenticated login id plus the company and user ids in the body, and
 * calls one static TimeExpenseModel or SessionModel method. Request objects are cast to their V2
 * contract types before the model sees them, and results are cast back to V1 response types.
 * Exceptions from the model are mapped by type to 401, 400 or 500, and a finally block writes an
 * End trace on every path.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Data.SqlClient;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Web.Models.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Web.Models;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V1;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using V2 = IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense;

namespace IxsaRen.ProjectCost.WebSuite.Web.Controllers
{
    /// <summary>
    /// The role check runs before any action body, so a caller outside ProjectCostUser never
    /// reaches the null checks, the logging or the model. RoutePrefix joins each Route string to
    /// form the URL, for example api/TimeExpense/GetDaySummary. The Route strings, not the method
    /// names, set the URL, and several differ from their methods: GetWeekSummaryForAllCompanies,
    /// SaveTimeTransactionUsingDefaultValues, UpdateTimeTransactionUsingDefaultValues and
    /// UpdateStatementTransactions.
    /// </summary>
    [Authorize(Roles = "ProjectCostUser")]
    [RoutePrefix("api/TimeExpense")]
    public class TimeExpenseV1Controller : ApiController
    {
        #region POST

        #region ConvertOfxToStatementTransactions

        /// <summary>
        /// Converts Ofx Document to Statement Transactions
        /// </summary>
        [HttpPost]
        [Route("ConvertOfxToStatementTransactions")]
        public async Task<IHttpActionResult> ConvertOfxDocumentToStatementTransactionsAsync(GetStatementTransactionsFromOfxRequest request)
        {
            // Start and End traces bracket the whole action. The End trace is in the outer
            // finally, so it is written on the null-body return, on every mapped error and on a
            // throw that no arm handles. Every action in this controller repeats this pairing.
            Log.WriteTrace("Start");
            try
            {
                // A null request means model binding produced no object, for example from an empty
                // or unparsable body. The parameter has no [FromBody] attribute, but Web API binds
                // a complex parameter type from the body by default, so binding is the same as in
                // the actions that have the attribute.
                if (request == null)
                {
                    // The warning appends whatever ReadAllRawAsync returns for the current
                    // request, so the log shows the body that failed to bind. The read is awaited
                    // before the warning is written. The 400 below sends the client only the short
                    // text, without the raw body.
                    await Log.WarnAsync("getStatementTransactionsFromOfxRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("getStatementTransactionsFromOfxRequest is null");
                }
                                
                // The login id comes from the authenticated caller, while the company and user ids
                // come from the request body. The context is created outside the inner try, so a
                // throw from this constructor is not handled by the mapping below; it goes to the
                // framework, and only the outer finally runs.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {                    
                    // The OFX document is passed through unchanged with the context. The awaited
                    // result is cast explicitly to the V1 GetStatementTransactionsResponse, the
                    // same contract that GetStatementTransactionsAsync returns, so a client can
                    // use one type for statement lines from either route. A failure during the
                    // cast is still inside this try.
                    return Ok((GetStatementTransactionsResponse)await TimeExpenseModel.ConvertOfxDocumentToStatementTransactionsAsync(request.OfxDocument, context));
                }
                catch (Exception e)
                {
                    // Type patterns are tested from top to bottom, and the first match wins. If
                    // one of these exception types derives from another, the more specific one
                    // must stay above it. The default arm catches everything else, so every path
                    // through the switch returns a result.
                    switch (e)
                    {
                        // A LoginFailedException is logged as a failed database connection and
                        // answered with 401. The client sees it as an authentication problem, not
                        // a server error, and the log entry carries no exception object.
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        // Company and user rejections both return 400 with a fixed text. The
                        // offending id is written only to the log, so the response body does not
                        // echo the value the client sent.
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        // A BadRequestException passes its Message to the client word for word as
                        // the 400 body. The same text is also logged with a "Bad Request: "
                        // prefix.
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        // For SQL errors, the client gets only the text that SqlErrors.GetMessage
                        // returns for the error Number, with an "SqlException: " prefix. The full
                        // exception is logged as the third argument of WarnAsync.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        // Anything not matched above becomes a 500 whose body is e.Message. The
                        // exception itself is logged, so the stack trace stays on the server side.
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                // This runs after whichever return was chosen above has been evaluated, so an End
                // trace always follows the response decision.
                Log.WriteTrace("End");
            }
        }

        #endregion ConvertOfxToStatementTransactions

        #region DeleteExpenseTransaction
        /// <summary>
        /// Returns information about DeleteExpenseTransaction
        /// </summary>
        [HttpPost]
        [Route("DeleteExpenseTransaction")]
        public async Task<IHttpActionResult> DeleteExpenseTransactionAsync([FromBody]DeleteTransactionRequest request)
        {
            // The delete actions follow the same trace, null-check, context and mapping sequence
            // as the conversion action above. Only the model call and the success result differ.
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("deleteExpenseTransactionRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("deleteExpenseTransactionRequest is null");
                }
                
                // CompanyId and UserId from the body set the company and user the deletion runs
                // under. The login id still comes from authentication, not from the body.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The V1 request is cast to the V2 DeleteTransactionRequest before the call.
                    // The model's return value is not used, so success means the await finished
                    // without an exception.
                    await TimeExpenseModel.DeleteExpenseTransactionAsync((V2.DeleteTransactionRequest)request, context);
                    // Ok() with no content returns 200 with an empty body. Nothing about the
                    // deleted transaction is sent back, so a client must check the status code
                    // alone.
                    return Ok();
                }
                catch (Exception e)
                {
                    // The error mapping here matches the conversion action arm for arm. If one
                    // action's responses change, every action needs the same change, or clients
                    // will get different codes from different routes for the same failure.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion DeleteExpenseTransaction

        #region DeleteTimeTransaction
        /// <summary>
        /// Returns information about DeleteTimeTransaction
        /// </summary>
        [HttpPost]
        [Route("DeleteTimeTransaction")]
        public async Task<IHttpActionResult> DeleteTimeTransactionAsync([FromBody]DeleteTransactionRequest request)
        {
            // Time deletion uses the same request contract as expense deletion. Only the model
            // method that receives it differs.
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("deleteTimeTransactionRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("deleteTimeTransactionRequest is null");
                }
                
                // The context is built exactly as in DeleteExpenseTransactionAsync, so the same
                // body sent to either delete route runs under the same company and user.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The same V2 DeleteTransactionRequest cast as the expense delete. The route
                    // decides whether a time entry or an expense entry is targeted, because the
                    // body itself does not say which.
                    await TimeExpenseModel.DeleteTimeTransactionAsync((V2.DeleteTransactionRequest)request, context);
                    // Returns 200 with no body on success, matching DeleteExpenseTransactionAsync,
                    // so a client can handle both delete routes the same way.
                    return Ok();
                }
                catch (Exception e)
                {
                    // The exceptions mapped here are those raised by the model's delete. For
                    // example, a BadRequestException from the model becomes a 400 whose body is
                    // that exception's message.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion DeleteTimeTransaction

        #region GetDaySummary
        /// <summary>
        /// Gets Day Summary for given date
        /// </summary>
        [HttpPost]
        [Route("GetDaySummary")]
        public async Task<IHttpActionResult> GetDaySummaryAsync([FromBody]GetDaySummaryRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    // The warning starts with the request type name, and the raw body follows
                    // after a line break. The 400 below repeats the name without the body.
                    await Log.WarnAsync("GetDaySummaryRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("GetDaySummaryRequest is null");
                }
                
                // Company and user reach the model only inside this context. The model call below
                // receives them in no other way.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // Only request.Date is passed to the model. The result is cast to
                    // GetDaySummaryResponse and returned with 200, with no not-found branch, so
                    // whatever the cast yields is sent back.
                    return Ok((GetDaySummaryResponse)await TimeExpenseModel.GetDaySummaryAsync(request.Date, context));
                }
                catch (Exception e)
                {
                    // This mapping covers the summary lookup. A date the model rejects can only
                    // reach the client through one of these arms, for example as a 400 from
                    // BadRequestException.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion GetDaySummary

        #region GetEmulateUsers
        /// <summary>
        /// Returns information about GetEmulateUsers
        /// </summary>
        [HttpPost]
        [Route("GetEmulateUsers")]
        public async Task<IHttpActionResult> GetEmulateUsersAsync([FromBody]GetEmulateUsersRequest request)
        {
            // Emulate-users lookup differs from the other actions in how it builds its context and
            // in returning a Not Found result.
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("GetEmulateUsersRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("GetEmulateUsersRequest is null");
                }
                
                // Unlike every other action here, both the login id and the user id are the
                // authenticated caller. request.UserId is not read, so the result cannot be scoped
                // to a different user by changing the body.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);
                try
                {
                    // The model takes only the context. The result is cast to
                    // GetEmulateUsersResponse before the null checks, so the checks apply to the
                    // converted object.
                    var response = (GetEmulateUsersResponse)await TimeExpenseModel.GetEmulateUsersAsync(context);                    
                    // A null response or a null EmulateUsers list both lead to the Not Found
                    // reply. An empty list is not null and is returned with 200, so an empty list
                    // and a missing list reach the client differently.
                    if (response?.EmulateUsers == null)
                    {
                        // BadRequest with the text "Not Found" gives status 400, not 404. Clients
                        // must read the body text to tell this case apart from a validation error.
                        return BadRequest("Not Found");
                    }                    
                    return Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        // The context's UserId is the caller's own login id here, so the logged
                        // "Invalid User" id is always the authenticated caller.
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion GetEmulateUsers

        #region GetExpenseTransaction
        /// <summary>
        /// Returns information about GetExpenseTransaction
        /// </summary>
        [HttpPost]
        [Route("GetExpenseTransaction")]
        public async Task<IHttpActionResult> GetExpenseTransactionAsync([FromBody]GetTransactionRequest request)
        {
            // Single expense lookup by transaction number, with a Not Found branch on the whole
            // response.
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("GetExpenseTransactionRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("GetExpenseTransactionRequest is null");
                }
                
                // The context uses the body's company and user ids, so the lookup runs under those
                // ids rather than the caller's own user id.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // TransactionNumber is the only lookup key passed to the model. The result is
                    // cast to GetExpenseTransactionResponse and stored so that it can be checked
                    // before it is returned.
                    var response = (GetExpenseTransactionResponse)await TimeExpenseModel.GetExpenseTransactionAsync(request.TransactionNumber, context);                    
                    // Only the whole response is tested for null here. GetTimeTransactionAsync
                    // instead tests the nested Transaction, so the two lookups signal "not found"
                    // differently.
                    if (response == null)
                    {
                        // 400 with the body "Not Found", the same reply GetEmulateUsersAsync and
                        // GetTimeTransactionAsync use for a missing result.
                        return BadRequest("Not Found");
                    }                    
                    return Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion GetExpenseTransaction

        #region GetMonthSummary
        /// <summary>
        /// Gets Month Summary for given date range
        /// </summary>
        [HttpPost]
        [Route("GetMonthSummary")]
        public async Task<IHttpActionResult> GetMonthSummaryAsync([FromBody]GetMonthSummaryRequest request)
        {
            // Month summary over a range given by two dates from the body.
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("GetMonthSummaryRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("GetMonthSummaryRequest is null");
                }
                
                // As in the other summaries, the range applies to the company and user named in
                // the body, carried by this context.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // StartDate and EndDate are passed unchanged. This action does not check their
                    // order or span. If the model raises a BadRequestException for a range it
                    // rejects, the client receives that message as a 400.
                    return Ok((GetMonthSummaryResponse)await TimeExpenseModel.GetMonthSummaryAsync(request.StartDate, request.EndDate, context));
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion GetMonthSummary

        #region GetRejectedTransactions
        /// <summary>
        /// Returns information about GetRejectedTransactions
        /// </summary>
        [HttpPost]
        [Route("GetRejectedTransactions")]
        public async Task<IHttpActionResult> GetRejectedTransactionsAsync([FromBody]Request request)
        {
            // Rejected transactions take no filter argument beyond the ids in the body.
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("getRejectedTransactionsRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("getRejectedTransactionsRequest is null");
                }
                
                // The body uses the plain Request contract, which carries only the ids for the
                // context. The model takes nothing else, so the context alone decides which
                // rejected transactions are returned.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The result is cast to GetRejectedTransactionsResponse and returned with 200.
                    // There is no not-found branch, so a result with no entries is still a
                    // success.
                    return Ok((GetRejectedTransactionsResponse)await TimeExpenseModel.GetRejectedTransactionsAsync(context));
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion GetRejectedTransactions

        #region GetReportList
        /// <summary>
        /// Returns information about GetReportList
        /// </summary>
        [HttpPost]
        [Route("GetReportList")]
        public async Task<IHttpActionResult> GetReportListAsync([FromBody]Request request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("getReportsRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("getReportsRequest is null");
                }
                
                // The report list is read for the user named in the body, not necessarily the
                // caller.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // request.UserId is passed both inside the context and as a separate argument,
                    // so the two always agree for this call. Changing one without the other would
                    // let them diverge.
                    return Ok((GetReportsResponse)await TimeExpenseModel.GetReportListAsync(request.UserId, context));
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion GetReportList

        #region GetStatementTransactions
        /// <summary>
        /// Returns information about GetStatementTransactions
        /// </summary>
        [HttpPost]
        [Route("GetStatementTransactions")]
        public async Task<IHttpActionResult> GetStatementTransactionsAsync([FromBody]Request request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("getStatementTransactionsRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("getStatementTransactionsRequest is null");
                }
                
                // Same context construction as GetReportListAsync, with the same plain Request
                // body.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The context is the only input. The response type is
                    // GetStatementTransactionsResponse, the same type
                    // ConvertOfxDocumentToStatementTransactionsAsync returns from a posted OFX
                    // document, so both routes send statement lines in one shape.
                    return Ok((GetStatementTransactionsResponse)await TimeExpenseModel.GetStatementTransactionsAsync(context));
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion GetStatementTransactions

        #region GetSubmissionList
        /// <summary>
        /// Returns information about GetSubmissionList
        /// </summary>
        [HttpPost]
        [Route("GetSubmissionList")]
        public async Task<IHttpActionResult> GetSubmissionListAsync(GetSubmissionListRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("getSubmissionListRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("getSubmissionListRequest is null");
                }
                
                // The submission list is scoped by the body's company and user like the other
                // reads.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // StartFrom is the only argument besides the context. The cast result is
                    // passed to Ok with no null or empty check, so every result the model returns
                    // is sent with 200.
                    return Ok((GetSubmissionListResponse)await TimeExpenseModel.GetSubmissionListAsync(request.StartFrom, context));
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion GetSubmissionList

        #region GetSubmissionTransactions
        /// <summary>
        /// Returns information about GetSubmissionTransactions
        /// </summary>
        [HttpPost]
        [Route("GetSubmissionTransactions")]
        public async Task<IHttpActionResult> GetSubmissionTransactionsAsync(GetSubmissionTransactionsRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("getSubmissionTransactionsRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("getSubmissionTransactionsRequest is null");
                }
                
                // Submission transactions are read under the body's company and user, like the
                // submission list above.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // SubmissionDateTime selects the submission, the same kind of value
                    // SaveSubmissionTransactionsAsync accepts. On this read path it is not
                    // range-checked, so past submissions of any age can be requested.
                    var response = (GetSubmissionTransactionsResponse)await TimeExpenseModel.GetSubmissionTransactionsAsync(request.SubmissionDateTime, context);                    
                    // The response is returned without a null check, unlike the single-transaction
                    // lookups that answer "Not Found".
                    return Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion GetSubmissionTransactions

        #region GetTimeTransaction
        /// <summary>
        /// Returns information about GetTimeTransaction
        /// </summary>
        [HttpPost]
        [Route("GetTimeTransaction")]
        public async Task<IHttpActionResult> GetTimeTransactionAsync([FromBody]GetTransactionRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("GetTimeTransactionRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("GetTimeTransactionRequest is null");
                }
                
                // Time-entry lookup by transaction number, mirroring GetExpenseTransactionAsync.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The lookup key is TransactionNumber, as in the expense lookup. The result is
                    // cast to GetTimeTransactionResponse and stored so its nested Transaction can
                    // be checked.
                    var response = (GetTimeTransactionResponse)await TimeExpenseModel.GetTimeTransactionAsync(request.TransactionNumber, context);                    
                    // The check looks at the nested Transaction, so a response that exists but has
                    // a null Transaction still counts as not found. For example, a returned
                    // response with Transaction null gives 400 "Not Found", not 200.
                    if (response?.Transaction == null)
                    {
                        return BadRequest("Not Found");
                    }                    
                    return Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion GetTimeTransaction

        #region GetWeekSummary
        /// <summary>
        /// Gets Week Summary for given date
        /// </summary>
        [HttpPost]
        [Route("GetWeekSummary")]
        public async Task<IHttpActionResult> GetWeekSummaryAsync([FromBody]GetWeekSummaryRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("GetWeekSummaryRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("GetWeekSummaryRequest is null");
                }
                
                // The week summary is scoped like the day and month summaries.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // Only StartDate identifies the week. The action does not compute or send an
                    // end date, so whatever span the week covers is set inside the model.
                    return Ok((GetWeekSummaryResponse)await TimeExpenseModel.GetWeekSummaryAsync(request.StartDate, context));
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion GetWeekSummary

        #region GetWeekSummaryAllCompanies
        /// <summary>
        /// Gets Week Summary for given date for all companies
        /// </summary>
        [HttpPost]
        [Route("GetWeekSummaryForAllCompanies")]
        public async Task<IHttpActionResult> GetWeekSummaryAllCompaniesAsync([FromBody]GetWeekSummaryRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("getWeekSummaryAllCompaniesRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("getWeekSummaryAllCompaniesRequest is null");
                }
                
                // The context is built the same way, including request.CompanyId, even though this
                // route covers all companies. The company id is therefore still available to the
                // model and to the "Invalid Company" log entry.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // Takes the same GetWeekSummaryRequest body and StartDate as
                    // GetWeekSummaryAsync, but a different model method and response contract,
                    // GetWeekSummaryAllCompaniesResponse.
                    return Ok((GetWeekSummaryAllCompaniesResponse)await TimeExpenseModel.GetWeekSummaryAllCompaniesAsync(request.StartDate, context));
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion GetWeekSummaryAllCompanies

        #region PrepareReport
        /// <summary>
        /// Saves prepare report request and returns context to be used with Report
        /// </summary>
        [HttpPost]
        [Route("PrepareReport")]
        public async Task<IHttpActionResult> PrepareReportAsync([FromBody]PrepareReportRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("prepareReportRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("prepareReportRequest is null");
                }
                
                // Of this context, only LoginUserId is used below. The company and user ids travel
                // to storage inside the saved request instead.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // Guid format "N" gives 32 hexadecimal digits with no hyphens or braces, so
                    // the id can go into a URL or query string as it is. A new value on each call
                    // means two identical requests produce two separate saved entries.
                    var contextId = Guid.NewGuid().ToString("N");
                    // The request is cast to its V2 contract and saved under the new id together
                    // with the caller's login id. The company and user arms below fire only if
                    // SaveAsync itself throws those exceptions.
                    await SessionModel.SaveAsync(contextId, context?.LoginUserId, (V2.PrepareReportRequest)request);
                    // The response is built only after the save has completed. If SaveAsync
                    // throws, no id reaches the client, so a Context value a client receives
                    // always refers to a finished save.
                    return Ok(new PrepareReportResponse { Context = contextId });
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion PrepareReport

        #region SaveExpenseTransaction
        /// <summary>
        /// Returns information about SaveExpenseTransaction
        /// </summary>
        [HttpPost]
        [Route("SaveExpenseTransaction")]
        public async Task<IHttpActionResult> SaveExpenseTransactionAsync([FromBody]SaveExpenseTransactionRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("SaveExpenseTransactionRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("SaveExpenseTransactionRequest is null");
                }
                
                // The expense save runs under the body's company and user, carried by this
                // context.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The request is cast to the V2 save request going in and to
                    // SaveExpenseTransactionResponse coming out. The response goes back as it is,
                    // with no not-found branch.
                    var response = (SaveExpenseTransactionResponse)await TimeExpenseModel.SaveExpenseTransactionAsync((V2.SaveExpenseTransactionRequest)request, context);                    
                    return Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion SaveExpenseTransaction

        #region SaveStatementTransactions
        /// <summary>
        /// Saves Statement Transactions
        /// </summary>
        [HttpPost]
        [Route("SaveStatementTransactions")]
        public async Task<IHttpActionResult> SaveStatementTransactionsAsync([FromBody]SaveStatementTransactionsRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("SaveExpenseTransactionRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("SaveExpenseTransactionRequest is null");
                }
                
                // The context for saving statement lines is built the same way as for the expense
                // save.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The result is cast to CountResponse rather than to a list of transactions,
                    // so no saved statement lines are echoed back. The same V2 request type also
                    // drives UpdateStatementTransactionsAsync.
                    var response = (CountResponse)await TimeExpenseModel.SaveStatementTransactionsAsync((V2.SaveStatementTransactionsRequest)request, context);                    
                    return Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion SaveStatementTransactions

        #region SaveSubmissionTransactions
        /// <summary>
        /// Returns information about SaveSubmissionTransactions
        /// </summary>
        [HttpPost]
        [Route("SaveSubmissionTransactions")]
        public async Task<IHttpActionResult> SaveSubmissionTransactionsAsync(SaveSubmissionTransactionsRequest request)
        {
            // Submission saving is the one action that validates a request field before calling
            // the model.
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("saveSubmissionTransactionsRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("saveSubmissionTransactionsRequest is null");
                }

                // The context is built before the time check, so the out-of-range warning can
                // carry the caller's login id.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                // The server's local clock is passed through ToUnspecifiedKind before the
                // comparison. DateTime comparison looks only at ticks and ignores Kind, so the
                // client's value is compared as a plain wall-clock time against the server's local
                // time.
                var nowServer = DateTime.Now.ToUnspecifiedKind();
                // Both comparisons are strict, so a value exactly 25 hours away still passes. With
                // the server at 12:00 on day D, any time from 11:00 on D-1 through 13:00 on D+1 is
                // accepted, a 50-hour window. A value of 13:01 on D+1 is rejected.
                if (request.SubmissionDateTime > nowServer.AddHours(25) || request.SubmissionDateTime < nowServer.AddHours(-25))
                {
                    // This branch returns before the model call and outside the inner try, so
                    // nothing is saved and the exception mapping is skipped. The 400 body names
                    // the rejected value, while the server time appears only in the log.
                    await Log.WarnAsync($"SubmissionDateTime is out of range: {request.SubmissionDateTime}; Current Server DateTime: {nowServer}", context?.LoginUserId);
                    return BadRequest($"Submission Date & Time is out of range: {request.SubmissionDateTime}");
                }

                try
                {                    
                    // SubmissionDateTime and TransactionNumbers are passed as given. Empty or
                    // repeated numbers are not filtered here, and the result is a CountResponse,
                    // as for statement saves.
                    var response = (CountResponse)await TimeExpenseModel.SaveSubmissionTransactionsAsync(request.SubmissionDateTime, request.TransactionNumbers, context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // These arms cover only the model call. A submission time outside the window
                    // never reaches them because of the earlier return.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }

        #endregion SaveSubmissionTransactions

        #region SaveTimeTransaction
        /// <summary>
        /// Saves Time Transaction
        /// </summary>
        [HttpPost]
        [Route("SaveTimeTransaction")]
        public async Task<IHttpActionResult> SaveTimeTransactionAsync([FromBody]SaveTimeTransactionRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("SaveTimeTransactionRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("SaveTimeTransactionRequest is null");
                }
                
                // The time save uses the body's company and user, like the expense save.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // Uses the same V1-to-V2 request cast and V1 response cast as the expense
                    // save. SaveTimeTransactionResponse is also what
                    // SaveTimeTransactionUsingDefaultsAsync returns, so both time-save routes
                    // share a result shape.
                    var response = (SaveTimeTransactionResponse)await TimeExpenseModel.SaveTimeTransactionAsync((V2.SaveTimeTransactionRequest)request, context);                    
                    return Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion SaveTimeTransaction

        #region SaveTimeTransactionUsingDefaults
        /// <summary>
        /// Returns information about SaveTimeTransactionUsingDefauls
        /// </summary>
        [HttpPost]
        [Route("SaveTimeTransactionUsingDefaultValues")]
        public async Task<IHttpActionResult> SaveTimeTransactionUsingDefaultsAsync([FromBody]SaveTimeTransactionUsingDefaultsRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("SaveTimeTransactionUsingDefaultsRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("SaveTimeTransactionUsingDefaultsRequest is null");
                }
                
                // Same context construction as the plain time save.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The request contract and model method differ from SaveTimeTransactionAsync,
                    // but the response type is the same. A client can therefore treat results from
                    // either route alike, even though the route is spelled with DefaultValues.
                    var response = (SaveTimeTransactionResponse)await TimeExpenseModel.SaveTimeTransactionUsingDefaultsAsync((V2.SaveTimeTransactionUsingDefaultsRequest)request, context);                    
                    return Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion SaveTimeTransactionUsingDefaults

        #region UpdateExpenseTransaction
        /// <summary>
        /// Returns information about UpdateExpenseTransaction
        /// </summary>
        [HttpPost]
        [Route("UpdateExpenseTransaction")]
        public async Task<IHttpActionResult> UpdateExpenseTransactionAsync([FromBody]UpdateExpenseTransactionRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("UpdateExpenseTransactionRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("UpdateExpenseTransactionRequest is null");
                }
                
                // Expense updates are scoped by the body's company and user.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The request is converted to V2 for the model and the result is cast back to
                    // UpdateExpenseTransactionResponse. There is no not-found branch, so an update
                    // the model cannot apply can only be reported through one of the exception
                    // arms below.
                    var response = (UpdateExpenseTransactionResponse)await TimeExpenseModel.UpdateExpenseTransactionAsync((V2.UpdateExpenseTransactionRequest)request, context);                    
                    return Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion UpdateExpenseTransaction

        #region UpdateStatementTransaction
        /// <summary>
        /// Updates Statement Transactions
        /// </summary>
        [HttpPost]
        [Route("UpdateStatementTransactions")]
        public async Task<IHttpActionResult> UpdateStatementTransactionsAsync([FromBody]SaveStatementTransactionsRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("SaveExpenseTransactionRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("SaveExpenseTransactionRequest is null");
                }
                
                // Statement updates build the context exactly as statement saves do.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // Uses the same SaveStatementTransactionsRequest body and V2 cast as
                    // SaveStatementTransactionsAsync, and also returns a CountResponse. The route,
                    // not the body, decides whether the lines are saved or updated.
                    var response = (CountResponse)await TimeExpenseModel.UpdateStatementTransactionsAsync((V2.SaveStatementTransactionsRequest)request, context);                    
                    return Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion UpdateStatementTransaction

        #region UpdateTimeTransaction
        /// <summary>
        /// Returns information about UpdateTimeTransaction
        /// </summary>
        [HttpPost]
        [Route("UpdateTimeTransaction")]
        public async Task<IHttpActionResult> UpdateTimeTransactionAsync([FromBody]UpdateTimeTransactionRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("UpdateTimeTransactionRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("UpdateTimeTransactionRequest is null");
                }
                
                // Time-entry updates are scoped like the other writes.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // Returns UpdateTimeTransactionResponse, the same type as
                    // UpdateTimeTransactionUsingDefaultsAsync, after the usual V1-to-V2 request
                    // cast.
                    var response = (UpdateTimeTransactionResponse)await TimeExpenseModel.UpdateTimeTransactionAsync((V2.UpdateTimeTransactionRequest)request, context);                    
                    return Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion UpdateTimeTransaction

        #region UpdateTimeTransactionUsingDefaults
        /// <summary>
        /// Returns information about UpdateTimeTransactionUsingDefaults
        /// </summary>
        [HttpPost]
        [Route("UpdateTimeTransactionUsingDefaultValues")]
        public async Task<IHttpActionResult> UpdateTimeTransactionUsingDefaultsAsync([FromBody]UpdateTimeTransactionUsingDefaultsRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    await Log.WarnAsync("UpdateTimeTransactionUsingDefaultsRequest is null\r\n" + await HttpContext.Current.Request.ReadAllRawAsync());
                    return BadRequest("UpdateTimeTransactionUsingDefaultsRequest is null");
                }
                
                // The last of the write actions builds its context like all the others.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // Its own request contract is cast to V2 for the defaults-based model method.
                    // The result shares the UpdateTimeTransactionResponse shape with the plain
                    // time update, just as the two save routes share SaveTimeTransactionResponse.
                    var response = (UpdateTimeTransactionResponse)await TimeExpenseModel.UpdateTimeTransactionUsingDefaultsAsync((V2.UpdateTimeTransactionUsingDefaultsRequest)request, context);                    
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // The same mapping closes this action. Any exception type added to the model
                    // must get an arm here and in every action above, or it falls into the 500
                    // default.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                            
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                            
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
        #endregion UpdateTimeTransactionUsingDefaults
        #endregion
    }
}
