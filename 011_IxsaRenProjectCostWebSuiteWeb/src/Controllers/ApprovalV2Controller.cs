/*
 * Exposes the approval endpoints under api/v2/approval as HTTP POST actions, each of which turns a
 * posted request into one call on ApprovalModel and returns its result or a mapped error. Every
 * action follows the same path: it writes a Start trace, and if the body is null it logs the raw
 * request text and answers 400. Otherwise it builds a DataAccessContext from the signed-in login
 * and the request's CompanyId, awaits one model method and returns 200. Exceptions from that model
 * call are logged and turned by a type switch into a 401, 400 or 500 response, and a finally block
 * writes the End trace on every exit. The controller keeps no state of its own; identity is read
 * from Authentication.LoginUserId on each call.
 */
using System;
using System.Data.SqlClient;
using System.Net;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;

using IxsaRen.Common;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval;
using IxsaRen.ProjectCost.WebSuite.Shared;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.ProjectCost.WebSuite.Web.Models;
using IxsaRen.ProjectCost.WebSuite.Web.Models.Approval;

namespace IxsaRen.ProjectCost.WebSuite.Web.Controllers
{
    /// <summary>
    /// Callers must be authenticated and in the ProjectCostUser role; Web API rejects anyone else
    /// before an action body runs, so no Start or End trace is written for them. Each route below
    /// is relative to the prefix, so get-transactions is reached at
    /// api/v2/approval/get-transactions.
    /// </summary>
    [Authorize(
        Roles = "ProjectCostUser")]
    [RoutePrefix("api/v2/approval")]
    public class ApprovalV2Controller : ApiController
    {
        /// <summary>
        /// Returns approval data for the Submitted workflow status. GetReviewApprovedDataAsync
        /// calls the same model method with Approved instead, so the two endpoints differ only in
        /// that status value and in their log text.
        /// </summary>
        [HttpPost]
        [Route("get-approval-data")]
        public async Task<IHttpActionResult> GetApprovalDataAsync(
            Request request)
        {
            // The outer try has no catch and exists so the finally can write the End trace. An
            // exception raised before the inner try, for example while the raw body is read, still
            // passes through the finally but is not turned into a mapped response here.
            try
            {
                // This is the first statement, so the Start trace precedes every other log entry
                // this action writes for the request.
                Log
                    .WriteTrace(
                        "Start");

                // Web API passes null here when the body is missing or cannot be bound to Request.
                // This guard keeps request.CompanyId below from throwing a NullReferenceException,
                // which the inner catch would not see because it sits outside that try.
                if (request == null)
                {
                    // The body is read again as raw text so the warning shows what the client
                    // actually sent, since the null parameter carries none of it.
                    string requestContentRaw =
                        await HttpContext
                            .Current
                            .Request
                            .ReadAllRawAsync();

                    // This warning is logged without a user id, unlike the warnings in the catch
                    // below, because no context exists yet.
                    await Log
                        .WarnAsync(
                            "getApprovalDataRequest is null" + "\r\n" +
                                requestContentRaw);

                    // Answers 400 with the same fixed text that was logged; the finally still
                    // writes End after this return.
                    return BadRequest(
                        "getApprovalDataRequest is null");
                }

                // Both loginUserId and userId come from the authenticated login, and only the
                // company comes from the body. A body with CompanyId 7 yields a context with
                // company 7 and the caller's own login id in both user fields.
                var context =
                    new DataAccessContext(
                        loginUserId:
                            Authentication.LoginUserId,
                        companyId:
                            request.CompanyId,
                        userId:
                            Authentication.LoginUserId);

                // Only the model call sits inside this try, so the catch below maps failures
                // raised during data access and nothing that ran earlier.
                try
                {
                    // Apart from the context, the Submitted status is the only argument, and it is
                    // what separates this call from the one in GetReviewApprovedDataAsync.
                    var response =
                        await ApprovalModel
                            .GetApprovalDataAsync(
                                workflowStatus:
                                    DataContracts.WorkflowStatus.Submitted,
                                    context:
                                        context);

                    // The model's response is handed to Ok unchanged and becomes the 200 body.
                    return
                        Ok(
                            response);
                }
                catch (Exception e)
                {
                    // The cases are tested from top to bottom and the first matching type wins, so
                    // a case for a derived exception type must stay above any case for its base
                    // type. The default branch takes everything else, so only an exception thrown
                    // while logging or building the reply can leave this switch.
                    switch (e)
                    {
                        // A failed database login is answered with 401, not 500, so the client
                        // treats it as an authentication failure rather than a server fault.
                        case LoginFailedException lfe:
                        
                            await Log.WarnAsync(
                                "Database connection failed",
                                context?.LoginUserId);

                            return Unauthorized();
        
                        // The log records the CompanyId taken from the body, so the warning shows
                        // which company was refused; the client receives only the fixed text.
                        case InvalidCompanyException ice:
        
                            await Log
                                .WarnAsync(
                                    "Invalid Company: " +
                                        context?.CompanyId,
                                    context?.LoginUserId);
        
                            return BadRequest(
                                "Invalid Company");
        
                        // The UserId logged here is the login id, because the context sets both
                        // user fields from Authentication.LoginUserId.
                        case InvalidUserException iue:
        
                            await Log
                                .WarnAsync(
                                    "Invalid User: " +
                                        context?.UserId,
                                    context?.LoginUserId);
        
                            return BadRequest(
                                "Invalid User");
        
                        // Unlike the other 400 cases, this one sends the exception's own message
                        // to the client, so whatever text the model puts in a BadRequestException
                        // becomes the response body.
                        case BadRequestException bre:
        
                            await Log
                                .WarnAsync(
                                    "Bad Request: " +
                                        e.Message,
                                    context?.LoginUserId);
        
                            return BadRequest(
                                e.Message);
        
                        // The reply carries text looked up by SQL error number and not the raw
                        // exception message, and the full exception goes only to the log. A
                        // failure with Number n returns 500 with the body "SqlException: "
                        // followed by SqlErrors.GetMessage(n).
                        case SqlException sqlException:
        
                            await Log
                                .WarnAsync(
                                    "SqlException",
                                    context?.LoginUserId,
                                    e);
        
                            return
                                this
                                    .CreateErrorResponse(
                                        HttpStatusCode.InternalServerError,
                                        "SqlException: " +
                                            SqlErrors
                                                .GetMessage(
                                                    sqlException.Number));
        
                        // Any other exception becomes a 500 that carries e.Message, and the
                        // exception object is attached to the warning.
                        default:
        
                            await Log
                                .WarnAsync(
                                    "Exception",
                                    context?.LoginUserId,
                                    e);
        
                            return
                                this
                                    .CreateErrorResponse(
                                        HttpStatusCode.InternalServerError,
                                        e.Message);
                    }
                }
            }
            finally
            {
                // Runs after every return above, including the early 400 and each catch branch, so
                // each Start trace has a matching End.
                Log
                    .WriteTrace(
                        "End");
            }
        }

        /// <summary>
        /// Follows the same flow as GetApprovalDataAsync, but the model call takes only the context
        /// and no workflow status, so the company in the body and the caller's login are all it has
        /// to work with.
        /// </summary>
        [HttpPost]
        [Route("get-invoice-data")]
        public async Task<IHttpActionResult> GetInvoiceDataAsync(
            Request request)
        {
            // As in GetApprovalDataAsync, this try only pairs the Start trace with the End trace
            // in the finally.
            try
            {
                Log
                    .WriteTrace(
                        "Start");

                // A null body means Web API could not bind a Request. It is answered here because
                // request.CompanyId below would otherwise throw outside the mapped catch.
                if (request == null)
                {
                    string requestContentRaw =
                        await HttpContext
                            .Current
                            .Request
                            .ReadAllRawAsync();

                    // The log text names the endpoint, so a null-body warning can be traced back
                    // to get-invoice-data.
                    await Log
                        .WarnAsync(
                            "getInvoiceDataRequest is null" + "\r\n" +
                                requestContentRaw);

                    return BadRequest(
                        "getInvoiceDataRequest is null");
                }

                // The context is built the same way as in the other actions: the company comes
                // from the request and both user fields come from the login.
                var context =
                    new DataAccessContext(
                        loginUserId:
                            Authentication.LoginUserId,
                        companyId:
                            request.CompanyId,
                        userId:
                            Authentication.LoginUserId);

                try
                {
                    // The only argument is the context, so a change to which data is returned
                    // belongs in ApprovalModel and not here.
                    var response =
                        await ApprovalModel
                            .GetInvoiceDataAsync(
                                context:
                                    context);

                    return
                        Ok(
                            response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        // The exception mapping matches GetApprovalDataAsync case for case, so a
                        // change to one status code should be made in every action to keep the
                        // endpoints consistent.
                        case LoginFailedException lfe:
                        
                            await Log.WarnAsync(
                                "Database connection failed",
                                context?.LoginUserId);

                            return Unauthorized();
        
                        case InvalidCompanyException ice:
        
                            await Log
                                .WarnAsync(
                                    "Invalid Company: " +
                                        context?.CompanyId,
                                    context?.LoginUserId);
        
                            return BadRequest(
                                "Invalid Company");
        
                        case InvalidUserException iue:
        
                            await Log
                                .WarnAsync(
                                    "Invalid User: " +
                                        context?.UserId,
                                    context?.LoginUserId);
        
                            return BadRequest(
                                "Invalid User");
        
                        // The message in BadRequestException is returned to the client as written.
                        case BadRequestException bre:
        
                            await Log
                                .WarnAsync(
                                    "Bad Request: " +
                                        e.Message,
                                    context?.LoginUserId);
        
                            return BadRequest(
                                e.Message);
        
                        // Only the text mapped from the error number reaches the client; the
                        // exception itself is logged.
                        case SqlException sqlException:
        
                            await Log
                                .WarnAsync(
                                    "SqlException",
                                    context?.LoginUserId,
                                    e);
        
                            return
                                this
                                    .CreateErrorResponse(
                                        HttpStatusCode.InternalServerError,
                                        "SqlException: " +
                                            SqlErrors
                                                .GetMessage(
                                                    sqlException.Number));
        
                        default:
        
                            await Log
                                .WarnAsync(
                                    "Exception",
                                    context?.LoginUserId,
                                    e);
        
                            return
                                this
                                    .CreateErrorResponse(
                                        HttpStatusCode.InternalServerError,
                                        e.Message);
                    }
                }
            }
            finally
            {
                // Executes on every exit from this action, whether it returns normally, returns
                // early or rethrows.
                Log
                    .WriteTrace(
                        "End");
            }
        }

        /// <summary>
        /// Returns rejection data through the same null check, context building and exception
        /// mapping as the other actions. As with invoice data, the model receives only the context.
        /// </summary>
        [HttpPost]
        [Route("get-rejections-data")]
        public async Task<IHttpActionResult> GetRejectionsDataAsync(
            Request request)
        {
            // The outer try ensures the End trace is written, and the mapped catch is nested
            // inside.
            try
            {
                Log
                    .WriteTrace(
                        "Start");

                // Guards request.CompanyId below; an unbound or empty body arrives here as null.
                if (request == null)
                {
                    string requestContentRaw =
                        await HttpContext
                            .Current
                            .Request
                            .ReadAllRawAsync();

                    // The raw body text follows the fixed message on a new line, so the log entry
                    // shows exactly what failed to bind.
                    await Log
                        .WarnAsync(
                            "getRejectionsDataRequest is null" + "\r\n" +
                                requestContentRaw);

                    return BadRequest(
                        "getRejectionsDataRequest is null");
                }

                // A body with CompanyId 3 produces a context for company 3, acting as the
                // signed-in login.
                var context =
                    new DataAccessContext(
                        loginUserId:
                            Authentication.LoginUserId,
                        companyId:
                            request.CompanyId,
                        userId:
                            Authentication.LoginUserId);

                try
                {
                    // The response object is returned as is; this action does not reshape or
                    // filter it.
                    var response =
                        await ApprovalModel
                            .GetRejectionsDataAsync(
                                context:
                                    context);

                    return
                        Ok(
                            response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        // Database login failure maps to 401 here as it does in every action of
                        // this controller.
                        case LoginFailedException lfe:
                        
                            await Log.WarnAsync(
                                "Database connection failed",
                                context?.LoginUserId);

                            return Unauthorized();
        
                        case InvalidCompanyException ice:
        
                            await Log
                                .WarnAsync(
                                    "Invalid Company: " +
                                        context?.CompanyId,
                                    context?.LoginUserId);
        
                            return BadRequest(
                                "Invalid Company");
        
                        case InvalidUserException iue:
        
                            await Log
                                .WarnAsync(
                                    "Invalid User: " +
                                        context?.UserId,
                                    context?.LoginUserId);
        
                            return BadRequest(
                                "Invalid User");
        
                        // The model's own message reaches the client as the 400 body.
                        case BadRequestException bre:
        
                            await Log
                                .WarnAsync(
                                    "Bad Request: " +
                                        e.Message,
                                    context?.LoginUserId);
        
                            return BadRequest(
                                e.Message);
        
                        // The client sees the message mapped from the SQL error number, while the
                        // log keeps the full exception.
                        case SqlException sqlException:
        
                            await Log
                                .WarnAsync(
                                    "SqlException",
                                    context?.LoginUserId,
                                    e);
        
                            return
                                this
                                    .CreateErrorResponse(
                                        HttpStatusCode.InternalServerError,
                                        "SqlException: " +
                                            SqlErrors
                                                .GetMessage(
                                                    sqlException.Number));
        
                        default:
        
                            await Log
                                .WarnAsync(
                                    "Exception",
                                    context?.LoginUserId,
                                    e);
        
                            return
                                this
                                    .CreateErrorResponse(
                                        HttpStatusCode.InternalServerError,
                                        e.Message);
                    }
                }
            }
            finally
            {
                // Writes End after whichever return or exception ends this action.
                Log
                    .WriteTrace(
                        "End");
            }
        }

        /// <summary>
        /// Returns the same kind of data as GetApprovalDataAsync, but for the Approved workflow
        /// status. Both routes call one model method, so a change to its signature affects both.
        /// </summary>
        [HttpPost]
        [Route("get-review-approved-data")]
        public async Task<IHttpActionResult> GetReviewApprovedDataAsync(
            Request request)
        {
            try
            {
                Log
                    .WriteTrace(
                        "Start");

                // This null guard works the same way as in the other actions, with a message that
                // names this endpoint.
                if (request == null)
                {
                    string requestContentRaw =
                        await HttpContext
                            .Current
                            .Request
                            .ReadAllRawAsync();

                    await Log
                        .WarnAsync(
                            "getReviewApprovedDataRequest is null" + "\r\n" +
                                requestContentRaw);

                    return BadRequest(
                        "getReviewApprovedDataRequest is null");
                }

                // The context is built identically to the Submitted case, so the two endpoints see
                // the same company and user.
                var context =
                    new DataAccessContext(
                        loginUserId:
                            Authentication.LoginUserId,
                        companyId:
                            request.CompanyId,
                        userId:
                            Authentication.LoginUserId);

                try
                {
                    // Approved is the only value that differs from the call in
                    // GetApprovalDataAsync.
                    var response =
                        await ApprovalModel
                            .GetApprovalDataAsync(
                                workflowStatus:
                                    DataContracts.WorkflowStatus.Approved,
                                    context:
                                        context);

                    return
                        Ok(
                            response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        // Each case below maps to the same status code as in GetApprovalDataAsync.
                        case LoginFailedException lfe:
                        
                            await Log.WarnAsync(
                                "Database connection failed",
                                context?.LoginUserId);

                            return Unauthorized();
        
                        case InvalidCompanyException ice:
        
                            await Log
                                .WarnAsync(
                                    "Invalid Company: " +
                                        context?.CompanyId,
                                    context?.LoginUserId);
        
                            return BadRequest(
                                "Invalid Company");
        
                        case InvalidUserException iue:
        
                            await Log
                                .WarnAsync(
                                    "Invalid User: " +
                                        context?.UserId,
                                    context?.LoginUserId);
        
                            return BadRequest(
                                "Invalid User");
        
                        case BadRequestException bre:
        
                            await Log
                                .WarnAsync(
                                    "Bad Request: " +
                                        e.Message,
                                    context?.LoginUserId);
        
                            return BadRequest(
                                e.Message);
        
                        // A SqlException is answered with 500 and the text mapped from its error
                        // number.
                        case SqlException sqlException:
        
                            await Log
                                .WarnAsync(
                                    "SqlException",
                                    context?.LoginUserId,
                                    e);
        
                            return
                                this
                                    .CreateErrorResponse(
                                        HttpStatusCode.InternalServerError,
                                        "SqlException: " +
                                            SqlErrors
                                                .GetMessage(
                                                    sqlException.Number));
        
                        default:
        
                            await Log
                                .WarnAsync(
                                    "Exception",
                                    context?.LoginUserId,
                                    e);
        
                            return
                                this
                                    .CreateErrorResponse(
                                        HttpStatusCode.InternalServerError,
                                        e.Message);
                    }
                }
            }
            finally
            {
                // Always runs, so this action's Start trace is closed on every path.
                Log
                    .WriteTrace(
                        "End");
            }
        }

        /// <summary>
        /// Takes a GetTransactionsRequest, not the plain Request, and forwards its
        /// GetTransactionsBy and ParentNumber to the model without checking them here. Any rule
        /// about valid combinations of these two values is enforced, if at all, inside
        /// ApprovalModel, and a violation reported as BadRequestException comes back as a 400
        /// carrying its message.
        /// </summary>
        [HttpPost]
        [Route("get-transactions")]
        public async Task<IHttpActionResult> GetTransactionsAsync(
            GetTransactionsRequest request)
        {
            try
            {
                Log
                    .WriteTrace(
                        "Start");

                // A null body is rejected before GetTransactionsBy or ParentNumber are read,
                // because both are reached through request.
                if (request == null)
                {
                    string requestContentRaw =
                        await HttpContext
                            .Current
                            .Request
                            .ReadAllRawAsync();

                    await Log
                        .WarnAsync(
                            "getTransactionsRequest is null" + "\r\n" +
                                requestContentRaw);

                    return
                        BadRequest(
                            "getTransactionsRequest is null");
                }

                // CompanyId comes from the same body that supplies the transaction filters.
                var context =
                    new DataAccessContext(
                        loginUserId:
                            Authentication.LoginUserId,
                        companyId:
                            request.CompanyId,
                        userId:
                            Authentication.LoginUserId);

                try
                {
                    // Both filter values are passed as received, so an empty or unexpected value
                    // reaches the model unchanged.
                    var response =
                        await ApprovalModel
                            .GetTransactionsAsync(
                                getTransactionBy:
                                    request
                                        .GetTransactionsBy,
                                parentNumber:
                                    request
                                        .ParentNumber,
                                context:
                                    context);

                    return
                        Ok(
                            response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException lfe:
                        
                            await Log.WarnAsync(
                                "Database connection failed",
                                context?.LoginUserId);

                            return Unauthorized();
        
                        // The fixed "Invalid Company" text is sent to the client, and the company
                        // id appears only in the log.
                        case InvalidCompanyException ice:
        
                            await Log
                                .WarnAsync(
                                    "Invalid Company: " +
                                        context?.CompanyId,
                                    context?.LoginUserId);
        
                            return
                                BadRequest(
                                    "Invalid Company");
        
                        case InvalidUserException iue:
        
                            await Log
                                .WarnAsync(
                                    "Invalid User: " +
                                        context?.UserId,
                                    context?.LoginUserId);
        
                            return
                                BadRequest(
                                    "Invalid User");
        
                        case BadRequestException bre:
        
                            await Log
                                .WarnAsync(
                                    "Bad Request: " +
                                        e.Message,
                                    context?.LoginUserId);
        
                            return
                                BadRequest(
                                    e.Message);
        
                        // The SQL error number is translated for the client, and the full
                        // exception is logged.
                        case SqlException sqlException:
        
                            await Log
                                .WarnAsync(
                                    "SqlException",
                                    context?.LoginUserId,
                                    e);
        
                            return
                                this
                                    .CreateErrorResponse(
                                        HttpStatusCode.InternalServerError,
                                        "SqlException: " +
                                            SqlErrors
                                                .GetMessage(
                                                    sqlException.Number));
        
                        default:
        
                            await Log
                                .WarnAsync(
                                    "Exception",
                                    context?.LoginUserId,
                                    e);
        
                            return
                                this
                                    .CreateErrorResponse(
                                        HttpStatusCode.InternalServerError,
                                        e.Message);
                    }
                }
            }
            finally
            {
                // Pairs with the Start trace whatever path this action took.
                Log
                    .WriteTrace(
                        "End");
            }
        }

        /// <summary>
        /// Runs ApprovalModel.InitializeDataAsync for the caller's company and login and returns no
        /// data. The model is awaited only for its effect, and success is a bare 200.
        /// </summary>
        [HttpPost]
        [Route("initialize-data")]
        public async Task<IHttpActionResult> InitializeDataAsync(
            Request request)
        {
            try
            {
                Log
                    .WriteTrace(
                        "Start");

                // Rejects a null body even though only CompanyId is read from it, because the
                // context cannot be built without one.
                if (request == null)
                {
                    string requestContentRaw =
                        await HttpContext
                            .Current
                            .Request
                            .ReadAllRawAsync();

                    await Log
                        .WarnAsync(
                            "initializeDataRequest is null" + "\r\n" +
                                requestContentRaw);

                    return
                        BadRequest(
                            "initializeDataRequest is null");
                }

                // The context sets the company whose data the model initializes.
                var context =
                    new DataAccessContext(
                        loginUserId:
                            Authentication.LoginUserId,
                        companyId:
                            request.CompanyId,
                        userId:
                            Authentication.LoginUserId);

                try
                {
                    // The call is awaited so that any failure is raised inside this try and mapped
                    // by the switch, instead of being lost after the 200 is sent.
                    await ApprovalModel
                        .InitializeDataAsync(
                            context:
                                context);

                    // Ok with no argument returns 200 with an empty body, and a caller can rely
                    // only on the status code.
                    return
                        Ok();
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException lfe:
                        
                            await Log.WarnAsync(
                                "Database connection failed",
                                context?.LoginUserId);

                            return Unauthorized();
        
                        case InvalidCompanyException ice:
        
                            await Log
                                .WarnAsync(
                                    "Invalid Company: " +
                                        context?.CompanyId,
                                    context?.LoginUserId);
        
                            return
                                BadRequest(
                                    "Invalid Company");
        
                        case InvalidUserException iue:
        
                            await Log
                                .WarnAsync(
                                    "Invalid User: " +
                                        context?.UserId,
                                    context?.LoginUserId);
        
                            return
                                BadRequest(
                                    "Invalid User");
        
                        case BadRequestException bre:
        
                            await Log
                                .WarnAsync(
                                    "Bad Request: " +
                                        e.Message,
                                    context?.LoginUserId);
        
                            return
                                BadRequest(
                                    e.Message);
        
                        // A database error raised during initialization becomes a 500, and by that
                        // point the 200 has not been sent.
                        case SqlException sqlException:
        
                            await Log
                                .WarnAsync(
                                    "SqlException",
                                    context?.LoginUserId,
                                    e);
        
                            return
                                this
                                    .CreateErrorResponse(
                                        HttpStatusCode.InternalServerError,
                                        "SqlException: " +
                                            SqlErrors
                                                .GetMessage(
                                                    sqlException.Number));
        
                        default:
        
                            await Log
                                .WarnAsync(
                                    "Exception",
                                    context?.LoginUserId,
                                    e);
        
                            return
                                this
                                    .CreateErrorResponse(
                                        HttpStatusCode.InternalServerError,
                                        e.Message);
                    }
                }
            }
            finally
            {
                // Written after whichever return ends the action.
                Log
                    .WriteTrace(
                        "End");
            }
        }

        /// <summary>
        /// Saves the transactions in the SaveTransactionsRequest through
        /// ApprovalModel.UpdateTransactionsAsync and returns the model's response. Only the body
        /// itself is checked for null here; a null or empty Transactions list is passed on, and how
        /// it is treated is up to the model.
        /// </summary>
        [HttpPost]
        [Route("update-transactions")]
        public async Task<IHttpActionResult> UpdateTransactionsAsync(
            SaveTransactionsRequest request)
        {
            try
            {
                Log
                    .WriteTrace(
                        "Start");

                // Web API leaves the parameter null when the posted body cannot be bound to
                // SaveTransactionsRequest, and that body text is logged below.
                if (request == null)
                {
                    string requestContentRaw =
                        await HttpContext
                            .Current
                            .Request
                            .ReadAllRawAsync();

                    await Log
                        .WarnAsync(
                            "saveTransactionsRequest is null" + "\r\n" +
                                requestContentRaw);

                    return
                        BadRequest(
                            "saveTransactionsRequest is null");
                }

                // The transactions are saved under the company from the body and the signed-in
                // login, never under a user named in the body.
                var context =
                    new DataAccessContext(
                        loginUserId:
                            Authentication.LoginUserId,
                        companyId:
                            request.CompanyId,
                        userId:
                            Authentication.LoginUserId);

                try
                {
                    // request.Transactions is forwarded as received; whatever the model returns
                    // for the save becomes the 200 body.
                    var response =
                        await ApprovalModel
                            .UpdateTransactionsAsync(
                                transactions:
                                    request.Transactions,
                                context:
                                    context);

                    return
                        Ok(
                            response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        // A failed database login during the save is answered with 401 like every
                        // other action.
                        case LoginFailedException lfe:
                        
                            await Log.WarnAsync(
                                "Database connection failed",
                                context?.LoginUserId);

                            return Unauthorized();
        
                        case InvalidCompanyException ice:
        
                            await Log
                                .WarnAsync(
                                    "Invalid Company: " +
                                        context?.CompanyId,
                                    context?.LoginUserId);
        
                            return BadRequest(
                                "Invalid Company");
        
                        case InvalidUserException iue:
        
                            await Log
                                .WarnAsync(
                                    "Invalid User: " +
                                        context?.UserId,
                                    context?.LoginUserId);
        
                            return BadRequest(
                                "Invalid User");
        
                        // A validation failure reported by the model as BadRequestException
                        // returns its message to the client, so that message should be fit to
                        // show.
                        case BadRequestException bre:
        
                            await Log
                                .WarnAsync(
                                    "Bad Request: " +
                                        e.Message,
                                    context?.LoginUserId);
        
                            return BadRequest(
                                e.Message);
        
                        // A database error during the save returns 500 with text mapped from its
                        // number.
                        case SqlException sqlException:
        
                            await Log
                                .WarnAsync(
                                    "SqlException",
                                    context?.LoginUserId,
                                    e);
        
                            return
                                this
                                    .CreateErrorResponse(
                                        HttpStatusCode.InternalServerError,
                                        "SqlException: " +
                                            SqlErrors
                                                .GetMessage(
                                                    sqlException.Number));
        
                        default:
        
                            await Log
                                .WarnAsync(
                                    "Exception",
                                    context?.LoginUserId,
                                    e);
        
                            return
                                this
                                    .CreateErrorResponse(
                                        HttpStatusCode.InternalServerError,
                                        e.Message);
                    }
                }
            }
            finally
            {
                // Runs after every return above, including the early 400 and each mapped error, so
                // each Start trace has a matching End.
                Log
                    .WriteTrace(
                        "End");
            }
        }
    }
}
