/*
 * Exposes the time and expense HTTP API under api/TimeExpense. Most actions take a request
 * contract bound from the body, build a DataAccessContext from the signed-in login id and the
 * company and user ids in the request, and hand the work to a TimeExpenseModel method; report
 * preparation goes to SessionModel instead. Every action except the two DELETE forwarders has the
 * same shape: a Start trace, a null-request guard that logs and answers 400, the model call, an
 * exception switch that maps known types to 401, 400 or 500, and an End trace in finally. The
 * controller declares no fields, so actions share no instance state and depend on no call order
 * between them.
 */
using System;
using System.Data.SqlClient;
using System.Net;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.ProjectCost.WebSuite.Web.Models;
using IxsaRen.ProjectCost.WebSuite.Web.Models.TimeExpense;
using Request = IxsaRen.ProjectCost.WebSuite.DataContracts.V1.Request;
using CountResponse = IxsaRen.ProjectCost.WebSuite.DataContracts.V1.CountResponse;
using GetEmulateUsersRequest = IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense.GetEmulateUsersRequest;
using GetMonthSummaryRequest = IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense.GetMonthSummaryRequest;
using GetMonthSummaryResponse = IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense.GetMonthSummaryResponse;

namespace IxsaRen.ProjectCost.WebSuite.Web.Controllers
{
    /// <summary>
    /// The class-level Authorize applies to every action, so a caller who is not authenticated or
    /// not in the ProjectCostUser role is turned away by Web API before any action body runs; none
    /// of the guards or logging below execute for such a caller. Each Route below is appended to
    /// the prefix on the next line. Several routes share one path and differ only by verb:
    /// Transaction/Expense is read by POST, saved by PUT, updated by PATCH and deleted by DELETE.
    /// Changing a verb attribute can therefore make two actions compete for the same request.
    /// </summary>
    [Authorize(Roles = "ProjectCostUser")]
    [RoutePrefix("api/TimeExpense")]
    public class Obsolete_TimeExpenseController : ApiController
    {
        #region converting Ofx files to statement transactions

        /// <summary>
        /// POST StatementTransactions/Ofx passes request.OfxDocument with the context to
        /// TimeExpenseModel.ConvertOfxDocumentToStatementTransactionsAsync and returns the
        /// GetStatementTransactionsResponse it yields, or 404 when the model returns null. The
        /// parameter has no [FromBody], but because it is a complex type Web API still reads it
        /// from the request body with the configured formatters, the same as the actions that carry
        /// the attribute.
        /// </summary>
        [HttpPost]
        [Route("StatementTransactions/Ofx")]
        public async Task<IHttpActionResult> ConvertOfxDocumentToStatementTransactionsAsync(GetStatementTransactionsFromOfxRequest request)
        {
            // The Start trace here and the End trace in the finally below bracket the whole
            // action. The finally runs on every exit: the early 400, each mapped error result, a
            // successful return, and any exception that escapes the action. Every Start entry is
            // therefore matched by an End entry.
            Log.WriteTrace("Start", "ConvertOfxDocumentToStatementTransactionsAsync");
            try
            {
                // A null request means model binding produced no object, for example when the body
                // is empty or the formatter could not read it. CompanyId and UserId are needed for
                // the context, so nothing else can run and the action stops here with 400.
                if (request is null)
                {
                    // The text returned by ReadAllRawAsync for the current HttpContext request is
                    // appended to the warning after a newline, so the log shows what the client
                    // sent. This reads HttpContext.Current, so it depends on the action running
                    // inside the ASP.NET pipeline with a current context.
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    // The user and exception arguments are null because no context exists yet at
                    // this point. The method name is passed last, as in every Log call in this
                    // class, so log entries can be grouped by action.
                    await Log.WarnAsync("getStatementTransactionsFromOfxRequest is null" + Environment.NewLine + raw,
                        null, null, "ConvertOfxDocumentToStatementTransactionsAsync");
                    // The 400 body is a fixed sentence. The raw request text goes only into the
                    // log and is never echoed back to the client.
                    return BadRequest("getStatementTransactionsFromOfxRequest is null");
                }

                // The context pairs the authenticated login id with the company and user ids the
                // client sent. The two user ids are separate arguments, so the request can name a
                // user other than the one signed in. The context is built before the inner try, so
                // an exception from the constructor is not mapped by the switch below. Such an
                // exception leaves the action after the finally trace.
                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The model result is cast to the concrete response type. A null result casts
                    // to null and leads to 404 below. An object of any other type makes the cast
                    // throw InvalidCastException, which reaches the default case and becomes a 500
                    // carrying the exception message.
                    GetStatementTransactionsResponse response =
                        ((GetStatementTransactionsResponse)
                            await TimeExpenseModel.ConvertOfxDocumentToStatementTransactionsAsync(
                                request.OfxDocument,
                                context));

                    // The client gets 404 whenever the model returns nothing. A non-null response
                    // goes out as 200 even if its contents are empty.
                    if (response is null)
                    {
                        return NotFound();
                    }
                    else
                    {
                        return Ok(response);
                    }
                }
                catch (Exception e)
                {
                    // The switch tests the cases from top to bottom and takes the first type that
                    // matches. An exception class that derives from another listed class must keep
                    // its case above the base class, or it will never be reached. Any type that is
                    // not listed falls to the default case.
                    switch (e)
                    {
                        // LoginFailedException becomes 401 Unauthorized. The warning text refers
                        // to the database connection and records the login id but no exception
                        // object, so no stack trace is logged for this case.
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null,
                                "ConvertOfxDocumentToStatementTransactionsAsync");
                            return Unauthorized();

                        // Invalid company and invalid user both become 400. The log line names the
                        // offending id taken from the context, while the response body carries
                        // only the fixed text.
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null,
                                "ConvertOfxDocumentToStatementTransactionsAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null,
                                "ConvertOfxDocumentToStatementTransactionsAsync");
                            return BadRequest("Invalid User");


                        // BadRequestException is the one mapped case whose own message reaches the
                        // client. e.Message is both logged and returned as the 400 body, so
                        // whatever text the model puts in that exception is visible to callers.
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null,
                                "ConvertOfxDocumentToStatementTransactionsAsync");
                            return BadRequest(e.Message);

                        // SQL errors become 500. The full exception object goes to the log, while
                        // the client sees only the text SqlErrors.GetMessage returns for
                        // sqlException.Number, prefixed with "SqlException: ".
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e,
                                "ConvertOfxDocumentToStatementTransactionsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        // Any other exception, including an InvalidCastException from the cast
                        // above, is logged with its object and answered with 500 and the raw
                        // exception message.
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "ConvertOfxDocumentToStatementTransactionsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "ConvertOfxDocumentToStatementTransactionsAsync");
            }
        }

        #endregion

        #region deleting an expense transaction

        /// <summary>
        /// PATCH Transaction/Expense/Delete passes the whole request and the context to
        /// TimeExpenseModel.DeleteExpenseTransactionAsync and answers 200 with no body when the
        /// call completes. The DELETE route further down forwards here, so both verbs share this
        /// null guard and this error mapping.
        /// </summary>
        [HttpPatch]
        [Route("Transaction/Expense/Delete")]
        public async Task<IHttpActionResult> DeleteExpenseTransactionAsync([FromBody]DeleteTransactionRequest request)
        {
            Log.WriteTrace("Start", "DeleteExpenseTransactionAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("deleteExpenseTransactionRequest is null" + Environment.NewLine + raw, null,
                        null, "DeleteExpenseTransactionAsync");
                    return BadRequest("deleteExpenseTransactionRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The delete returns nothing to inspect, so there is no 404 path. Whatever the
                    // model does when the transaction does not exist, this action answers 200
                    // unless an exception comes back, and any exception goes through the switch.
                    await TimeExpenseModel.DeleteExpenseTransactionAsync(request, context);
                    return Ok();
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null,
                                "DeleteExpenseTransactionAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null,
                                "DeleteExpenseTransactionAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null,
                                "DeleteExpenseTransactionAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null,
                                "DeleteExpenseTransactionAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "DeleteExpenseTransactionAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "DeleteExpenseTransactionAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "DeleteExpenseTransactionAsync");
            }
        }

        /// <summary>
        /// DELETE Transaction/Expense is a second route for the same operation. It awaits
        /// DeleteExpenseTransactionAsync with the same request and returns that result unchanged.
        /// The log therefore shows nested traces: this action's Start, the inner Start and End,
        /// then this action's End.
        /// </summary>
        [HttpDelete]
        [Route("Transaction/Expense")]
        public async Task<IHttpActionResult> DeleteExpenseTransactionObsoleteAsync([FromBody] DeleteTransactionRequest request)
        {
            Log.WriteTrace("Start", "DeleteExpenseTransactionObsoleteAsync");
            try
            {
                // Nothing is checked here. A null request is caught and logged by the PATCH action
                // under that action's own method name, and its 400 is passed back through this
                // method.
                return await DeleteExpenseTransactionAsync(request);
            }
            finally
            {
                Log.WriteTrace("End", "DeleteExpenseTransactionObsoleteAsync");
            }
        }
        #endregion

        #region deleting a time transaction

        /// <summary>
        /// PATCH Transaction/Time/Delete matches the expense delete but calls
        /// TimeExpenseModel.DeleteTimeTransactionAsync. Both deletes accept the same
        /// DeleteTransactionRequest type, so the route alone decides which kind of transaction the
        /// model is asked to remove.
        /// </summary>
        [HttpPatch]
        [Route("Transaction/Time/Delete")]
        public async Task<IHttpActionResult> DeleteTimeTransactionAsync([FromBody]DeleteTransactionRequest request)
        {
            Log.WriteTrace("Start", "DeleteTimeTransactionAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("deleteTimeTransactionRequest is null" + Environment.NewLine + raw, null, null,
                        "DeleteTimeTransactionAsync");
                    return BadRequest("deleteTimeTransactionRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // As with the expense delete, the action returns 200 with no body once this
                    // call completes without throwing. There is no response object and no 404
                    // branch.
                    await TimeExpenseModel.DeleteTimeTransactionAsync(request, context);

                    return Ok();

                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null,
                                "DeleteTimeTransactionAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null,
                                "DeleteTimeTransactionAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null,
                                "DeleteTimeTransactionAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null,
                                "DeleteTimeTransactionAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "DeleteTimeTransactionAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "DeleteTimeTransactionAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "DeleteTimeTransactionAsync");
            }
        }

        /// <summary>
        /// DELETE Transaction/Time forwards the request to the PATCH time delete and returns that
        /// result unchanged. The log shows nested Start and End traces for the two methods.
        /// </summary>
        [HttpDelete]
        [Route("Transaction/Time")]
        public async Task<IHttpActionResult> DeleteTimeTransactionObsoleteAsync([FromBody] DeleteTransactionRequest request)
        {
            Log.WriteTrace("Start", "DeleteTimeTransactionObsoleteAsync");
            try
            {
                // Validation, context creation and exception mapping all happen inside the called
                // action. Only exceptions that escape that action pass through here, and this
                // method's finally still writes its End trace.
                return await DeleteTimeTransactionAsync(request);
            }
            finally
            {
                Log.WriteTrace("End", "DeleteTimeTransactionObsoleteAsync");
            }
        }

        #endregion

        #region getting day summary

        /// <summary>
        /// POST DaySummary sends only request.Date and the context to
        /// TimeExpenseModel.GetDaySummaryAsync. The result is cast to GetDaySummaryResponse, and a
        /// null result is answered with 404. The action uses POST even though it only reads,
        /// because the parameters travel in the body.
        /// </summary>
        [HttpPost]
        [Route("DaySummary")]
        public async Task<IHttpActionResult> GetDaySummaryAsync([FromBody] GetDaySummaryRequest request)
        {
            Log.WriteTrace("Start", "GetDaySummaryAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetDaySummaryRequest is null" + Environment.NewLine + raw, null, null, "GetDaySummaryAsync");
                    return BadRequest("GetDaySummaryRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The date is forwarded exactly as the client sent it, with no check in this
                    // action. Any rejection has to come from the model as one of the mapped
                    // exceptions.
                    GetDaySummaryResponse response =
                        ((GetDaySummaryResponse)
                            await TimeExpenseModel.GetDaySummaryAsync(
                                request.Date, context));

                    if (response is null)
                    {
                        return NotFound();
                    }
                    else
                    {
                        return Ok(response);
                    }
                }
                catch (Exception e)
                {

                    switch (e)
                    {

                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetDaySummaryAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId,
                                null, "GetDaySummaryAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetDaySummaryAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetDaySummaryAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetDaySummaryAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetDaySummaryAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetDaySummaryAsync");
            }
        }

        #endregion

        #region getting emulate users

        /// <summary>
        /// POST EmulateUsers returns the GetEmulateUsersResponse from
        /// TimeExpenseModel.GetEmulateUsersAsync. The model call receives only the context, and a
        /// null result becomes 404.
        /// </summary>
        [HttpPost]
        [Route("EmulateUsers")]
        public async Task<IHttpActionResult> GetEmulateUsersAsync([FromBody]GetEmulateUsersRequest request)
        {
            Log.WriteTrace("Start", "GetEmulateUsersAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetEmulateUsersRequest is null" + Environment.NewLine + raw, null, null, "GetEmulateUsersAsync");
                    return BadRequest("GetEmulateUsersRequest is null");
                }

                // Unlike the other actions, this context's user id is the signed-in login id, not
                // a value from the request. Only CompanyId is read from GetEmulateUsersRequest, so
                // the model always receives the caller's own login id as the user.
                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);
                try
                {
                    GetEmulateUsersResponse response =
                        ((GetEmulateUsersResponse)
                            await TimeExpenseModel.GetEmulateUsersAsync(context));

                    if (response is null)
                    {
                        return NotFound();
                    }
                    else
                    {
                        return Ok(response);
                    }
                }
                catch (Exception e)
                {

                    switch (e)
                    {

                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetEmulateUsersAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId,
                                null, "GetEmulateUsersAsync");
                            return BadRequest("Invalid Company");

                        // In this action context.UserId equals the login id, so an "Invalid User"
                        // log line names the signed-in login itself.
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetEmulateUsersAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetEmulateUsersAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetEmulateUsersAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetEmulateUsersAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetEmulateUsersAsync");
            }
        }

        #endregion

        #region getting an expense transaction

        /// <summary>
        /// POST Transaction/Expense reads one expense transaction: request.TransactionNumber and
        /// the context go to TimeExpenseModel.GetExpenseTransactionAsync. PUT, PATCH and DELETE on
        /// the same path save, update and delete, so only the verb selects this action.
        /// </summary>
        [HttpPost]
        [Route("Transaction/Expense")]
        public async Task<IHttpActionResult> GetExpenseTransactionAsync([FromBody] GetTransactionRequest request)
        {
            Log.WriteTrace("Start", "GetExpenseTransactionAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetExpenseTransactionRequest is null" + Environment.NewLine + raw, null, null, "GetExpenseTransactionAsync");
                    return BadRequest("GetExpenseTransactionRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    GetExpenseTransactionResponse response =
                        ((GetExpenseTransactionResponse)
                            await TimeExpenseModel.GetExpenseTransactionAsync(request.TransactionNumber, context));

                    // Whatever makes the model return null, the client gets 404 with no body. A
                    // found transaction is returned as the full GetExpenseTransactionResponse.
                    if (response is null)
                    {
                        return NotFound();
                    }
                    else
                    {
                        return Ok(response);
                    }
                }
                catch (Exception e)
                {

                    switch (e)
                    {

                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetExpenseTransactionAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId,
                                null, "GetExpenseTransactionAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetExpenseTransactionAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetExpenseTransactionAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetExpenseTransactionAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetExpenseTransactionAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetExpenseTransactionAsync");
            }
        }
        #endregion

        #region getting month summary

        /// <summary>
        /// POST MonthSummary sends request.StartDate and request.EndDate, in that order, with the
        /// context to TimeExpenseModel.GetMonthSummaryAsync. A null result becomes 404.
        /// </summary>
        [HttpPost]
        [Route("MonthSummary")]
        public async Task<IHttpActionResult> GetMonthSummaryAsync([FromBody] GetMonthSummaryRequest request)
        {
            Log.WriteTrace("Start", "GetMonthSummaryAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetMonthSummaryRequest is null" + Environment.NewLine + raw, null, null, "GetMonthSummaryAsync");
                    return BadRequest("GetMonthSummaryRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // No ordering between the two dates is checked here. A StartDate later than
                    // EndDate goes to the model unchanged, and any exception the model raises is
                    // handled by the switch below.
                    GetMonthSummaryResponse response =
                        ((GetMonthSummaryResponse)
                            await TimeExpenseModel.GetMonthSummaryAsync(
                                request.StartDate, request.EndDate, context));

                    if (response is null)
                    {
                        return NotFound();
                    }
                    else
                    {
                        return Ok(response);
                    }
                }
                catch (Exception e)
                {

                    switch (e)
                    {

                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetMonthSummaryAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId,
                                null, "GetMonthSummaryAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetMonthSummaryAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetMonthSummaryAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetMonthSummaryAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetMonthSummaryAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetMonthSummaryAsync");
            }
        }
        #endregion

        #region getting rejected transactions

        /// <summary>
        /// POST RejectedTransactions takes the plain V1 Request, picked by the using alias at the
        /// top of the file. Only its CompanyId and UserId are read, and both go into the context.
        /// </summary>
        [HttpPost]
        [Route("RejectedTransactions")]
        public async Task<IHttpActionResult> GetRejectedTransactionsAsync([FromBody] Request request)
        {
            Log.WriteTrace("Start", "GetRejectedTransactionsAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getRejectedTransactionsRequest is null" + Environment.NewLine + raw, null, null,
                        "GetRejectedTransactionsAsync");
                    return BadRequest("getRejectedTransactionsRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The model call receives nothing but the context, so the company and user ids
                    // in the body are the whole query. A null result is answered with 404.
                    GetRejectedTransactionsResponse response =
                        ((GetRejectedTransactionsResponse)
                            await TimeExpenseModel.GetRejectedTransactionsAsync(context));

                    if (response is null)
                    {
                        return NotFound();
                    }
                    else
                    {
                        return Ok(response);
                    }
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null,
                                "GetRejectedTransactionsAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null,
                                "GetRejectedTransactionsAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null,
                                "GetRejectedTransactionsAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null,
                                "GetRejectedTransactionsAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetRejectedTransactionsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetRejectedTransactionsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetRejectedTransactionsAsync");
            }
        }
        #endregion

        #region getting reports

        /// <summary>
        /// POST Report/List returns the GetReportsResponse from
        /// TimeExpenseModel.GetReportListAsync. It reads only CompanyId and UserId from the V1
        /// Request.
        /// </summary>
        [HttpPost]
        [Route("Report/List")]
        public async Task<IHttpActionResult> GetReportsAsync([FromBody] Request request)
        {
            Log.WriteTrace("Start", "GetReportsAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getReportsRequest is null" + Environment.NewLine + raw, null, null,
                        "GetReportsAsync");
                    return BadRequest("getReportsRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // request.UserId reaches the model twice: once as the explicit argument and
                    // once inside the context.
                    GetReportsResponse response =
                        ((GetReportsResponse)
                            await TimeExpenseModel.GetReportListAsync(request.UserId, context));

                    // There is no null check on the response here. Whatever the cast yields, null
                    // included, is passed to Ok, so a null result is answered with 200 rather than
                    // 404.
                    return Ok(response);

                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null,
                                "GetReportsAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null,
                                "GetReportsAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null,
                                "GetReportsAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetReportsAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetReportsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetReportsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetReportsAsync");
            }
        }

        #endregion

        #region getting statement transactions

        /// <summary>
        /// POST StatementTransactions lists statement transactions for the context. PUT saves and
        /// PATCH updates on the same path. The response type is the same
        /// GetStatementTransactionsResponse that the Ofx conversion returns.
        /// </summary>
        [HttpPost]
        [Route("StatementTransactions")]
        public async Task<IHttpActionResult> GetStatementTransactionsAsync([FromBody]Request request)
        {
            Log.WriteTrace("Start", "GetStatementTransactionsAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getStatementTransactionsRequest is null" + Environment.NewLine + raw, null, null, "GetStatementTransactionsAsync");
                    return BadRequest("getStatementTransactionsRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // Only the context is passed to the model. A null result becomes 404, and a
                    // non-null one is returned as it is.
                    GetStatementTransactionsResponse response =
                        ((GetStatementTransactionsResponse)
                            await TimeExpenseModel.GetStatementTransactionsAsync(context));

                    if (response is null)
                    {
                        return NotFound();
                    }
                    else
                    {
                        return Ok(response);
                    }
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetStatementTransactionsAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "GetStatementTransactionsAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetStatementTransactionsAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetStatementTransactionsAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetStatementTransactionsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetStatementTransactionsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetStatementTransactionsAsync");
            }
        }

        #endregion

        #region getting submission list

        /// <summary>
        /// POST Submission/List forwards request.StartFrom with the context to
        /// TimeExpenseModel.GetSubmissionListAsync. A null result becomes 404. Like the Ofx action,
        /// it relies on Web API's default body binding for its complex parameter instead of
        /// [FromBody].
        /// </summary>
        [HttpPost]
        [Route("Submission/List")]
        public async Task<IHttpActionResult> GetSubmissionListAsync(GetSubmissionListRequest request)
        {
            Log.WriteTrace("Start", "GetSubmissionListAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getSubmissionListRequest is null" + Environment.NewLine + raw, null, null, "GetSubmissionListAsync");
                    return BadRequest("getSubmissionListRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // StartFrom is passed through untouched. This action applies no check or
                    // default to it.
                    GetSubmissionListResponse response =
                        ((GetSubmissionListResponse)
                            await TimeExpenseModel.GetSubmissionListAsync(request.StartFrom, context));

                    if (response is null)
                    {
                        return NotFound();
                    }
                    else
                    {
                        return Ok(response);
                    }
                }
                catch (Exception e)
                {

                    switch (e)
                    {

                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetSubmissionListAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId,
                                null, "GetSubmissionListAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetSubmissionListAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetSubmissionListAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetSubmissionListAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetSubmissionListAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetSubmissionListAsync");
            }
        }

        #endregion

        #region getting submission transactions

        /// <summary>
        /// POST Submission/Transactions reads the transactions of one submission, selected by
        /// request.SubmissionDateTime. PUT on the same path runs SaveSubmissionTransactionsAsync.
        /// This read applies no time window to SubmissionDateTime, whereas the save rejects values
        /// more than 25 hours from server time.
        /// </summary>
        [HttpPost]
        [Route("Submission/Transactions")]
        public async Task<IHttpActionResult> GetSubmissionTransactionsAsync(GetSubmissionTransactionsRequest request)
        {
            Log.WriteTrace("Start", "GetSubmissionTransactionsAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getSubmissionTransactionsRequest is null" + Environment.NewLine + raw, null, null,
                        "GetSubmissionTransactionsAsync");
                    return BadRequest("getSubmissionTransactionsRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The submission timestamp and the context are the only inputs to the model. A
                    // null result becomes 404.
                    GetSubmissionTransactionsResponse response =
                        ((GetSubmissionTransactionsResponse)
                            await TimeExpenseModel.GetSubmissionTransactionsAsync(request.SubmissionDateTime, context));

                    if (response is null)
                    {
                        return NotFound();
                    }
                    else
                    {
                        return Ok(response);
                    }
                }
                catch (Exception e)
                {

                    switch (e)
                    {

                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null,
                                "GetSubmissionTransactionsAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId,
                                null, "GetSubmissionTransactionsAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null,
                                "GetSubmissionTransactionsAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null,
                                "GetSubmissionTransactionsAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetSubmissionTransactionsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetSubmissionTransactionsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetSubmissionTransactionsAsync");
            }
        }

        #endregion

        #region getting a time transaction

        /// <summary>
        /// POST Transaction/Time reads one time transaction by request.TransactionNumber. It uses
        /// the same GetTransactionRequest type as the expense read, so the route is what selects
        /// TimeExpenseModel.GetTimeTransactionAsync over the expense method.
        /// </summary>
        [HttpPost]
        [Route("Transaction/Time")]
        public async Task<IHttpActionResult> GetTimeTransactionAsync([FromBody] GetTransactionRequest request)
        {
            Log.WriteTrace("Start", "GetTimeTransactionAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetTimeTransactionRequest is null" + Environment.NewLine + raw, null, null, "GetTimeTransactionAsync");
                    return BadRequest("GetTimeTransactionRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The result is cast to GetTimeTransactionResponse. A null result becomes 404,
                    // and an object of another type ends in the default 500 case.
                    GetTimeTransactionResponse response =
                        ((GetTimeTransactionResponse)
                            await TimeExpenseModel.GetTimeTransactionAsync(request.TransactionNumber, context));

                    if (response is null)
                    {
                        return NotFound();
                    }
                    else
                    {
                        return Ok(response);
                    }
                }
                catch (Exception e)
                {

                    switch (e)
                    {

                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetTimeTransactionAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId,
                                null, "GetTimeTransactionAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetTimeTransactionAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetTimeTransactionAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetTimeTransactionAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetTimeTransactionAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetTimeTransactionAsync");
            }
        }
        #endregion

        #region getting week summary

        /// <summary>
        /// POST WeekSummary forwards request.StartDate and the context to
        /// TimeExpenseModel.GetWeekSummaryAsync. No end date appears in this call. A null result
        /// becomes 404.
        /// </summary>
        [HttpPost]
        [Route("WeekSummary")]
        public async Task<IHttpActionResult> GetWeekSummaryAsync([FromBody] GetWeekSummaryRequest request)
        {
            Log.WriteTrace("Start", "GetWeekSummaryAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetWeekSummaryRequest is null" + Environment.NewLine + raw, null, null, "GetWeekSummaryAsync");
                    return BadRequest("GetWeekSummaryRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The start date goes to the model as sent, with no check or adjustment in
                    // this action.
                    GetWeekSummaryResponse response =
                        ((GetWeekSummaryResponse)
                            await TimeExpenseModel.GetWeekSummaryAsync(
                                request.StartDate, context));

                    if (response is null)
                    {
                        return NotFound();
                    }
                    else
                    {
                        return Ok(response);
                    }
                }
                catch (Exception e)
                {

                    switch (e)
                    {

                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetWeekSummaryAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId,
                                null, "GetWeekSummaryAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetWeekSummaryAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetWeekSummaryAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetWeekSummaryAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetWeekSummaryAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetWeekSummaryAsync");
            }
        }

        #endregion

        #region getting week summary all companies

        /// <summary>
        /// POST WeekSummary/AllCompanies reuses GetWeekSummaryRequest. Like the single-company
        /// action, it sends only StartDate and the context, and the context still holds
        /// request.CompanyId. Its null-request log line and 400 text name
        /// getWeekSummaryAllCompaniesRequest, which sets them apart from the WeekSummary action's
        /// messages.
        /// </summary>
        [HttpPost]
        [Route("WeekSummary/AllCompanies")]
        public async Task<IHttpActionResult> GetWeekSummaryAllCompaniesAsync([FromBody] GetWeekSummaryRequest request)
        {
            Log.WriteTrace("Start", "GetWeekSummaryAllCompaniesAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getWeekSummaryAllCompaniesRequest is null" + Environment.NewLine + raw, null, null,
                        "GetWeekSummaryAllCompaniesAsync");
                    return BadRequest("getWeekSummaryAllCompaniesRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    GetWeekSummaryAllCompaniesResponse response =
                        ((GetWeekSummaryAllCompaniesResponse)
                            await TimeExpenseModel.GetWeekSummaryAllCompaniesAsync(
                                request.StartDate, context));

                    if (response is null)
                    {
                        return NotFound();
                    }
                    else
                    {
                        return Ok(response);
                    }
                }
                catch (Exception e)
                {

                    switch (e)
                    {

                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetWeekSummaryAllCompaniesAsync");
                            return Unauthorized();

                        // An InvalidCompanyException here logs context.CompanyId, the single
                        // company taken from the request, even though the model call is named for
                        // all companies.
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId,
                                null, "GetWeekSummaryAllCompaniesAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetWeekSummaryAllCompaniesAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetWeekSummaryAllCompaniesAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetWeekSummaryAllCompaniesAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetWeekSummaryAllCompaniesAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetWeekSummaryAllCompaniesAsync");
            }
        }

        #endregion

        #region preparing a report

        /// <summary>
        /// POST Report/Prepare stores the whole request through SessionModel.SaveAsync under a new
        /// random key and returns that key as PrepareReportResponse.Context. TimeExpenseModel is
        /// not called. The same exception switch still wraps the save and the response
        /// construction.
        /// </summary>
        [HttpPost]
        [Route("Report/Prepare")]
        public async Task<IHttpActionResult> PrepareReportAsync([FromBody] PrepareReportRequest request)
        {
            Log.WriteTrace("Start", "PrepareReportAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("prepareReportRequest is null" + Environment.NewLine + raw, null, null,
                        "PrepareReportAsync");
                    return BadRequest("prepareReportRequest is null");
                }

                // The context is built as in the other actions, but only its LoginUserId is passed
                // on, to SaveAsync. CompanyId and UserId travel inside the saved request and
                // appear in the log lines below.
                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // Format "N" renders the Guid as 32 hexadecimal digits with no hyphens or
                    // braces. A new key is made on every call, so two calls with an identical
                    // request still get different keys.
                    var contextId = Guid.NewGuid().ToString("N");

                    // The key is saved before the response is built, so a client never receives a
                    // key whose save threw. Any exception here skips the response and goes to the
                    // switch.
                    await SessionModel.SaveAsync(contextId, context?.LoginUserId, request);

                    // The response carries only the key. Neither the request nor any report data
                    // is returned.
                    PrepareReportResponse response =
                        new()
                        {
                            Context = contextId
                        };

                    return Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null,
                                "PrepareReportAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null,
                                "PrepareReportAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null,
                                "PrepareReportAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "PrepareReportAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "PrepareReportAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "PrepareReportAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "PrepareReportAsync");
            }
        }
        #endregion

        #region saving an expense transaction
        /// <summary>
        /// PUT Transaction/Expense sends the whole SaveExpenseTransactionRequest and the context to
        /// TimeExpenseModel.SaveExpenseTransactionAsync. It returns the resulting
        /// SaveExpenseTransactionResponse, or 404 when the model returns null.
        /// </summary>
        [HttpPut]
        [Route("Transaction/Expense")]
        public async Task<IHttpActionResult> SaveExpenseTransactionAsync(
            [FromBody] SaveExpenseTransactionRequest request)
        {
            Log.WriteTrace("Start", "SaveExpenseTransactionAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("SaveExpenseTransactionRequest is null" + Environment.NewLine + raw, null, null,
                        "SaveExpenseTransactionAsync");
                    return BadRequest("SaveExpenseTransactionRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // Validation of the expense fields is left to the model. A BadRequestException
                    // from the model is answered with its own message as the 400 body.
                    SaveExpenseTransactionResponse response =
                        ((SaveExpenseTransactionResponse)
                            await TimeExpenseModel.SaveExpenseTransactionAsync(request, context));

                    if (response is null)
                    {
                        return NotFound();
                    }
                    else
                    {
                        return Ok(response);
                    }
                }
                catch (Exception e)
                {

                    switch (e)
                    {

                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "SaveExpenseTransactionAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId,
                                null, "SaveExpenseTransactionAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "SaveExpenseTransactionAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "SaveExpenseTransactionAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "SaveExpenseTransactionAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "SaveExpenseTransactionAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "SaveExpenseTransactionAsync");
            }
        }



        #endregion

        #region saving statement transactions
        /// <summary>
        /// PUT StatementTransactions saves a batch of statement transactions and answers with the
        /// CountResponse from TimeExpenseModel.SaveStatementTransactionsAsync. The PATCH update on
        /// the same path accepts the same request type.
        /// </summary>
        [HttpPut]
        [Route("StatementTransactions")]
        public async Task<IHttpActionResult> SaveStatementTransactionsAsync(
            [FromBody] SaveStatementTransactionsRequest request)
        {
            Log.WriteTrace("Start", "SaveStatementTransactionsAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("SaveExpenseTransactionRequest is null" + Environment.NewLine + raw, null, null,
                        "SaveStatementTransactionsAsync");
                    return BadRequest("SaveExpenseTransactionRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // CountResponse is the V1 type chosen by the using alias. As with the report
                    // list, the result goes to Ok without a null check, so a null result yields
                    // 200.
                    CountResponse response =
                        ((CountResponse)
                            await TimeExpenseModel.SaveStatementTransactionsAsync(request, context));

                    return Ok(response);

                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "SaveStatementTransactionsAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId,
                                null, "SaveStatementTransactionsAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "SaveStatementTransactionsAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "SaveStatementTransactionsAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "SaveStatementTransactionsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "SaveStatementTransactionsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "SaveStatementTransactionsAsync");
            }
        }

        #endregion

        #region saving submission transactions
        /// <summary>
        /// PUT Submission/Transactions passes request.SubmissionDateTime and
        /// request.TransactionNumbers with the context to
        /// TimeExpenseModel.SaveSubmissionTransactionsAsync and returns the CountResponse it
        /// produces. It is the only action that checks a request value, beyond null, before calling
        /// the model.
        /// </summary>
        [HttpPut]
        [Route("Submission/Transactions")]
        public async Task<IHttpActionResult> SaveSubmissionTransactionsAsync(SaveSubmissionTransactionsRequest request)
        {
            Log.WriteTrace("Start", "SaveSubmissionTransactionsAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("saveSubmissionTransactionsRequest is null" + Environment.NewLine + raw, null, null,
                        "SaveSubmissionTransactionsAsync");
                    return BadRequest("saveSubmissionTransactionsRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);

                // Server local time from DateTime.Now passes through the ToUnspecifiedKind
                // extension before the comparison. DateTime comparison looks only at tick values
                // and ignores Kind, so the window is measured on the wall-clock values as given,
                // with no time zone conversion of either side.
                DateTime serverTime = DateTime.Now.ToUnspecifiedKind();
                // The window is 25 hours on either side of server time. The comparisons are
                // strict, so the bounds themselves pass. Example with server time 10:00: 11:00 the
                // next day (exactly +25 h) is accepted, 11:01 the next day is rejected, and 09:00
                // the previous day (exactly -25 h) is accepted. The check sits outside the inner
                // try, after the context is built.
                if (request.SubmissionDateTime > serverTime.AddHours(25)
                    || request.SubmissionDateTime < serverTime.AddHours(-25))
                {
                    // The warning records both the submitted value and the server time used for
                    // the check. The 400 body shows only the submitted value.
                    await Log.WarnAsync(
                        $"SubmissionDateTime is out of range: {request.SubmissionDateTime}; Current Server DateTime: {serverTime}",
                        context?.LoginUserId, null,
                        "SaveSubmissionTransactionsAsync");
                    return BadRequest($"Submission Date & Time is out of range: {request.SubmissionDateTime}");
                }

                try
                {
                    // This action does not inspect TransactionNumbers, so an empty list or
                    // duplicate entries reach the model unchanged. The count returned is whatever
                    // the model reports.
                    CountResponse response = (CountResponse)await TimeExpenseModel.SaveSubmissionTransactionsAsync(
                        request.SubmissionDateTime, request.TransactionNumbers, context);

                    // A successful save is always 200 with the count body. The null-response
                    // branch used by the single-transaction saves does not exist here.
                    return Ok(response);

                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "SaveSubmissionTransactionsAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId,
                                null, "SaveSubmissionTransactionsAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "SaveSubmissionTransactionsAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "SaveSubmissionTransactionsAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "SaveSubmissionTransactionsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "SaveSubmissionTransactionsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "SaveSubmissionTransactionsAsync");
            }
        }

        #endregion

        #region saving a time transaction
        /// <summary>
        /// PUT Transaction/Time sends the whole SaveTimeTransactionRequest and the context to
        /// TimeExpenseModel.SaveTimeTransactionAsync. It returns the resulting
        /// SaveTimeTransactionResponse, or 404 when the model returns null.
        /// </summary>
        [HttpPut]
        [Route("Transaction/Time")]
        public async Task<IHttpActionResult> SaveTimeTransactionAsync([FromBody] SaveTimeTransactionRequest request)
        {
            Log.WriteTrace("Start", "SaveTimeTransactionAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("SaveTimeTransactionRequest is null" + Environment.NewLine + raw, null, null, "SaveTimeTransactionAsync");
                    return BadRequest("SaveTimeTransactionRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The cast fixes the response type. A model result of another type throws
                    // InvalidCastException here and ends in the default 500 case.
                    SaveTimeTransactionResponse response =
                        ((SaveTimeTransactionResponse)
                            await TimeExpenseModel.SaveTimeTransactionAsync(request, context));

                    if (response is null)
                    {
                        return NotFound();
                    }
                    else
                    {
                        return Ok(response);
                    }
                }
                catch (Exception e)
                {

                    switch (e)
                    {

                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "SaveTimeTransactionAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId,
                                null, "SaveTimeTransactionAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "SaveTimeTransactionAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "SaveTimeTransactionAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "SaveTimeTransactionAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "SaveTimeTransactionAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "SaveTimeTransactionAsync");
            }
        }

        #endregion

        #region saving a time transaction using defaults
        /// <summary>
        /// PUT Transaction/Time/UseDefaultValues takes SaveTimeTransactionUsingDefaultsRequest and
        /// calls TimeExpenseModel.SaveTimeTransactionUsingDefaultsAsync. It answers with the same
        /// SaveTimeTransactionResponse type as the full save, so both saves return the same shape
        /// of result.
        /// </summary>
        [HttpPut]
        [Route("Transaction/Time/UseDefaultValues")]
        public async Task<IHttpActionResult> SaveTimeTransactionUsingDefaultsAsync([FromBody] SaveTimeTransactionUsingDefaultsRequest request)
        {
            Log.WriteTrace("Start", "SaveTimeTransactionUsingDefaultsAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("SaveTimeTransactionUsingDefaultsRequest is null" + Environment.NewLine + raw, null, null, "SaveTimeTransactionUsingDefaultsAsync");
                    return BadRequest("SaveTimeTransactionUsingDefaultsRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // As in the full save, a null result becomes 404 and a result of another type
                    // leads to the default 500 case.
                    SaveTimeTransactionResponse response =
                        ((SaveTimeTransactionResponse)
                            await TimeExpenseModel.SaveTimeTransactionUsingDefaultsAsync(request, context));

                    if (response is null)
                    {
                        return NotFound();
                    }
                    else
                    {
                        return Ok(response);
                    }
                }
                catch (Exception e)
                {

                    switch (e)
                    {

                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "SaveTimeTransactionUsingDefaultsAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId,
                                null, "SaveTimeTransactionUsingDefaultsAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "SaveTimeTransactionUsingDefaultsAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "SaveTimeTransactionUsingDefaultsAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "SaveTimeTransactionUsingDefaultsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "SaveTimeTransactionUsingDefaultsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "SaveTimeTransactionUsingDefaultsAsync");
            }
        }

        #endregion

        #region updating an expense transaction

        /// <summary>
        /// PATCH Transaction/Expense updates an expense transaction through
        /// TimeExpenseModel.UpdateExpenseTransactionAsync. It returns an
        /// UpdateExpenseTransactionResponse, or 404 when the model returns null. Deletion uses
        /// PATCH on Transaction/Expense/Delete, so the path suffix keeps these two PATCH actions
        /// apart.
        /// </summary>
        [HttpPatch]
        [Route("Transaction/Expense")]
        public async Task<IHttpActionResult> UpdateExpenseTransactionAsync(
            [FromBody] UpdateExpenseTransactionRequest request)
        {
            Log.WriteTrace("Start", "UpdateExpenseTransactionAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("UpdateExpenseTransactionRequest is null" + Environment.NewLine + raw, null, null,
                        "UpdateExpenseTransactionAsync");
                    return BadRequest("UpdateExpenseTransactionRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The whole request goes to the model together with the context, and any field
                    // checks happen there.
                    UpdateExpenseTransactionResponse response =
                        ((UpdateExpenseTransactionResponse)
                            await TimeExpenseModel.UpdateExpenseTransactionAsync(request, context));

                    if (response is null)
                    {
                        return NotFound();
                    }
                    else
                    {
                        return Ok(response);
                    }
                }
                catch (Exception e)
                {

                    switch (e)
                    {

                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "UpdateExpenseTransactionAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId,
                                null, "UpdateExpenseTransactionAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "UpdateExpenseTransactionAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "UpdateExpenseTransactionAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "UpdateExpenseTransactionAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "UpdateExpenseTransactionAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "UpdateExpenseTransactionAsync");
            }
        }

        #endregion

        #region updating statement transactions

        /// <summary>
        /// PATCH StatementTransactions takes the same SaveStatementTransactionsRequest as the PUT
        /// save but calls TimeExpenseModel.UpdateStatementTransactionsAsync. The verb is the only
        /// thing that decides between saving and updating.
        /// </summary>
        [HttpPatch]
        [Route("StatementTransactions")]
        public async Task<IHttpActionResult> UpdateStatementTransactionsAsync(
            [FromBody] SaveStatementTransactionsRequest request)
        {
            Log.WriteTrace("Start", "UpdateStatementTransactionsAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("SaveExpenseTransactionRequest is null" + Environment.NewLine + raw, null, null,
                        "UpdateStatementTransactionsAsync");
                    return BadRequest("SaveExpenseTransactionRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // As with the PUT save, the CountResponse is returned without a null check, so
                    // a null result is answered with 200.
                    CountResponse response = (CountResponse)
                        await TimeExpenseModel.UpdateStatementTransactionsAsync(request, context);


                    return Ok(response);


                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "UpdateStatementTransactionsAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId,
                                null, "UpdateStatementTransactionsAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "UpdateStatementTransactionsAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "UpdateStatementTransactionsAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "UpdateStatementTransactionsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "UpdateStatementTransactionsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "UpdateStatementTransactionsAsync");
            }
        }

        #endregion

        #region updating a time transaction

        /// <summary>
        /// PATCH Transaction/Time updates a time transaction through
        /// TimeExpenseModel.UpdateTimeTransactionAsync. It returns an
        /// UpdateTimeTransactionResponse, or 404 when the model returns null. Deleting a time
        /// transaction uses PATCH on the separate Transaction/Time/Delete path.
        /// </summary>
        [HttpPatch]
        [Route("Transaction/Time")]
        public async Task<IHttpActionResult> UpdateTimeTransactionAsync([FromBody] UpdateTimeTransactionRequest request)
        {
            Log.WriteTrace("Start", "UpdateTimeTransactionAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("UpdateTimeTransactionRequest is null" + Environment.NewLine + raw, null, null,
                        "UpdateTimeTransactionAsync");
                    return BadRequest("UpdateTimeTransactionRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The cast fixes the response type. A model result of another type throws here
                    // and is answered by the default 500 case.
                    UpdateTimeTransactionResponse response =
                        ((UpdateTimeTransactionResponse)
                            await TimeExpenseModel.UpdateTimeTransactionAsync(request, context));

                    if (response is null)
                    {
                        return NotFound();
                    }
                    else
                    {
                        return Ok(response);
                    }
                }
                catch (Exception e)
                {

                    switch (e)
                    {

                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "UpdateTimeTransactionAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId,
                                null, "UpdateTimeTransactionAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "UpdateTimeTransactionAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "UpdateTimeTransactionAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "UpdateTimeTransactionAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "UpdateTimeTransactionAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "UpdateTimeTransactionAsync");
            }
        }

        #endregion

        #region updating a time transaction using defaults

        /// <summary>
        /// PATCH Transaction/Time/UseDefaultValues calls
        /// TimeExpenseModel.UpdateTimeTransactionUsingDefaultsAsync and returns the same
        /// UpdateTimeTransactionResponse type as the full update. PUT on this path is the matching
        /// save.
        /// </summary>
        [HttpPatch]
        [Route("Transaction/Time/UseDefaultValues")]
        public async Task<IHttpActionResult> UpdateTimeTransactionUsingDefaultsAsync([FromBody] UpdateTimeTransactionUsingDefaultsRequest request)
        {
            Log.WriteTrace("Start", "UpdateTimeTransactionUsingDefaultsAsync");
            try
            {
                if (request is null)
                {
                    var raw =
                        await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("UpdateTimeTransactionUsingDefaultsRequest is null" + Environment.NewLine + raw, null, null,
                        "UpdateTimeTransactionUsingDefaultsAsync");
                    return BadRequest("UpdateTimeTransactionUsingDefaultsRequest is null");
                }

                DataAccessContext context = new(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // A null result becomes 404, and a result of another type leads to the default
                    // 500 case, the same as the full update.
                    UpdateTimeTransactionResponse response =
                        ((UpdateTimeTransactionResponse)
                            await TimeExpenseModel.UpdateTimeTransactionUsingDefaultsAsync(request, context));

                    if (response is null)
                    {
                        return NotFound();
                    }
                    else
                    {
                        return Ok(response);
                    }
                }
                catch (Exception e)
                {

                    switch (e)
                    {

                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "UpdateTimeTransactionUsingDefaultsAsync");
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId,
                                null, "UpdateTimeTransactionUsingDefaultsAsync");
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "UpdateTimeTransactionUsingDefaultsAsync");
                            return BadRequest("Invalid User");


                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "UpdateTimeTransactionUsingDefaultsAsync");
                            return BadRequest(e.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "UpdateTimeTransactionUsingDefaultsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "UpdateTimeTransactionUsingDefaultsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError,
                                e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "UpdateTimeTransactionUsingDefaultsAsync");
            }
        }

        #endregion

    }
}
