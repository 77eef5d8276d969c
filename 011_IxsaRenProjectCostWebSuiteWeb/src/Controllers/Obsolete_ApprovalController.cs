/*
 * Exposes the approval, invoice, rejection and transaction data of the project cost system as Web
 * API endpoints under api/Approval, available only to users in the ProjectCostUser role. Every
 * action follows the same path: it traces entry, rejects a body that failed to bind, builds a
 * DataAccessContext from the authenticated user and the requested company, calls one static
 * ApprovalModel method and wraps the result in an HTTP response. The actions share no instance
 * state; everything they need comes from the request body, the static Authentication and the
 * model. Known exception types from the model become 401, 400 or 500 responses through an
 * identical switch in each action, and a finally block always traces exit.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V1;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V1.Approval;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.ProjectCost.WebSuite.Web.Models.Approval;
using Request = IxsaRen.ProjectCost.WebSuite.DataContracts.V1.Request;
using System;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;

namespace IxsaRen.ProjectCost.WebSuite.Web.Controllers
{
    /// <summary>
    /// The class-level Authorize applies to every action, so a caller without the ProjectCostUser
    /// role is rejected before any action runs and no Start/End trace is written. All routes below
    /// are relative to api/Approval.
    /// </summary>
    [RoutePrefix("api/Approval")]
    [Authorize(Roles = "ProjectCostUser")]
    public class Obsolete_ApprovalController : ApiController
    {
        /// <summary>
        /// POST api/Approval/Approval returns approval data in the Submitted workflow status for
        /// the company named in the body. It answers 200 with the response, 404 when the model
        /// returns null, or an error status from the exception switch.
        /// </summary>
        [HttpPost]
        [Route("Approval")]
        public async Task<IHttpActionResult> GetApprovalDataAsync([FromBody] Request request)
        {
            // Paired with the WriteTrace("End") in the finally block, so each call logs both
            // markers whichever return path it takes.
            Log.WriteTrace("Start");
            try
            {
                // A null request means Web API could not bind the body to Request, for example
                // because it was empty or malformed, so the action stops here before any context
                // or model call is made.
                if (request == null)
                {
                    // The raw body is read back and logged with the warning so the payload that
                    // failed to bind can be inspected; the client only gets the fixed message.
                    string text = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getApprovalDataRequest is null\r\n" + text);
                    return BadRequest("getApprovalDataRequest is null");
                }
                // The same authenticated id fills both the first and third arguments, and only the
                // company id is taken from the body. This line and the raw-body read above sit
                // outside the inner try, so an exception from them skips the status mapping below
                // and reaches the Web API pipeline, although the finally still writes End.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);
                try
                {
                    // Submitted selects approvals still in progress. ReviewApproved makes the same
                    // call with Approved. The cast assumes the model returns this response type;
                    // any other type throws and ends up as a 500.
                    var response = (GetApprovalDataResponse)await ApprovalModel.GetApprovalDataAsync(WorkflowStatus.Submitted, context);
                    // A null result is reported as 404 Not Found rather than as 200 with an empty
                    // body.
                    if (response == null)
                    {
                        return NotFound();
                    }

                    return Ok(response);

                }
                catch (Exception ex)
                {
                    // Type patterns are tested in order and the first match wins, so if one of
                    // these exception types derives from another, the earlier case decides the
                    // response. For example, a LoginFailedException produces 401, while an
                    // ArgumentException falls through to default and produces 500 with its own
                    // message.
                    switch (ex)
                    {
                        case LoginFailedException login:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            // An empty challenge array produces a 401 with no WWW-Authenticate
                            // values, and the log entry gets only the login user id, not the
                            // exception.
                            return Unauthorized(new AuthenticationHeaderValue[0]);
                        case InvalidCompanyException invalidCompany:
                            // Company and user failures log the offending id for diagnosis but
                            // return a fixed text, so the id is not echoed back to the client.
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException invalidUser:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException badRequest:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId);
                            // BadRequestException is the one case whose message is passed to the
                            // client unchanged, which makes it the model's route for returning a
                            // specific validation message.
                            return BadRequest(ex.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            // The client gets text looked up from the SQL error number through
                            // SqlErrors, while the full SqlException is passed to the log only.
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            // Any other exception becomes 500 with its Message sent to the client
                            // as is, and the exception is logged.
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Runs after every return above, including the early 400 for a null body and the
                // returns from inside the catch.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// POST api/Approval/Invoice returns invoice data for the company in the body. Unlike the
        /// approval endpoints, it passes no workflow status and hands the model only the context.
        /// </summary>
        [HttpPost]
        [Route("Invoice")]
        public async Task<IHttpActionResult> GetInvoiceDataAsync([FromBody] Request request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    string text = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getInvoiceDataRequest is null\r\n" + text);
                    return BadRequest("getInvoiceDataRequest is null");
                }
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);
                try
                {
                    // The result is cast to GetInvoiceDataResponse before the null check; a null
                    // result passes the cast and becomes 404, while an object of another type
                    // throws and lands in the default case as a 500.
                    var response = (GetInvoiceDataResponse)await ApprovalModel.GetInvoiceDataAsync(context);
                    if (response == null)
                    {
                        return NotFound();
                    }

                    return Ok(response);

                }
                catch (Exception ex)
                {
                    switch (ex)
                    {
                        case LoginFailedException login:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized(new AuthenticationHeaderValue[0]);
                        case InvalidCompanyException invalidCompany:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException invalidUser:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException badRequest:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId);
                            return BadRequest(ex.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// POST api/Approval/Rejections returns rejection data for the company in the body,
        /// following the same flow and error mapping as the invoice endpoint.
        /// </summary>
        [HttpPost]
        [Route("Rejections")]
        public async Task<IHttpActionResult> GetRejectionsDataAsync([FromBody] Request request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    string text = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getRejectionsDataRequest is null\r\n" + text);
                    return BadRequest("getRejectionsDataRequest is null");
                }
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);
                try
                {
                    // As with the other read endpoints, only a null result leads to 404, and a
                    // result of an unexpected type ends up as a 500 through the default case.
                    var response = (GetRejectionsDataResponse)await ApprovalModel.GetRejectionsDataAsync(context);
                    if (response == null)
                    {
                        return NotFound();
                    }

                    return Ok(response);

                }
                catch (Exception ex)
                {
                    switch (ex)
                    {
                        case LoginFailedException login:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized(new AuthenticationHeaderValue[0]);
                        case InvalidCompanyException invalidCompany:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException invalidUser:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException badRequest:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId);
                            return BadRequest(ex.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// POST api/Approval/ReviewApproved returns approval data in the Approved workflow status,
        /// using the same model call and response type as the Approval endpoint.
        /// </summary>
        [HttpPost]
        [Route("ReviewApproved")]
        public async Task<IHttpActionResult> GetReviewApprovedDataAsync([FromBody] Request request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    string text = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getReviewApprovedDataRequest is null\r\n" + text);
                    return BadRequest("getReviewApprovedDataRequest is null");
                }
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);
                try
                {
                    // Approved instead of Submitted is the only difference from the Approval
                    // endpoint. Both return GetApprovalDataResponse.
                    var response = (GetApprovalDataResponse)await ApprovalModel.GetApprovalDataAsync(WorkflowStatus.Approved, context);
                    if (response == null)
                    {
                        return NotFound();
                    }

                    return Ok(response);

                }
                catch (Exception ex)
                {
                    switch (ex)
                    {
                        case LoginFailedException login:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized(new AuthenticationHeaderValue[0]);
                        case InvalidCompanyException invalidCompany:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException invalidUser:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException badRequest:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId);
                            return BadRequest(ex.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// POST api/Approval/Transactions reads transactions for one parent record. Its body is a
        /// GetTransactionsRequest rather than the plain Request, because the company id alone does
        /// not say which transactions to return.
        /// </summary>
        [HttpPost]
        [Route("Transactions")]
        public async Task<IHttpActionResult> GetTransactionsAsync([FromBody] GetTransactionsRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    string text = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getTransactionsRequest is null\r\n" + text);
                    return BadRequest("getTransactionsRequest is null");
                }
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);
                try
                {
                    // GetTransactionsBy and ParentNumber are passed to the model as received; this
                    // action does not check them, so an invalid combination can only be rejected
                    // by the model, for example through BadRequestException, which returns its
                    // message as a 400.
                    var response = (GetTransactionsResponse)await ApprovalModel.GetTransactionsAsync(request.GetTransactionsBy, request.ParentNumber, context);
                    if (response == null)
                    {
                        return NotFound();
                    }

                    return Ok(response);

                }
                catch (Exception ex)
                {
                    switch (ex)
                    {
                        case LoginFailedException login:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized(new AuthenticationHeaderValue[0]);
                        case InvalidCompanyException invalidCompany:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException invalidUser:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException badRequest:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId);
                            return BadRequest(ex.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// POST api/Approval/Initialize has the model set up data for the company in the body and
        /// returns no data. This action has no 404 path, because it does not inspect any result.
        /// </summary>
        [HttpPost]
        [Route("Initialize")]
        public async Task<IHttpActionResult> InitializeDataAsync([FromBody] Request request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    string text = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("initializeDataRequest is null\r\n" + text);
                    return BadRequest("initializeDataRequest is null");
                }
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);
                try
                {
                    // Awaiting the call keeps any exception from the model inside this try, so it
                    // is mapped by the switch below instead of escaping the action.
                    await ApprovalModel.InitializeDataAsync(context);
                    // Ok() with no argument gives 200 with an empty body; success is reported only
                    // through the status code.
                    return Ok();
                }
                catch (Exception ex)
                {
                    switch (ex)
                    {
                        case LoginFailedException login:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized(new AuthenticationHeaderValue[0]);
                        case InvalidCompanyException invalidCompany:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException invalidUser:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException badRequest:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId);
                            return BadRequest(ex.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// PATCH api/Approval/Transactions shares its route with the POST that reads transactions;
        /// Web API tells them apart by HTTP verb, so this one saves changes to transactions instead
        /// of reading them.
        /// </summary>
        [HttpPatch]
        [Route("Transactions")]
        public async Task<IHttpActionResult> UpdateTransactionsAsync([FromBody] SaveTransactionsRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    string text = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("saveTransactionsRequest is null\r\n" + text);
                    return BadRequest("saveTransactionsRequest is null");
                }
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);
                try
                {
                    // The request's Transactions are converted to the V2 SaveTransactionCollection
                    // that the model takes; if that conversion throws, the exception is handled by
                    // the catch below like any other. A null result from the model leads to 404,
                    // as in the read endpoints.
                    var response = (SaveTransactionsResponse)await ApprovalModel.UpdateTransactionsAsync((IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval.SaveTransactionCollection)request.Transactions, context);
                    if (response == null)
                    {
                        return NotFound();
                    }

                    return Ok(response);

                }
                catch (Exception ex)
                {
                    switch (ex)
                    {
                        case LoginFailedException login:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized(new AuthenticationHeaderValue[0]);
                        case InvalidCompanyException invalidCompany:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException invalidUser:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException badRequest:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId);
                            return BadRequest(ex.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
    }
}
