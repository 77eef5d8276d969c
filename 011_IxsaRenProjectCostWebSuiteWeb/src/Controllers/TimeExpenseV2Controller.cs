/*
 * Serves the version 2 time and expense HTTP API as a set of POST actions, and every action
 * follows the same path. Each one writes a start trace and rejects a null request with 400,
 * logging the raw body. It then builds a DataAccessContext from Authentication.LoginUserId and the
 * company and user ids in the request, hands the work to TimeExpenseModel (or to SessionModel for
 * report preparation), and returns the result as 200. Exceptions from that call go through one
 * ordered type-test chain, repeated in each action: a login failure becomes 401, company, user and
 * bad-request exceptions become 400, and SQL and all other exceptions become 500. A finally block
 * writes the end trace on every exit path, and the controller keeps no instance state between
 * calls.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.ProjectCost.WebSuite.Web.Models;
using IxsaRen.ProjectCost.WebSuite.Web.Models.TimeExpense;

namespace IxsaRen.ProjectCost.WebSuite.Web.Controllers
{
    /// <summary>
    /// Web API runs this role check before any action body, so a caller who is not authenticated or
    /// not in the ProjectCostUser role gets 401 and never reaches the null checks or model calls
    /// below. The prefix places every route in this class under api/v2/time-expense.
    /// </summary>
    [Authorize(Roles = "ProjectCostUser")]
    [RoutePrefix("api/v2/time-expense")]
    public class TimeExpenseV2Controller : ApiController
    {
        /// <summary>
        /// Turns the OFX document text in the request into statement transactions through the model
        /// and returns the model's result as 200 content. The parameter has no FromBody attribute,
        /// but Web API reads complex parameter types from the body by default, so it binds the same
        /// way as the marked actions.
        /// </summary>
        [HttpPost]
        [Route("convert-ofx-to-statement-transactions")]
        public async Task<IHttpActionResult> ConvertOfxDocumentToStatementTransactionsAsync(GetStatementTransactionsFromOfxRequest request)
        {
            // The start trace is written outside the try so it is logged even if a later step
            // throws; its matching end trace is in the finally block.
            Log.WriteTrace("Start");
            try
            {
                // A null parameter means Web API bound no object, for example because the body was
                // empty or did not deserialize into GetStatementTransactionsFromOfxRequest.
                // Returning here keeps the CompanyId and UserId reads below from throwing a null
                // reference.
                if (request == null)
                {
                    // The raw body is read only on this failure path, and it is appended to the
                    // warning after a CRLF so the unbound payload can be inspected in the log.
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getStatementTransactionsFromOfxRequest is null\r\n" + rawRequest);
                    return BadRequest("getStatementTransactionsFromOfxRequest is null");
                }

                // The context pairs the authenticated caller's id with the company and user ids
                // taken from the request body. When the model throws InvalidCompanyException or
                // InvalidUserException for these ids, the catch below turns it into a 400.
                var context = new DataAccessContext
                    (Authentication.LoginUserId, request.CompanyId, request.UserId);

                // Only exceptions raised from the model call inside this inner try are mapped to
                // responses. An exception raised earlier, such as from reading the raw body or
                // building the context, leaves the action unmapped once the finally has run.
                try
                {
                    // The model receives only the OFX document text and the context; no other
                    // request fields are forwarded.
                    var response =
                        await TimeExpenseModel.ConvertOfxDocumentToStatementTransactionsAsync
                        (request.OfxDocument, context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // The branches test the exception's runtime type in a fixed order, and the
                    // first match wins. If one of these exception types derived from another one
                    // tested earlier, it would never reach its own branch.
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        // A LoginFailedException is logged as a database connection failure and
                        // answered with 401 with no message body.
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        // The log records the company id the caller sent, taken from the context,
                        // while the client sees only the fixed text "Invalid Company".
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        // The user id logged here is the one the request supplied. The response
                        // text stays generic and does not echo it back.
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        // This is the only branch that returns the exception's own message to the
                        // client, as the 400 body.
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        // The full SqlException is passed to the logger. The client sees only the
                        // prefix "SqlException: " followed by whatever SqlErrors.GetMessage
                        // returns for the exception's Number.
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
                        // Any exception not matched above becomes a 500 whose body is the
                        // exception's Message, and the exception object itself is logged.
                        await Log.WarnAsync("Exception", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                // The finally block runs on every exit: the early null-request return, the success
                // return and each catch branch. This gives every Start trace a matching End trace.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Deletes the expense transaction described by the request and answers 200 with an empty
        /// body, because the model call returns no value to send.
        /// </summary>
        [HttpPost]
        [Route("delete-expense-transaction")]
        public async Task<IHttpActionResult> DeleteExpenseTransactionAsync([FromBody] DeleteTransactionRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                // This check must run before the context is built, since building it reads
                // CompanyId and UserId from the request.
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("deleteExpenseTransactionRequest is null\r\n" + rawRequest);
                    return BadRequest("deleteExpenseTransactionRequest is null");
                }

                // Unlike the read actions, this one passes the whole request object to the model
                // along with the context, so the model sees both the raw request and the ids
                // copied into the context.
                var context = new DataAccessContext
                    (Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The call is awaited only for completion: returning without an exception is
                    // what makes the action answer Ok().
                    await TimeExpenseModel.DeleteExpenseTransactionAsync(request, context);
                    return Ok();
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    // A failed login stops the delete with 401 and no message. Any other failure
                    // is mapped by the same ordered branches as the rest of the controller.
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        // For a delete, the message of a BadRequestException from the model is
                        // returned verbatim as the 400 body, so its wording is what the client
                        // sees.
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Deletes a time transaction. It takes the same DeleteTransactionRequest type as the
        /// expense delete, so the two routes differ only in which model method receives the
        /// request.
        /// </summary>
        [HttpPost]
        [Route("delete-time-transaction")]
        public async Task<IHttpActionResult> DeleteTimeTransactionAsync([FromBody] DeleteTransactionRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    // The body is re-read here only because binding produced nothing; the warning
                    // text names the time-delete request so it can be told apart from the
                    // expense-delete warning in the log.
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("deleteTimeTransactionRequest is null\r\n" + rawRequest);
                    return BadRequest("deleteTimeTransactionRequest is null");
                }

                var context = new DataAccessContext
                    (Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // As with the expense delete, no result is returned; 200 with no content
                    // follows only when the model completes without throwing.
                    await TimeExpenseModel.DeleteTimeTransactionAsync(request, context);
                    return Ok();
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        // A SQL failure during the delete is logged with the exception, and only
                        // the mapped message for its error number reaches the client.
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Returns the model's summary for the single date in request.Date, for the company and
        /// user named in the context.
        /// </summary>
        [HttpPost]
        [Route("get-day-summary")]
        public async Task<IHttpActionResult> GetDaySummaryAsync([FromBody] GetDaySummaryRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetDaySummaryRequest is null\r\n" + rawRequest);
                    return BadRequest("GetDaySummaryRequest is null");
                }

                // The context is built outside the inner try, so an exception from this
                // constructor is not mapped to a status code. It leaves the action after the end
                // trace is written.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // Only the date and the context are forwarded; no other request fields reach
                    // the model.
                    var response = await TimeExpenseModel.GetDaySummaryAsync(request.Date, context);
                    // This action has no not-found check, so whatever the model returns, including
                    // null, is sent as 200 content.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Returns the emulate-users data from the model. The request type is written with its
        /// namespace, DataContracts.V2.TimeExpense, to select that GetEmulateUsersRequest.
        /// </summary>
        [HttpPost]
        [Route("get-emulate-users")]
        public async Task<IHttpActionResult> GetEmulateUsersAsync([FromBody] DataContracts.V2.TimeExpense.GetEmulateUsersRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetEmulateUsersRequest is null\r\n" + rawRequest);
                    return BadRequest("GetEmulateUsersRequest is null");
                }

                // Both the login id and the user id in this context are
                // Authentication.LoginUserId, so the lookup is made for the caller's own id, and
                // only CompanyId is taken from the body.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);

                try
                {
                    // The context is the only argument, so the company and the caller's id are all
                    // the model has to work from.
                    var response = await TimeExpenseModel.GetEmulateUsersAsync(context);
                    // A null response and a response whose EmulateUsers is null are both treated
                    // as not found; the null-conditional keeps a null response from throwing here.
                    // That case is answered with 400 and the text "Not Found", not with 404.
                    if (response?.EmulateUsers == null)
                    {
                        return BadRequest("Not Found");
                    }
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        // Because UserId in this context is the caller's login id, an
                        // InvalidUserException here logs that login id rather than a value from
                        // the request.
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Fetches one expense transaction by request.TransactionNumber. The same fully qualified
        /// GetTransactionRequest type is used by the time-transaction lookup.
        /// </summary>
        [HttpPost]
        [Route("get-expense-transaction")]
        public async Task<IHttpActionResult> GetExpenseTransactionAsync([FromBody] DataContracts.V2.TimeExpense.GetTransactionRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetExpenseTransactionRequest is null\r\n" + rawRequest);
                    return BadRequest("GetExpenseTransactionRequest is null");
                }

                // Company and user come from the request, so the transaction number is looked up
                // within the company and user the caller names.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The transaction number is passed as received; no range or format check is
                    // made on it before the model call.
                    var response = await TimeExpenseModel.GetExpenseTransactionAsync(request.TransactionNumber, context);
                    // A null result is answered with 400 and "Not Found". This check tests the
                    // response object itself, unlike the time lookup, which tests an inner
                    // Transaction property.
                    if (response == null)
                    {
                        return BadRequest("Not Found");
                    }
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Returns the model's summary over the span from request.StartDate to request.EndDate.
        /// Neither bound is checked here, so ordering and span length are left to the model.
        /// </summary>
        [HttpPost]
        [Route("get-month-summary")]
        public async Task<IHttpActionResult> GetMonthSummaryAsync([FromBody] GetMonthSummaryRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetMonthSummaryRequest is null\r\n" + rawRequest);
                    return BadRequest("GetMonthSummaryRequest is null");
                }
                // The context is built straight after the null check; nothing about the two dates
                // is inspected before the model call.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // StartDate comes before EndDate in the argument list, so the model receives
                    // the two bounds in that order.
                    var response = await TimeExpenseModel.GetMonthSummaryAsync(request.StartDate, request.EndDate, context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        // A BadRequestException from the model, such as one raised for a span the
                        // model does not accept, is returned as 400 with its own message.
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Returns rejected transactions for the context. The base DataContracts.V2.Request type
        /// supplies the company and user ids that build it.
        /// </summary>
        [HttpPost]
        [Route("get-rejected-transactions")]
        public async Task<IHttpActionResult> GetRejectedTransactionsAsync([FromBody] DataContracts.V2.Request request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getRejectedTransactionsRequest is null\r\n" + rawRequest);
                    return BadRequest("getRejectedTransactionsRequest is null");
                }

                // Both ids come from the body, so a caller can ask for another user's rejected
                // transactions. Whether that is allowed is decided by the model, through
                // InvalidUserException or similar.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The context alone selects the data; no other request field is read.
                    var response = await TimeExpenseModel.GetRejectedTransactionsAsync(context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Returns the report list for the requested user, using the same base request type as the
        /// rejected-transaction and statement actions.
        /// </summary>
        [HttpPost]
        [Route("get-report-list")]
        public async Task<IHttpActionResult> GetReportListAsync([FromBody] DataContracts.V2.Request request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getReportsRequest is null\r\n" + rawRequest);
                    return BadRequest("getReportsRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // request.UserId is passed both inside the context and as a separate argument,
                    // so on this route the two always hold the same value.
                    var response = await TimeExpenseModel.GetReportListAsync(request.UserId, context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Returns the model's statement transactions for the context, again taking only company
        /// and user ids from the base request type.
        /// </summary>
        [HttpPost]
        [Route("get-statement-transactions")]
        public async Task<IHttpActionResult> GetStatementTransactionsAsync([FromBody] DataContracts.V2.Request request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getStatementTransactionsRequest is null\r\n" + rawRequest);
                    return BadRequest("getStatementTransactionsRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // Nothing beyond the context is forwarded, so two calls with the same company
                    // and user ids send identical arguments to the model.
                    var response = await TimeExpenseModel.GetStatementTransactionsAsync(context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Returns the model's submission list starting from request.StartFrom. Like the other
        /// actions without FromBody, its complex parameter is still read from the body.
        /// </summary>
        [HttpPost]
        [Route("get-submission-list")]
        public async Task<IHttpActionResult> GetSubmissionListAsync(GetSubmissionListRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getSubmissionListRequest is null\r\n" + rawRequest);
                    return BadRequest("getSubmissionListRequest is null");
                }

                // The submission list is scoped by the company and user ids in this context.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // StartFrom is forwarded without any check of its own in this action.
                    var response = await TimeExpenseModel.GetSubmissionListAsync(request.StartFrom, context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Returns the transactions of one submission, selected by request.SubmissionDateTime.
        /// </summary>
        [HttpPost]
        [Route("get-submission-transactions")]
        public async Task<IHttpActionResult> GetSubmissionTransactionsAsync(GetSubmissionTransactionsRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getSubmissionTransactionsRequest is null\r\n" + rawRequest);
                    return BadRequest("getSubmissionTransactionsRequest is null");
                }

                // The context is built without a blank line before the try, but the order is the
                // same as elsewhere: the null check, then the context, then the guarded model
                // call.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    // The submission date-time is the only selector besides the context, and the
                    // ±25-hour range check applied in SaveSubmissionTransactionsAsync is not
                    // applied here.
                    var response = await TimeExpenseModel.GetSubmissionTransactionsAsync(request.SubmissionDateTime, context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Fetches one time transaction by request.TransactionNumber, using the same request type
        /// as the expense lookup.
        /// </summary>
        [HttpPost]
        [Route("get-time-transaction")]
        public async Task<IHttpActionResult> GetTimeTransactionAsync([FromBody] DataContracts.V2.TimeExpense.GetTransactionRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetTimeTransactionRequest is null\r\n" + rawRequest);
                    return BadRequest("GetTimeTransactionRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The model returns a wrapper object, and the transaction itself is found in
                    // its Transaction property.
                    var response = await TimeExpenseModel.GetTimeTransactionAsync(request.TransactionNumber, context);
                    // Not found is judged by the inner Transaction property: a response with a
                    // null Transaction, or no response at all, is answered with 400 and "Not
                    // Found".
                    if (response?.Transaction == null)
                    {
                        return BadRequest("Not Found");
                    }
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Returns the model's week summary starting at request.StartDate for the single company in
        /// the context.
        /// </summary>
        [HttpPost]
        [Route("get-week-summary")]
        public async Task<IHttpActionResult> GetWeekSummaryAsync([FromBody] GetWeekSummaryRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetWeekSummaryRequest is null\r\n" + rawRequest);
                    return BadRequest("GetWeekSummaryRequest is null");
                }
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // Only the start date is forwarded, so how far the week runs from it is
                    // decided by the model.
                    var response = await TimeExpenseModel.GetWeekSummaryAsync(request.StartDate, context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Uses the same GetWeekSummaryRequest as the single-company week summary but calls the
        /// model's all-companies method.
        /// </summary>
        [HttpPost]
        [Route("get-week-summary-for-all-companies")]
        public async Task<IHttpActionResult> GetWeekSummaryAllCompaniesAsync([FromBody] GetWeekSummaryRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getWeekSummaryAllCompaniesRequest is null\r\n" + rawRequest);
                    return BadRequest("getWeekSummaryAllCompaniesRequest is null");
                }
                // request.CompanyId is still placed in the context even though the summary spans
                // all companies, and it is the value logged if an InvalidCompanyException is
                // raised.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The start date and the context are the only inputs; nothing here limits
                    // which companies are included.
                    var response = await TimeExpenseModel.GetWeekSummaryAllCompaniesAsync(request.StartDate, context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Saves the whole report request through SessionModel under a newly generated key and
        /// returns that key. No TimeExpenseModel method is called.
        /// </summary>
        [HttpPost]
        [Route("prepare-report")]
        public async Task<IHttpActionResult> PrepareReportAsync([FromBody] PrepareReportRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("prepareReportRequest is null\r\n" + rawRequest);
                    return BadRequest("prepareReportRequest is null");
                }

                // The context is built here only to supply LoginUserId to the save and to the log
                // lines in the catch; its company and user ids are not passed to SessionModel.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // Format "N" gives 32 hexadecimal digits with no hyphens. Each call gets a new
                    // key, so two identical requests are saved under two different keys.
                    string contextId = Guid.NewGuid().ToString(
                        "N");
                    // The key, the caller's login id and the entire request are saved together,
                    // and the save must finish before the key is returned.
                    await SessionModel.SaveAsync(contextId, context?.LoginUserId, request);
                    // The response carries only the key, in Context; none of the request data is
                    // echoed back.
                    PrepareReportResponse response =
                        new PrepareReportResponse()
                        {
                            Context = contextId
                        };
                    return Ok(response);
                }

                catch (Exception e)
                {
                    Exception ex = e;
                    // SessionModel.SaveAsync is the only awaited call in this try, so whichever
                    // branch runs describes an exception raised while saving.
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Creates an expense transaction from the full request and returns the model's result as
        /// 200 content.
        /// </summary>
        [HttpPost]
        [Route("save-expense-transaction")]
        public async Task<IHttpActionResult> SaveExpenseTransactionAsync([FromBody] SaveExpenseTransactionRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("SaveExpenseTransactionRequest is null\r\n" + rawRequest);
                    return BadRequest("SaveExpenseTransactionRequest is null");
                }

                // Company and user for the new expense come from the request; the caller's own id
                // is recorded only as LoginUserId.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The whole request goes to the model, so field validation happens there. A
                    // BadRequestException from the model reaches the client as 400 with its
                    // message.
                    var response =
                        await TimeExpenseModel.SaveExpenseTransactionAsync(request, context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Saves statement transactions from a SaveStatementTransactionsRequest.
        /// UpdateStatementTransactionsAsync takes the same request type and differs only in the
        /// model method it calls.
        /// </summary>
        [HttpPost]
        [Route("save-statement-transactions")]
        public async Task<IHttpActionResult> SaveStatementTransactionsAsync([FromBody] SaveStatementTransactionsRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                // A null body stops the save before any model call, so nothing is sent to the
                // model.
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("SaveExpenseTransactionRequest is null\r\n" + rawRequest);
                    return BadRequest("SaveExpenseTransactionRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The model receives the full request and the context, and its result is
                    // returned unchanged as 200 content.
                    var response =
                        await TimeExpenseModel.SaveStatementTransactionsAsync(request, context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Submits a set of transactions under a submission date-time supplied by the caller. This
        /// is the only action that validates a request value itself before calling the model.
        /// </summary>
        [HttpPost]
        [Route("save-submission-transactions")]
        public async Task<IHttpActionResult> SaveSubmissionTransactionsAsync(SaveSubmissionTransactionsRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("saveSubmissionTransactionsRequest is null\r\n" + rawRequest);
                    return BadRequest("saveSubmissionTransactionsRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                // The server's local time is passed through ToUnspecifiedKind. DateTime comparison
                // uses ticks only and ignores Kind, so the checks below compare wall-clock values
                // directly.
                DateTime currentPST = DateTime.Now.ToUnspecifiedKind();
                // The submission time must lie within 25 hours either side of the server time;
                // both bounds are accepted because the tests are strict. For example, with a
                // server time of 12:00 on the 10th, values from 11:00 on the 9th through 13:00 on
                // the 11th pass, while 13:01 on the 11th is rejected.
                if (request.SubmissionDateTime > currentPST.AddHours(25d) ||
                    request.SubmissionDateTime < currentPST.AddHours(-25d))
                {
                    // This rejection happens before the inner try, so it is logged with both times
                    // and returned directly as 400, without going through the exception mapping.
                    await Log.WarnAsync(string.Format("SubmissionDateTime is out of range: {0}; Current Server DateTime: {1}", request.SubmissionDateTime, currentPST), context?.LoginUserId);
                    // The 400 text echoes the submitted value, formatted by string.Format with the
                    // server's current culture.
                    return BadRequest(string.Format("Submission Date & Time is out of range: {0}", request.SubmissionDateTime));
                }

                try
                {
                    // Only the date-time and the list of transaction numbers are passed, not the
                    // whole request. The transaction numbers are not checked here for null,
                    // emptiness or duplicates.
                    var response =
                        await TimeExpenseModel.SaveSubmissionTransactionsAsync(
                            request.SubmissionDateTime,
                            request.TransactionNumbers,
                            context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Creates a time transaction from the full request and returns the model's result as 200
        /// content.
        /// </summary>
        [HttpPost]
        [Route("save-time-transaction")]
        public async Task<IHttpActionResult> SaveTimeTransactionAsync([FromBody] SaveTimeTransactionRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("SaveTimeTransactionRequest is null\r\n" + rawRequest);
                    return BadRequest("SaveTimeTransactionRequest is null");
                }

                // The context for the save comes from the company and user ids in the request,
                // like the expense save.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The whole request and the context are forwarded; any rejection of its fields
                    // comes back from the model as one of the mapped exceptions.
                    var response =
                        await TimeExpenseModel.SaveTimeTransactionAsync(request, context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Saves a time transaction through the model's defaults method, using
        /// SaveTimeTransactionUsingDefaultsRequest. This action fills in no values itself.
        /// </summary>
        [HttpPost]
        [Route("save-time-transaction-using-default-values")]
        public async Task<IHttpActionResult> SaveTimeTransactionUsingDefaultsAsync([FromBody] SaveTimeTransactionUsingDefaultsRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("SaveTimeTransactionUsingDefaultsRequest is null\r\n" + rawRequest);
                    return BadRequest("SaveTimeTransactionUsingDefaultsRequest is null");
                }

                // Only the company and user ids are read from the request here; every other field
                // is left for the model.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The full request is handed over, so which fields the model fills in and
                    // which it takes from the request is decided entirely by the model.
                    var response =
                        await TimeExpenseModel.SaveTimeTransactionUsingDefaultsAsync(request, context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Updates an existing expense transaction from the full request and returns the model's
        /// result as 200 content.
        /// </summary>
        [HttpPost]
        [Route("update-expense-transaction")]
        public async Task<IHttpActionResult> UpdateExpenseTransactionAsync([FromBody] UpdateExpenseTransactionRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("UpdateExpenseTransactionRequest is null\r\n" + rawRequest);
                    return BadRequest("UpdateExpenseTransactionRequest is null");
                }

                // The update runs for the company and user named in the request, so the
                // InvalidCompany and InvalidUser branches are what report a mismatch.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The request is forwarded whole; which transaction is changed and which
                    // fields are written is decided by the model.
                    var response =
                        await TimeExpenseModel.UpdateExpenseTransactionAsync(request, context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Updates statement transactions using the same SaveStatementTransactionsRequest type as
        /// the save action, and calls the model's update method instead.
        /// </summary>
        [HttpPost]
        [Route("update-statement-transactions")]
        public async Task<IHttpActionResult> UpdateStatementTransactionsAsync([FromBody] SaveStatementTransactionsRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("SaveExpenseTransactionRequest is null\r\n" + rawRequest);
                    return BadRequest("SaveExpenseTransactionRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // Only the model method differs from SaveStatementTransactionsAsync: the
                    // request, the context and the response handling are the same.
                    var response =
                        await TimeExpenseModel.UpdateStatementTransactionsAsync(request, context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Updates an existing time transaction from the full request and returns the model's
        /// result as 200 content.
        /// </summary>
        [HttpPost]
        [Route("update-time-transaction")]
        public async Task<IHttpActionResult> UpdateTimeTransactionAsync([FromBody] UpdateTimeTransactionRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("UpdateTimeTransactionRequest is null\r\n" + rawRequest);
                    return BadRequest("UpdateTimeTransactionRequest is null");
                }

                // As with the other updates, the context is built from request ids after the null
                // check and before the guarded call.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The model's return value is passed straight to Ok, and a null value is sent
                    // as a 200 with empty content.
                    var response =
                        await TimeExpenseModel.UpdateTimeTransactionAsync(request, context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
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

        /// <summary>
        /// Updates a time transaction through the model's defaults method, using
        /// UpdateTimeTransactionUsingDefaultsRequest. This action applies no defaults itself.
        /// </summary>
        [HttpPost]
        [Route("update-time-transaction-using-default-values")]
        public async Task<IHttpActionResult> UpdateTimeTransactionUsingDefaultsAsync([FromBody] UpdateTimeTransactionUsingDefaultsRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var rawRequest = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("UpdateTimeTransactionUsingDefaultsRequest is null\r\n" + rawRequest);
                    return BadRequest("UpdateTimeTransactionUsingDefaultsRequest is null");
                }

                // This context is the last one built in the controller and follows the same rule:
                // login id from authentication, company and user ids from the body.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The request and the context are the only arguments, and the model's result
                    // is returned unchanged.
                    var response =
                        await TimeExpenseModel.UpdateTimeTransactionUsingDefaultsAsync(
                            request,
                            context);
                    return Ok(response);
                }
                catch (Exception e)
                {
                    Exception ex = e;
                    if (ex is LoginFailedException)
                    {
                        await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                        return Unauthorized();
                    }
                    else if (ex is InvalidCompanyException)
                    {
                        await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                        return BadRequest("Invalid Company");
                    }
                    else if (ex is InvalidUserException)
                    {
                        await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                        return BadRequest("Invalid User");
                    }
                    else if (ex is BadRequestException)
                    {
                        await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId);
                        return BadRequest(e.Message);
                    }
                    else if (ex is System.Data.SqlClient.SqlException sqlException)
                    {
                        await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }
                    else
                    {
                        await Log.WarnAsync("Exception", context?.LoginUserId, e);
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                // The end trace closes the last action's Start trace on every path, as in each
                // action above.
                Log.WriteTrace("End");
            }
        }
    }
}
