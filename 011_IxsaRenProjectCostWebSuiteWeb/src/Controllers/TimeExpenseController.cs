/*
 * Exposes the time and expense features as HTTP POST endpoints under api/TimeExpense. Each action
 * is a thin wrapper: it turns a JSON request into one call on TimeExpenseModel, or on SessionModel
 * for report preparation, and turns the outcome into an HTTP result. Every action runs the same
 * sequence: write an entry trace, answer a null request with 400 after logging the raw body, build
 * a DataAccessContext, call the model, and map any exception from that call to 401, 400 or 500.
 * The context pairs the authenticated login id with the company and user ids from the request;
 * GetEmulateUsers fills the user slot with the login id instead. The controller keeps no state of
 * its own, since everything a call needs lives in locals. A trace marked End is written in a
 * finally block, so the start and end traces pair up on every way out of an action.
 */
#region Usings

using System;
using System.Data.SqlClient;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.ProjectCost.WebSuite.Web.Models;
using IxsaRen.ProjectCost.WebSuite.Web.Models.TimeExpense;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.Web.Controllers
{
    /// <summary>
    /// Only callers in the ProjectCostUser role reach these actions; Web API's Authorize filter
    /// answers everyone else with 401 before any action body or trace runs. The route prefix is
    /// joined with each Route attribute, so clients call api/TimeExpense/ followed by the Route
    /// string, not the method name. Renaming a method is therefore invisible to clients, while
    /// changing a Route string breaks them. Every action is POST, reads included, so all input
    /// travels in the JSON body.
    /// </summary>
    [Authorize(Roles = "ProjectCostUser")]
    [RoutePrefix("api/TimeExpense")]
    public class TimeExpenseController : ApiController
    {
        #region HTTP POST Methods

        /// <summary>
        /// Takes an OFX document carried in the request and returns the statement transactions that
        /// TimeExpenseModel produces from it, as a GetStatementTransactionsResponse. The parameter
        /// has no FromBody attribute, but Web API binds complex types from the body by default, so
        /// it binds the same way as the actions that carry the attribute.
        /// </summary>
        [HttpPost]
        [Route("ConvertOfxToStatementTransactions")]
        public async Task<IHttpActionResult> ConvertOfxDocumentToStatementTransactionsAsync(
            GetStatementTransactionsFromOfxRequest getStatementTransactionsFromOfxRequest)
        {
            // Entry marker; the matching End trace sits in the finally block, so every return
            // below, the early 400 included, is bracketed by the pair.
            Log.WriteTrace();
            // The outer try exists only for its finally and has no catch. An exception thrown
            // outside the inner try, such as while reading the raw body, logging, or building the
            // context, is not mapped to an HTTP result; it propagates after the End trace is
            // written.
            try
            {
                // Web API leaves the parameter null when the body is empty or cannot be read as
                // this request type. Checking here means the model never sees a null request.
                if (getStatementTransactionsFromOfxRequest == null)
                {
                    // Reads the raw body text so the warning shows what was actually posted, which
                    // is the only clue to why binding produced null.
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getStatementTransactionsFromOfxRequest is null" + Environment.NewLine +
                                        requestBody);
                    // 400 with a fixed text; the raw body goes only to the log, never back to the
                    // caller.
                    return BadRequest("getStatementTransactionsFromOfxRequest is null");
                }

                // The login id always comes from the authenticated caller, while the company and
                // user ids come from the request body. The model call is the only statement in the
                // inner try, so the Invalid Company and Invalid User results below can only arise
                // from it.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    getStatementTransactionsFromOfxRequest.CompanyId,
                    getStatementTransactionsFromOfxRequest.UserId);
                // Only the model call sits inside this try, so the exception mapping below applies
                // just to failures raised while it runs.
                try
                {
                    // Passes only OfxDocument from the request; CompanyId and UserId reach the
                    // model through the context instead.
                    GetStatementTransactionsResponse response =
                        await TimeExpenseModel.ConvertOfxDocumentToStatementTransactionsAsync(
                            getStatementTransactionsFromOfxRequest.OfxDocument,
                            dataAccessContext);

                    // 200 with the model's response serialized as the body.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // Known domain exceptions are matched first. A matching case returns at once,
                    // so the SqlException switch and the final fallback run only for exceptions
                    // that none of these cases caught.
                    switch (e)
                    {
                        // A failed database login is reported as 401, the same status the
                        // Authorize filter uses, even though the caller did pass that filter to
                        // get here.
                        case LoginFailedException _:
                            // The context is always assigned before the inner try starts, so each
                            // ?. in this catch reads the real value; the login id tags every
                            // warning with the caller.
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        // The rejected company id goes into the log, but the client gets only the
                        // generic text, so the id is not echoed back.
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        // Same pattern as the company case: the user id from the context is logged
                        // and the client sees only Invalid User.
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        // The only domain case whose message is passed through to the client; a
                        // BadRequestException carrying the text X becomes a 400 whose body is X.
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    // A separate switch checks SqlException after the domain cases, so an
                    // exception that matched a case above never reaches this point.
                    switch (e)
                    {
                        // The client sees only the text SqlErrors.GetMessage returns for the error
                        // Number, prefixed with "SqlException: ". The full exception goes to the
                        // log as the third argument.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Fallback for every other exception: the whole exception is logged and its
                    // Message is returned with 500, so whatever text the thrower put in Message
                    // reaches the client.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // Runs on every exit from the outer try: normal returns, the early 400, and any
                // exception the inner catch did not handle.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Deletes an expense transaction described by a DeleteTransactionRequest. The whole
        /// request object, not just an id, goes to the model together with the context.
        /// </summary>
        [HttpPost]
        [Route("DeleteExpenseTransaction")]
        public async Task<IHttpActionResult> DeleteExpenseTransactionAsync([FromBody]
            DeleteTransactionRequest deleteExpenseTransactionRequest)
        {
            Log.WriteTrace();
            try
            {
                // Same null guard as the OFX action: an empty or unreadable body yields null and
                // ends in 400 before any context or model work.
                if (deleteExpenseTransactionRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    // The warning joins the fixed text and the raw body with a line break, so the
                    // posted payload starts on its own line in the log.
                    await Log.WarnAsync("deleteExpenseTransactionRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("deleteExpenseTransactionRequest is null");
                }

                // CompanyId and UserId are read from the request to build the context, and the
                // same request object is also handed to the model, so the model can see these ids
                // in both places.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    deleteExpenseTransactionRequest.CompanyId,
                    deleteExpenseTransactionRequest.UserId);
                try
                {
                    // The awaited task yields no value; reaching the return means the model
                    // finished without throwing.
                    await TimeExpenseModel.DeleteExpenseTransactionAsync(deleteExpenseTransactionRequest,
                        dataAccessContext);

                    // Success carries no body; an empty 200 is the only sign the delete completed.
                    return Ok();
                }
                catch (Exception e)
                {
                    // This mapping is identical in every action here, so a change to one case must
                    // be repeated in each action to keep the endpoints answering the same way.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            // 401 here means the model could not log in to the database, not that
                            // the web sign-in failed.
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            // The model's own message becomes the 400 body, so its wording is part
                            // of what clients see.
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // SQL detail stays in the log; only the mapped text for the error number
                        // reaches the client.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Any other exception ends as 500 carrying its Message.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace, written even when the inner catch returned an error result.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Time counterpart of DeleteExpenseTransactionAsync: it takes the same
        /// DeleteTransactionRequest type and follows the same flow, but
        /// TimeExpenseModel.DeleteTimeTransactionAsync does the work.
        /// </summary>
        [HttpPost]
        [Route("DeleteTimeTransaction")]
        public async Task<IHttpActionResult> DeleteTimeTransactionAsync([FromBody]
            DeleteTransactionRequest deleteTimeTransactionRequest)
        {
            // Start trace, closed by the End trace in the finally on every path.
            Log.WriteTrace();
            try
            {
                // Null when the posted body is missing or does not bind; no context is built and
                // no model call happens in that case.
                if (deleteTimeTransactionRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("deleteTimeTransactionRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("deleteTimeTransactionRequest is null");
                }

                // The context is built only after the null check, because reading CompanyId from a
                // null request would throw outside the mapped catch.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    deleteTimeTransactionRequest.CompanyId,
                    deleteTimeTransactionRequest.UserId);
                try
                {
                    // The whole request goes to the model, which picks out the transaction to
                    // delete.
                    await TimeExpenseModel.DeleteTimeTransactionAsync(deleteTimeTransactionRequest,
                        dataAccessContext);

                    // Empty 200 on success, as for the expense delete.
                    return Ok();
                }
                catch (Exception e)
                {
                    // A LoginFailedException raised while the model reaches the database becomes
                    // 401 here.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        // BadRequestException is how the model reports a request it refuses; its
                        // message is returned as the 400 text.
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // The error Number selects the message shown to the client, while the
                        // exception itself goes to the log.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Anything unmatched becomes 500 with the exception's own Message.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // Closing trace for this delete, whatever the outcome.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Returns the day summary that TimeExpenseModel builds for the request's Date, scoped by
        /// the company and user in the context.
        /// </summary>
        [HttpPost]
        [Route("GetDaySummary")]
        public async Task<IHttpActionResult> GetDaySummaryAsync([FromBody] GetDaySummaryRequest getDaySummaryRequest)
        {
            Log.WriteTrace();
            try
            {
                // An empty or unbindable body ends here with 400 and a logged copy of the raw
                // text.
                if (getDaySummaryRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetDaySummaryRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("GetDaySummaryRequest is null");
                }

                // UserId from the body need not equal the login id; the context keeps both, and
                // the model decides how each is used.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    getDaySummaryRequest.CompanyId,
                    getDaySummaryRequest.UserId);
                try
                {
                    // Only Date is taken from the request, and it goes to the model as sent; this
                    // action applies no range check, unlike the submission save further down.
                    GetDaySummaryResponse response = await TimeExpenseModel.GetDaySummaryAsync(
                        getDaySummaryRequest.Date,
                        dataAccessContext);

                    // The response is returned as it is; no Not Found check is made here, so a
                    // null from the model would still be sent as a 200.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // Domain failures map first: 401 for a failed database login, 400 for company,
                    // user or bad-request errors.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // Database errors are turned into a mapped message by error number before
                        // reaching the client.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Unmatched failures are logged in full and answered with 500.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the day summary.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Returns the EmulateUsers list that TimeExpenseModel gives for the caller's context; only
        /// CompanyId is read from the request body.
        /// </summary>
        [HttpPost]
        [Route("GetEmulateUsers")]
        public async Task<IHttpActionResult> GetEmulateUsersAsync([FromBody] GetEmulateUsersRequest getEmulateUsersRequest)
        {
            Log.WriteTrace();
            try
            {
                // Same null guard as elsewhere, with the raw body logged before the 400.
                if (getEmulateUsersRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetEmulateUsersRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("GetEmulateUsersRequest is null");
                }

                // Unlike every other action here, the user slot of the context is filled with
                // Authentication.LoginUserId rather than a UserId from the body. The lookup
                // therefore always runs for the logged-in caller, whatever the request says.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    getEmulateUsersRequest.CompanyId,
                    Authentication.LoginUserId);
                try
                {
                    // The context is the only argument; no other request field reaches the model.
                    GetEmulateUsersResponse response = await TimeExpenseModel.GetEmulateUsersAsync(dataAccessContext);

                    // Covers both a null response and a response whose EmulateUsers is null; an
                    // empty but non-null list passes this test and is returned as 200.
                    if (response?.EmulateUsers == null)
                    {
                        // Not Found is sent with status 400, not 404, so clients must read the
                        // text to tell it apart from other 400 results.
                        return BadRequest("Not Found");
                    }

                    // 200 with the response holding a non-null EmulateUsers list.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // Same mapping as elsewhere; because the user slot holds the login id, an
                    // Invalid User result here logs the caller's own id.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Generic failure: full exception to the log, Message to the client with 500.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the emulate-users lookup.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Fetches a single expense transaction by TransactionNumber, using the shared
        /// GetTransactionRequest type that the time lookup also uses.
        /// </summary>
        [HttpPost]
        [Route("GetExpenseTransaction")]
        public async Task<IHttpActionResult> GetExpenseTransactionAsync(
            [FromBody] GetTransactionRequest getExpenseTransactionRequest)
        {
            Log.WriteTrace();
            try
            {
                // An empty or unbindable body ends here with 400.
                if (getExpenseTransactionRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetExpenseTransactionRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("GetExpenseTransactionRequest is null");
                }

                // The context carries the company and user scope for the lookup; the request
                // contributes only the transaction number beyond that.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    getExpenseTransactionRequest.CompanyId,
                    getExpenseTransactionRequest.UserId);
                try
                {
                    // Only TransactionNumber is taken from the request; the company and user scope
                    // comes from the context.
                    GetExpenseTransactionResponse response =
                        await TimeExpenseModel.GetExpenseTransactionAsync(
                            getExpenseTransactionRequest.TransactionNumber, dataAccessContext);

                    // Unlike GetTimeTransactionAsync, which also checks the Transaction inside the
                    // response, this tests only the response itself, so any non-null response is
                    // returned as 200.
                    if (response == null)
                    {
                        // 400 with Not Found, the same signal the other lookups in this controller
                        // use.
                        return BadRequest("Not Found");
                    }

                    return Ok(response);
                }
                catch (Exception e)
                {
                    // Domain exceptions from the lookup map to 401 or 400 as in every action.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // A SqlException from the lookup is answered with 500 and the mapped text
                        // for its number.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Last resort: 500 with the exception message.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the expense lookup.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Summary over the span from StartDate to EndDate in the request. Both dates go to the
        /// model unchanged, so any rule about their order or span lives in the model.
        /// </summary>
        [HttpPost]
        [Route("GetMonthSummary")]
        public async Task<IHttpActionResult> GetMonthSummaryAsync(
            [FromBody] GetMonthSummaryRequest getMonthSummaryRequest)
        {
            Log.WriteTrace();
            try
            {
                // Null body check with the usual log and 400.
                if (getMonthSummaryRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetMonthSummaryRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("GetMonthSummaryRequest is null");
                }

                // Company and user from the body, login id from the authenticated caller.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    getMonthSummaryRequest.CompanyId,
                    getMonthSummaryRequest.UserId);
                try
                {
                    // The action does not check that StartDate is not after EndDate; both dates
                    // are passed as they arrive.
                    GetMonthSummaryResponse response = await TimeExpenseModel.GetMonthSummaryAsync(
                        getMonthSummaryRequest.StartDate,
                        getMonthSummaryRequest.EndDate,
                        dataAccessContext);

                    // The model's response is returned as the 200 body with no further test.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // Start of the shared mapping: the four domain cases are checked in order, and
                    // the first match wins.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // SQL failures become 500 with the mapped message for their number.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Any other failure becomes 500 with its Message.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the month summary.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Takes the base Request type, which here supplies only CompanyId and UserId; the model
        /// reads everything else it needs from the context.
        /// </summary>
        [HttpPost]
        [Route("GetRejectedTransactions")]
        public async Task<IHttpActionResult> GetRejectedTransactionsAsync(
            [FromBody] Request getRejectedTransactionsRequest)
        {
            Log.WriteTrace();
            try
            {
                // Null request check; the raw body is logged so the posted content can be
                // inspected.
                if (getRejectedTransactionsRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    // The warning text uses the parameter's name, so a log search on it finds
                    // which action saw the empty body.
                    await Log.WarnAsync("getRejectedTransactionsRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("getRejectedTransactionsRequest is null");
                }

                // Both ids from the base request go into the context beside the login id.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    getRejectedTransactionsRequest.CompanyId,
                    getRejectedTransactionsRequest.UserId);
                try
                {
                    // The context is the only argument; the request object itself is not passed
                    // on.
                    GetRejectedTransactionsResponse response =
                        await TimeExpenseModel.GetRejectedTransactionsAsync(dataAccessContext);

                    // 200 with whatever the model returned.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // The usual domain mapping applies to failures raised inside the model call.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // Only the SqlErrors text for the error number reaches the client.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Unmatched exception: logged in full, Message returned with 500.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the rejected-transactions read.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Returns the report list for the request's UserId, using the base Request type.
        /// </summary>
        [HttpPost]
        [Route("GetReportList")]
        public async Task<IHttpActionResult> GetReportListAsync(
            [FromBody] Request getReportListRequest)
        {
            Log.WriteTrace();
            try
            {
                if (getReportListRequest == null)
                {
                    // The text logged and returned names getReportsRequest rather than the
                    // parameter, so search the logs for that string when tracing this route.
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getReportsRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("getReportsRequest is null");
                }

                // The context holds the same UserId that is also passed explicitly below.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    getReportListRequest.CompanyId,
                    getReportListRequest.UserId);
                try
                {
                    // UserId is passed twice, once as an argument and once inside the context
                    // built from the same value, so the two always agree within a call.
                    GetReportsResponse response = await TimeExpenseModel.GetReportListAsync(getReportListRequest.UserId,
                        dataAccessContext);

                    // 200 with the model's report list response.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // Domain exceptions map to 401 or 400 exactly as in the other actions.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // Database errors are answered with 500 and the mapped message.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Other exceptions become 500 with their Message.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the report list.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Reads the statement transactions for the context's company and user; the OFX action
        /// returns the same response type, so clients can handle both results alike.
        /// </summary>
        [HttpPost]
        [Route("GetStatementTransactions")]
        public async Task<IHttpActionResult> GetStatementTransactionsAsync(
            [FromBody] Request getStatementTransactionsRequest)
        {
            Log.WriteTrace();
            try
            {
                // An empty or unbindable body is logged and answered with 400.
                if (getStatementTransactionsRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getStatementTransactionsRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("getStatementTransactionsRequest is null");
                }

                // Only CompanyId and UserId are taken from the base request.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    getStatementTransactionsRequest.CompanyId,
                    getStatementTransactionsRequest.UserId);
                try
                {
                    // The context is the only input; nothing else from the request reaches the
                    // model.
                    GetStatementTransactionsResponse response =
                        await TimeExpenseModel.GetStatementTransactionsAsync(dataAccessContext);

                    // 200 with the statement transactions response.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // The shared mapping for domain exceptions starts here.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // A SqlException is reported by number through SqlErrors.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Any remaining exception becomes 500.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the statement read.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Lists submissions starting from the request's StartFrom value. Like the OFX action it
        /// omits FromBody and still binds from the body.
        /// </summary>
        [HttpPost]
        [Route("GetSubmissionList")]
        public async Task<IHttpActionResult> GetSubmissionListAsync(
            GetSubmissionListRequest getSubmissionListRequest)
        {
            Log.WriteTrace();
            try
            {
                // Null guard; the raw body is read and logged before the 400.
                if (getSubmissionListRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getSubmissionListRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("getSubmissionListRequest is null");
                }

                // Context from the login id plus the request's company and user.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    getSubmissionListRequest.CompanyId,
                    getSubmissionListRequest.UserId);
                try
                {
                    // StartFrom is passed unchanged; the action neither checks it nor supplies a
                    // default.
                    GetSubmissionListResponse response = await TimeExpenseModel.GetSubmissionListAsync(
                        getSubmissionListRequest.StartFrom,
                        dataAccessContext);

                    // 200 with the submission list.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // Domain exceptions map to 401 or 400.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // The SQL error number selects the client message.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Fallback 500 with the exception message.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the submission list.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Returns the transactions tied to one submission, identified by SubmissionDateTime, the
        /// same field that SaveSubmissionTransactionsAsync hands to the model.
        /// </summary>
        [HttpPost]
        [Route("GetSubmissionTransactions")]
        public async Task<IHttpActionResult> GetSubmissionTransactionsAsync(
            GetSubmissionTransactionsRequest getSubmissionTransactionsRequest)
        {
            Log.WriteTrace();
            try
            {
                // Null request check with the raw body logged.
                if (getSubmissionTransactionsRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getSubmissionTransactionsRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("getSubmissionTransactionsRequest is null");
                }

                // The context scopes the lookup to the request's company and user.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    getSubmissionTransactionsRequest.CompanyId,
                    getSubmissionTransactionsRequest.UserId);
                try
                {
                    // The date and time go to the model as sent; the 25-hour window enforced on
                    // save is not applied to this lookup.
                    GetSubmissionTransactionsResponse response =
                        await TimeExpenseModel.GetSubmissionTransactionsAsync(
                            getSubmissionTransactionsRequest.SubmissionDateTime, dataAccessContext);

                    // 200 with the submission's transactions.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // The shared domain mapping applies.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // SQL errors become 500 with the mapped text.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Other failures become 500 with their Message.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the submission lookup.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Fetches one time transaction by TransactionNumber, using the same GetTransactionRequest
        /// type as the expense lookup.
        /// </summary>
        [HttpPost]
        [Route("GetTimeTransaction")]
        public async Task<IHttpActionResult> GetTimeTransactionAsync(
            [FromBody] GetTransactionRequest getTimeTransactionRequest)
        {
            Log.WriteTrace();
            try
            {
                // An empty or unreadable body ends here with 400.
                if (getTimeTransactionRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetTimeTransactionRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("GetTimeTransactionRequest is null");
                }

                // Company and user from the request scope the lookup.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    getTimeTransactionRequest.CompanyId,
                    getTimeTransactionRequest.UserId);
                try
                {
                    // Only TransactionNumber and the context reach the model.
                    GetTimeTransactionResponse response =
                        await TimeExpenseModel.GetTimeTransactionAsync(getTimeTransactionRequest.TransactionNumber,
                            dataAccessContext);

                    // The response may be present with no Transaction inside; both that case and a
                    // null response end in 400 Not Found.
                    if (response?.Transaction == null)
                    {
                        // 400 rather than 404, matching the other lookups here.
                        return BadRequest("Not Found");
                    }

                    // 200 only when a Transaction was found.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // Domain exceptions map to 401 or 400 as elsewhere.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // SqlException becomes 500 with the SqlErrors text.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Unmatched exception becomes 500.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the time lookup.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Week summary starting at StartDate for the single company named in the request.
        /// </summary>
        [HttpPost]
        [Route("GetWeekSummary")]
        public async Task<IHttpActionResult> GetWeekSummaryAsync(
            [FromBody] GetWeekSummaryRequest getWeekSummaryRequest)
        {
            Log.WriteTrace();
            try
            {
                // Null body check with logging and 400.
                if (getWeekSummaryRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetWeekSummaryRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("GetWeekSummaryRequest is null");
                }

                // The context carries the company, user and login ids.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    getWeekSummaryRequest.CompanyId,
                    getWeekSummaryRequest.UserId);
                try
                {
                    // Only StartDate is sent; the number of days that follow is left to the model.
                    GetWeekSummaryResponse response = await TimeExpenseModel.GetWeekSummaryAsync(
                        getWeekSummaryRequest.StartDate,
                        dataAccessContext);

                    // 200 with the week summary.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // The usual mapping of domain exceptions.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // SQL errors are reported by number.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Other exceptions are answered with 500.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the week summary.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Uses the same GetWeekSummaryRequest as the single-company summary but calls
        /// GetWeekSummaryAllCompaniesAsync. The Route string, ending ForAllCompanies, differs from
        /// the method name.
        /// </summary>
        [HttpPost]
        [Route("GetWeekSummaryForAllCompanies")]
        public async Task<IHttpActionResult> GetWeekSummaryAllCompaniesAsync(
            [FromBody] GetWeekSummaryRequest getWeekSummaryAllCompaniesRequest)
        {
            Log.WriteTrace();
            try
            {
                // Null guard with the parameter's name in the warning.
                if (getWeekSummaryAllCompaniesRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getWeekSummaryAllCompaniesRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("getWeekSummaryAllCompaniesRequest is null");
                }

                // The request's CompanyId is still placed in the context, and it is the id logged
                // if the model raises InvalidCompanyException.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    getWeekSummaryAllCompaniesRequest.CompanyId,
                    getWeekSummaryAllCompaniesRequest.UserId);
                try
                {
                    // Only StartDate and the context are passed, as for the single-company week.
                    GetWeekSummaryAllCompaniesResponse response = await TimeExpenseModel.GetWeekSummaryAllCompaniesAsync(
                        getWeekSummaryAllCompaniesRequest.StartDate,
                        dataAccessContext);

                    // 200 with the all-companies response.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // Domain exceptions map to 401 or 400.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // SQL errors become 500 with the mapped message.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Fallback 500 with the exception message.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the all-companies summary.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Stores the posted PrepareReportRequest under a new random id and returns that id as
        /// Context. No report is built here, and TimeExpenseModel is not called.
        /// </summary>
        [HttpPost]
        [Route("PrepareReport")]
        public async Task<IHttpActionResult> PrepareReportAsync(
            [FromBody] PrepareReportRequest prepareReportRequest)
        {
            Log.WriteTrace();
            try
            {
                // Null request check as in the other actions.
                if (prepareReportRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("prepareReportRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("prepareReportRequest is null");
                }

                // Only LoginUserId from this context is used below; CompanyId and UserId travel
                // inside the saved request instead.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    prepareReportRequest.CompanyId,
                    prepareReportRequest.UserId);
                try
                {
                    // Format N gives 32 hex digits with no hyphens or braces. A fresh GUID is made
                    // for each call, so two identical requests get different ids.
                    string contextId = Guid.NewGuid().ToString("N");
                    // The saved entry is keyed by the new id and tagged with the login id. The id
                    // is returned only after the save completes, so a client never receives an id
                    // whose save threw.
                    await SessionModel.SaveAsync(contextId, dataAccessContext?.LoginUserId, prepareReportRequest);
                    // The response carries just the id, which is the client's only handle on the
                    // saved request.
                    return Ok(new PrepareReportResponse
                    {
                        Context = contextId
                    });
                }
                catch (Exception e)
                {
                    // Failures from SessionModel.SaveAsync go through the same mapping that model
                    // failures use elsewhere.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // A database error during the save is reported by its number.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Any other save failure becomes 500 with its Message.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for report preparation.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Creates an expense transaction from the posted request and returns the model's
        /// SaveExpenseTransactionResponse.
        /// </summary>
        [HttpPost]
        [Route("SaveExpenseTransaction")]
        public async Task<IHttpActionResult> SaveExpenseTransactionAsync(
            [FromBody] SaveExpenseTransactionRequest saveExpenseTransactionRequest)
        {
            Log.WriteTrace();
            try
            {
                // Null guard with the raw body logged before the 400.
                if (saveExpenseTransactionRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("SaveExpenseTransactionRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("SaveExpenseTransactionRequest is null");
                }

                // Context from the login id plus the request's company and user.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    saveExpenseTransactionRequest.CompanyId,
                    saveExpenseTransactionRequest.UserId);
                try
                {
                    // The whole request goes to the model. If the model raises
                    // BadRequestException, its message reaches the client as a 400 through the
                    // mapping below.
                    SaveExpenseTransactionResponse response = await TimeExpenseModel.SaveExpenseTransactionAsync(
                        saveExpenseTransactionRequest,
                        dataAccessContext);

                    // 200 with the save response.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // The shared domain mapping applies to save failures.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // SQL errors during the save become 500 with the mapped text.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Other failures become 500 with their Message.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the expense save.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Saves a batch of statement transactions and returns, wrapped in a CountResponse, the int
        /// the model gives back.
        /// </summary>
        [HttpPost]
        [Route("SaveStatementTransactions")]
        public async Task<IHttpActionResult> SaveStatementTransactionsAsync(
            [FromBody] SaveStatementTransactionsRequest saveStatementTransactionsRequest)
        {
            Log.WriteTrace();
            try
            {
                if (saveStatementTransactionsRequest == null)
                {
                    // The log and response text say SaveExpenseTransactionRequest, the same text
                    // the expense save and UpdateStatementTransactionsAsync use, so a log line
                    // alone does not tell these three routes apart.
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("SaveExpenseTransactionRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("SaveExpenseTransactionRequest is null");
                }

                // Context from the request's company and user plus the login id.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    saveStatementTransactionsRequest.CompanyId,
                    saveStatementTransactionsRequest.UserId);
                try
                {
                    // The model returns a plain int here, unlike the update route, whose model
                    // method already returns a CountResponse.
                    int count = await TimeExpenseModel.SaveStatementTransactionsAsync(
                        saveStatementTransactionsRequest,
                        dataAccessContext);

                    // A count of 3, for example, is sent as a CountResponse built with 3.
                    return Ok(new CountResponse(count));
                }
                catch (Exception e)
                {
                    // Domain exceptions from the batch save map to 401 or 400.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // SQL errors are reported by number.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Other exceptions become 500.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the statement save.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Submits a set of transactions under one SubmissionDateTime, after checking that the time
        /// lies within 25 hours on either side of the server clock. Like the OFX action it has no
        /// FromBody attribute and binds from the body by default.
        /// </summary>
        [HttpPost]
        [Route("SaveSubmissionTransactions")]
        public async Task<IHttpActionResult> SaveSubmissionTransactionsAsync(
            SaveSubmissionTransactionsRequest saveSubmissionTransactionsRequest)
        {
            Log.WriteTrace();
            try
            {
                // Null request check with the raw body logged.
                if (saveSubmissionTransactionsRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync(
                        "saveSubmissionTransactionsRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("saveSubmissionTransactionsRequest is null");
                }

                // Built before the time check so the out-of-range warning can carry the login id.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    saveSubmissionTransactionsRequest.CompanyId,
                    saveSubmissionTransactionsRequest.UserId);
                // The server's local clock, passed through ToUnspecifiedKind. DateTime comparisons
                // look only at ticks and ignore Kind, so only the clock value matters to the test
                // below.
                DateTime now = DateTime.Now.ToUnspecifiedKind();
                // Accepts values from now minus 25 hours up to now plus 25 hours, both ends
                // included since each test is strict. With now at 12:00 on the 10th, 11:00 on the
                // 9th and 13:00 on the 11th both pass, while 13:00:01 on the 11th is rejected.
                if ((saveSubmissionTransactionsRequest.SubmissionDateTime > now.AddHours(25))
                    || (saveSubmissionTransactionsRequest.SubmissionDateTime < now.AddHours(-25)))
                {
                    // Logs both the sent value and the server time so the gap can be read straight
                    // off the warning.
                    await Log.WarnAsync($"SubmissionDateTime is out of range: {saveSubmissionTransactionsRequest.SubmissionDateTime}; Current Server DateTime: {now}",
                        dataAccessContext?.LoginUserId);
                    // The client gets its own value back in the 400 text, but not the server time.
                    return BadRequest($"Submission Date & Time is out of range: {saveSubmissionTransactionsRequest.SubmissionDateTime}");
                }
                // The range check sits outside this try, so a rejection skips both the model and
                // the exception mapping.
                try
                {
                    // Passes the date and time and the list of transaction numbers separately
                    // rather than the whole request; the model's int result is what the client
                    // receives as the count.
                    int count = await TimeExpenseModel.SaveSubmissionTransactionsAsync(
                        saveSubmissionTransactionsRequest.SubmissionDateTime,
                        saveSubmissionTransactionsRequest.TransactionNumbers,
                        dataAccessContext);

                    // The count is wrapped in a CountResponse for the 200 body.
                    return Ok(new CountResponse(count));
                }
                catch (Exception e)
                {
                    // Domain exceptions from the submission map to 401 or 400.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // SQL errors become 500 with the mapped message.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Other exceptions become 500 with their Message.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the submission save, also written after an out-of-range rejection.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Creates a time transaction from the posted request and returns the model's
        /// SaveTimeTransactionResponse.
        /// </summary>
        [HttpPost]
        [Route("SaveTimeTransaction")]
        public async Task<IHttpActionResult> SaveTimeTransactionAsync(
            [FromBody] SaveTimeTransactionRequest saveTimeTransactionRequest)
        {
            Log.WriteTrace();
            try
            {
                // Null guard with logging and 400.
                if (saveTimeTransactionRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("SaveTimeTransactionRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("SaveTimeTransactionRequest is null");
                }

                // Context from the login id plus the request's company and user.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    saveTimeTransactionRequest.CompanyId,
                    saveTimeTransactionRequest.UserId);
                try
                {
                    // The whole request is handed to the model along with the context.
                    SaveTimeTransactionResponse response = await TimeExpenseModel.SaveTimeTransactionAsync(
                        saveTimeTransactionRequest,
                        dataAccessContext);

                    // 200 with the save response.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // The shared domain mapping applies.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // A SqlException is reported through SqlErrors by number.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Fallback 500 with the exception message.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the time save.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// The Route says UsingDefaultValues, while the request type and model method say
        /// UsingDefaults. It returns the same SaveTimeTransactionResponse type as
        /// SaveTimeTransactionAsync, so clients can read both results alike.
        /// </summary>
        [HttpPost]
        [Route("SaveTimeTransactionUsingDefaultValues")]
        public async Task<IHttpActionResult> SaveTimeTransactionUsingDefaultsAsync(
            [FromBody] SaveTimeTransactionUsingDefaultsRequest saveTimeTransactionUsingDefaultsRequest)
        {
            Log.WriteTrace();
            try
            {
                // An empty or unbindable body is logged and answered with 400.
                if (saveTimeTransactionUsingDefaultsRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("SaveTimeTransactionUsingDefaultsRequest is null" + Environment.NewLine +
                                        requestBody);
                    return BadRequest("SaveTimeTransactionUsingDefaultsRequest is null");
                }

                // Context from the login id plus the request's company and user.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    saveTimeTransactionUsingDefaultsRequest.CompanyId,
                    saveTimeTransactionUsingDefaultsRequest.UserId);
                try
                {
                    // The whole request goes to the defaults variant of the model save.
                    SaveTimeTransactionResponse response =
                        await TimeExpenseModel.SaveTimeTransactionUsingDefaultsAsync(
                            saveTimeTransactionUsingDefaultsRequest,
                            dataAccessContext);

                    // 200 with the save response.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // Domain exceptions map to 401 or 400.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // SQL errors become 500 with the mapped text.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Other failures become 500.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the defaults save.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Updates an expense transaction from the posted request and returns the model's
        /// UpdateExpenseTransactionResponse.
        /// </summary>
        [HttpPost]
        [Route("UpdateExpenseTransaction")]
        public async Task<IHttpActionResult> UpdateExpenseTransactionAsync(
            [FromBody] UpdateExpenseTransactionRequest updateExpenseTransactionRequest)
        {
            Log.WriteTrace();
            try
            {
                // Null request check with the raw body logged.
                if (updateExpenseTransactionRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("UpdateExpenseTransactionRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("UpdateExpenseTransactionRequest is null");
                }

                // The context scopes the update to the request's company and user.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    updateExpenseTransactionRequest.CompanyId,
                    updateExpenseTransactionRequest.UserId);
                try
                {
                    // The whole request goes to the model; this action does no field checks of its
                    // own.
                    UpdateExpenseTransactionResponse response =
                        await TimeExpenseModel.UpdateExpenseTransactionAsync(
                            updateExpenseTransactionRequest,
                            dataAccessContext);

                    // 200 with the update response.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // The shared domain mapping applies to update failures.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // SQL errors are reported by number.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Other exceptions become 500 with their Message.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the expense update.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Binds the same SaveStatementTransactionsRequest type as the save route but calls the
        /// update method, and returns the model's CountResponse directly instead of wrapping an
        /// int.
        /// </summary>
        [HttpPost]
        [Route("UpdateStatementTransactions")]
        public async Task<IHttpActionResult> UpdateStatementTransactionsAsync(
            [FromBody] SaveStatementTransactionsRequest saveStatementTransactionsRequest)
        {
            Log.WriteTrace();
            try
            {
                // Null guard; the text it logs is shared with two other routes.
                if (saveStatementTransactionsRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("SaveExpenseTransactionRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("SaveExpenseTransactionRequest is null");
                }

                // Context from the login id plus the request's company and user.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    saveStatementTransactionsRequest.CompanyId,
                    saveStatementTransactionsRequest.UserId);
                try
                {
                    // The model already returns a CountResponse, so no wrapping happens here.
                    CountResponse response = await TimeExpenseModel.UpdateStatementTransactionsAsync(
                        saveStatementTransactionsRequest,
                        dataAccessContext);

                    // 200 with the count response.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // Domain exceptions map to 401 or 400.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // SQL errors become 500 with the mapped message.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Fallback 500 with the exception message.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the statement update.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Updates a time transaction from the posted request and returns the model's
        /// UpdateTimeTransactionResponse.
        /// </summary>
        [HttpPost]
        [Route("UpdateTimeTransaction")]
        public async Task<IHttpActionResult> UpdateTimeTransactionAsync(
            [FromBody] UpdateTimeTransactionRequest updateTimeTransactionRequest)
        {
            Log.WriteTrace();
            try
            {
                // Null request check with logging and 400.
                if (updateTimeTransactionRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("UpdateTimeTransactionRequest is null" + Environment.NewLine + requestBody);
                    return BadRequest("UpdateTimeTransactionRequest is null");
                }

                // Context from the login id plus the request's company and user.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    updateTimeTransactionRequest.CompanyId,
                    updateTimeTransactionRequest.UserId);
                try
                {
                    // The whole request is handed to the model with the context.
                    UpdateTimeTransactionResponse response = await TimeExpenseModel.UpdateTimeTransactionAsync(
                        updateTimeTransactionRequest,
                        dataAccessContext);

                    // 200 with the update response.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // The shared domain mapping applies.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // A SqlException is reported through SqlErrors by number.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Other exceptions become 500.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the time update.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Defaults variant of the time update. Its Route again says UsingDefaultValues, and it
        /// returns the same UpdateTimeTransactionResponse type as UpdateTimeTransactionAsync.
        /// </summary>
        [HttpPost]
        [Route("UpdateTimeTransactionUsingDefaultValues")]
        public async Task<IHttpActionResult> UpdateTimeTransactionUsingDefaultsAsync(
            [FromBody] UpdateTimeTransactionUsingDefaultsRequest updateTimeTransactionUsingDefaultsRequest)
        {
            Log.WriteTrace();
            try
            {
                // An empty or unbindable body is logged and answered with 400.
                if (updateTimeTransactionUsingDefaultsRequest == null)
                {
                    string requestBody = await System.Web.HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("UpdateTimeTransactionUsingDefaultsRequest is null" + Environment.NewLine +
                                        requestBody);
                    return BadRequest("UpdateTimeTransactionUsingDefaultsRequest is null");
                }

                // Context from the login id plus the request's company and user.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    updateTimeTransactionUsingDefaultsRequest.CompanyId,
                    updateTimeTransactionUsingDefaultsRequest.UserId);
                try
                {
                    // The whole request goes to the defaults variant of the model update.
                    UpdateTimeTransactionResponse response =
                        await TimeExpenseModel.UpdateTimeTransactionUsingDefaultsAsync(
                            updateTimeTransactionUsingDefaultsRequest,
                            dataAccessContext);

                    // 200 with the update response.
                    return Ok(response);
                }
                catch (Exception e)
                {
                    // Domain exceptions map to 401 or 400 as in every action.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", dataAccessContext?.LoginUserId);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + dataAccessContext?.CompanyId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + dataAccessContext?.UserId,
                                dataAccessContext?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, dataAccessContext?.LoginUserId);
                            return BadRequest(e.Message);
                    }

                    switch (e)
                    {
                        // SQL errors become 500 with the mapped text.
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", dataAccessContext?.LoginUserId, e);
                            return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                                "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                    }

                    // Any remaining exception becomes 500 with its Message.
                    await Log.WarnAsync("Exception", dataAccessContext?.LoginUserId, e);
                    return HttpExtensions.CreateErrorResponse(this, HttpStatusCode.InternalServerError,
                        e.Message);
                }
            }
            finally
            {
                // End trace for the defaults update, closing the pair started at entry.
                Log.WriteTrace("End");
            }
        }

        #endregion
    }
}
