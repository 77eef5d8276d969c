/*
 * Exposes the approval workflow as POST endpoints under api/Approval, each a thin wrapper around
 * one ApprovalModel call. Every action follows the same path: write a start trace, reject a null
 * request with 400 after logging the raw body, build a DataAccessContext from the signed-in user
 * and the request's company, await the model, and return its result through Ok. Exceptions from
 * the model call are sorted by type into 401, 400 or 500 responses, and each is logged as a
 * warning with the login user. A finally block writes the end trace on every exit path, and no
 * state is kept between requests.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.Approval;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.ProjectCost.WebSuite.Web.Models.Approval;
using System;
using System.Data.SqlClient;
using System.Net;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using static IxsaRen.ProjectCost.WebSuite.DataContracts.WorkflowStatus;

namespace IxsaRen.ProjectCost.WebSuite.Web.Controllers
{
    /// <summary>
    /// The role check applies to every action in the class and runs before any action body, so a
    /// caller without the role is refused without any Start or End trace being written. Each
    /// action's Route is appended to this prefix, giving paths such as
    /// api/Approval/GetApprovalData.
    /// </summary>
    [Authorize(Roles = "ProjectCostUser"), RoutePrefix("api/Approval")]
    public class ApprovalController : ApiController
    {
        #region Public Methods

        /// <summary>
        /// Returns approval data for the Draft status. GetReviewApprovedDataAsync calls the same
        /// model method and differs only in the status it passes, so a change to the model method's
        /// signature touches both actions.
        /// </summary>
        [HttpPost, Route("GetApprovalData")]
        public async Task<IHttpActionResult> GetApprovalDataAsync(Request getApprovalDataRequest)
        {
            // Written outside the try, so the End trace in the finally block is only reached once
            // this Start trace has been written.
            Log.WriteTrace("Start");
            try
            {
                // Web API leaves the parameter null when the body is missing or can't be bound to
                // the request type, and returning early here keeps the later CompanyId access from
                // throwing.
                if (getApprovalDataRequest is null)
                {
                    // The raw body is read before any ConfigureAwait(false) await in this method,
                    // so the continuation still runs with the request context and
                    // HttpContext.Current is set. Moving this read after such an await could find
                    // HttpContext.Current null.
                    var msg = await HttpContext.Current.Request.ReadAllRawAsync();
                    // The raw body goes on a new line after the message so the log shows what the
                    // client actually sent when binding failed.
                    await Log.WarnAsync("getApprovalDataRequest is null\r\n" + msg).ConfigureAwait(false);
                    return BadRequest("getApprovalDataRequest is null");
                }

                // The login user ID fills both the first and third arguments, and only the company
                // ID is taken from the request body. The user identity therefore always comes from
                // Authentication, whatever the client sends.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    getApprovalDataRequest.CompanyId,
                    Authentication.LoginUserId
                );
                // The inner try starts only after the context exists, so an exception from the
                // null check, the raw-body read or the context constructor skips the type mapping
                // below. Such an exception leaves the action through the outer finally, which
                // still writes the End trace.
                try
                {
                    // Ok wraps whatever the model returns as a 200 response body, and the await
                    // inside keeps model exceptions within this try.
                    return Ok(
                        await ApprovalModel.GetApprovalDataAsync(
                            Draft, dataAccessContext
                        ).ConfigureAwait(false)
                    );
                }
                catch (Exception ex)
                {
                    // Type patterns are tested top to bottom and the first match wins. If one of
                    // these exception types derives from another listed earlier, its own case is
                    // never reached, so keep any derived type ahead of its base.
                    switch (ex)
                    {
                        // A failed database login is reported to the client as 401 with no body,
                        // and only the login user is logged, not the exception.
                        case LoginFailedException _:
                            await Log.WarnAsync(
                                "Database connection failed",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return Unauthorized();
                        // The client receives the fixed text "Invalid Company", while the log
                        // records the company ID taken from the request.
                        case InvalidCompanyException _:
                            await Log.WarnAsync(
                                $"Invalid Company: {dataAccessContext?.CompanyId}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest("Invalid Company");
                        // UserId here holds the login user ID, because the context was built with
                        // that ID in both user positions.
                        case InvalidUserException _:
                            await Log.WarnAsync(
                                $"Invalid User: {dataAccessContext?.UserId}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest("Invalid User");
                        // The exception message is logged and also sent to the client as the 400
                        // body, so it must hold only text a caller may see.
                        case BadRequestException _:
                            await Log.WarnAsync(
                                $"Bad Request: {ex.Message}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest(ex.Message);
                        // The client gets text chosen by SqlErrors.GetMessage from the SQL error
                        // number rather than the raw exception message. The full exception is
                        // passed to the log so the details stay on the server.
                        case SqlException sqlException:
                            await Log.WarnAsync(
                                "SqlException",
                                dataAccessContext?.LoginUserId,
                                ex
                            ).ConfigureAwait(false);
                            return this.CreateErrorResponse(
                                HttpStatusCode.InternalServerError,
                                $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}"
                            );
                        // Any other exception becomes a 500 response carrying ex.Message, and the
                        // exception object itself is logged.
                        default:
                            await Log.WarnAsync(
                                "Exception",
                                dataAccessContext?.LoginUserId,
                                ex
                            ).ConfigureAwait(false);
                            return this.CreateErrorResponse(
                                HttpStatusCode.InternalServerError,
                                ex.Message
                            );
                    }
                }
            }
            finally
            {
                // Runs after every return above, including the early 400 for a null request and
                // each mapped error.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Returns invoice data. Unlike the approval-data actions, the model call takes only the
        /// context and no workflow status.
        /// </summary>
        [HttpPost, Route("GetInvoiceData")]
        public async Task<IHttpActionResult> GetInvoiceDataAsync(Request getInvoiceDataRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                // Same null guard as the other actions: the raw body is logged and a 400 names
                // this parameter.
                if (getInvoiceDataRequest is null)
                {
                    var msg = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getInvoiceDataRequest is null\r\n" + msg).ConfigureAwait(false);
                    return BadRequest("getInvoiceDataRequest is null");
                }

                // Built the same way as in GetApprovalDataAsync, with the company ID as the only
                // value taken from the client.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    getInvoiceDataRequest.CompanyId,
                    Authentication.LoginUserId
                );
                try
                {
                    // The model result is returned as the 200 body without any change.
                    return Ok(
                        await ApprovalModel.GetInvoiceDataAsync(dataAccessContext).ConfigureAwait(false)
                    );
                }
                catch (Exception ex)
                {
                    // The mapping is a copy of the one in GetApprovalDataAsync; a change to error
                    // handling in one action has to be repeated in all seven for the API to stay
                    // consistent.
                    switch (ex)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync(
                                "Database connection failed",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync(
                                $"Invalid Company: {dataAccessContext?.CompanyId}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync(
                                $"Invalid User: {dataAccessContext?.UserId}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync(
                                $"Bad Request: {ex.Message}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest(ex.Message);
                        // The SqlException pattern binds the typed variable so its Number property
                        // can be read without a separate cast.
                        case SqlException sqlException:
                            await Log.WarnAsync(
                                "SqlException",
                                dataAccessContext?.LoginUserId,
                                ex
                            ).ConfigureAwait(false);
                            return this.CreateErrorResponse(
                                HttpStatusCode.InternalServerError,
                                $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}"
                            );
                        default:
                            await Log.WarnAsync(
                                "Exception",
                                dataAccessContext?.LoginUserId,
                                ex
                            ).ConfigureAwait(false);
                            return this.CreateErrorResponse(
                                HttpStatusCode.InternalServerError,
                                ex.Message
                            );
                    }
                }
            }
            finally
            {
                // Ends the trace pair started at the top of this action.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Returns rejections data, using the same request type and context as the invoice action
        /// but a different model method.
        /// </summary>
        [HttpPost, Route("GetRejectionsData")]
        public async Task<IHttpActionResult> GetRejectionsDataAsync(Request getRejectionsDataRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                // A missing or unbindable body is answered with 400 before any database work is
                // attempted.
                if (getRejectionsDataRequest is null)
                {
                    var msg = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getRejectionsDataRequest is null\r\n" + msg).ConfigureAwait(false);
                    return BadRequest("getRejectionsDataRequest is null");
                }

                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    getRejectionsDataRequest.CompanyId,
                    Authentication.LoginUserId
                );
                try
                {
                    // As in the other read actions, the model result goes straight into the 200
                    // body.
                    return Ok(
                        await ApprovalModel.GetRejectionsDataAsync(dataAccessContext).ConfigureAwait(false)
                    );
                }
                catch (Exception ex)
                {
                    // Same exception-to-status mapping as the actions above: 401 for a failed
                    // login, 400 for company, user and bad-request errors, 500 for the rest.
                    switch (ex)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync(
                                "Database connection failed",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync(
                                $"Invalid Company: {dataAccessContext?.CompanyId}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync(
                                $"Invalid User: {dataAccessContext?.UserId}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync(
                                $"Bad Request: {ex.Message}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest(ex.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync(
                                "SqlException",
                                dataAccessContext?.LoginUserId,
                                ex
                            ).ConfigureAwait(false);
                            return this.CreateErrorResponse(
                                HttpStatusCode.InternalServerError,
                                $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}"
                            );
                        default:
                            await Log.WarnAsync(
                                "Exception",
                                dataAccessContext?.LoginUserId,
                                ex
                            ).ConfigureAwait(false);
                            return this.CreateErrorResponse(
                                HttpStatusCode.InternalServerError,
                                ex.Message
                            );
                    }
                }
            }
            finally
            {
                // Written whether the action returned data, a 400 or a mapped error.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Returns approval data for the ReviewApproved status through the same model method
        /// GetApprovalDataAsync uses for Draft.
        /// </summary>
        [HttpPost, Route("GetReviewApprovedData")]
        public async Task<IHttpActionResult> GetReviewApprovedDataAsync(Request getReviewApprovedDataRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                // Null guard on the request, as in every action of the class.
                if (getReviewApprovedDataRequest is null)
                {
                    var msg = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getReviewApprovedDataRequest is null\r\n" + msg).ConfigureAwait(false);
                    return BadRequest("getReviewApprovedDataRequest is null");
                }

                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    getReviewApprovedDataRequest.CompanyId,
                    Authentication.LoginUserId
                );
                try
                {
                    // Only the status argument differs from GetApprovalDataAsync, so both actions
                    // share the model's filtering and its exceptions.
                    return Ok(
                        await ApprovalModel.GetApprovalDataAsync(
                            ReviewApproved, dataAccessContext
                        ).ConfigureAwait(false)
                    );
                }
                catch (Exception ex)
                {
                    // Identical mapping; the log lines tell this action apart only through the
                    // trace and the login user.
                    switch (ex)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync(
                                "Database connection failed",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync(
                                $"Invalid Company: {dataAccessContext?.CompanyId}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync(
                                $"Invalid User: {dataAccessContext?.UserId}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync(
                                $"Bad Request: {ex.Message}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest(ex.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync(
                                "SqlException",
                                dataAccessContext?.LoginUserId,
                                ex
                            ).ConfigureAwait(false);
                            return this.CreateErrorResponse(
                                HttpStatusCode.InternalServerError,
                                $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}"
                            );
                        default:
                            await Log.WarnAsync(
                                "Exception",
                                dataAccessContext?.LoginUserId,
                                ex
                            ).ConfigureAwait(false);
                            return this.CreateErrorResponse(
                                HttpStatusCode.InternalServerError,
                                ex.Message
                            );
                    }
                }
            }
            finally
            {
                // Closes the trace pair for this action.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Returns transactions selected by two values from the request, and is the only read
        /// action with its own request type.
        /// </summary>
        [HttpPost, Route("GetTransactions")]
        public async Task<IHttpActionResult> GetTransactionsAsync(GetTransactionsRequest getTransactionsRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                // Only the request object is checked here; its GetTransactionsBy and ParentNumber
                // fields are passed on unchecked.
                if (getTransactionsRequest is null)
                {
                    var msg = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getTransactionsRequest is null\r\n" + msg).ConfigureAwait(false);
                    return BadRequest("getTransactionsRequest is null");
                }

                // The company ID comes from the same request that supplies the selection values,
                // while the user ID still comes from Authentication.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    getTransactionsRequest.CompanyId,
                    Authentication.LoginUserId
                );
                try
                {
                    // Both selection values go to the model unchanged. Any rejection the model
                    // signals with a BadRequestException reaches the client as a 400 carrying that
                    // exception's message.
                    return Ok(
                        await ApprovalModel.GetTransactionsAsync(
                            getTransactionsRequest.GetTransactionsBy,
                            getTransactionsRequest.ParentNumber,
                            dataAccessContext
                        ).ConfigureAwait(false)
                    );
                }
                catch (Exception ex)
                {
                    // The mapping matches the other actions, so an unexpected exception from the
                    // model's handling of the selection values becomes a 500 with its message.
                    switch (ex)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync(
                                "Database connection failed",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync(
                                $"Invalid Company: {dataAccessContext?.CompanyId}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync(
                                $"Invalid User: {dataAccessContext?.UserId}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync(
                                $"Bad Request: {ex.Message}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest(ex.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync(
                                "SqlException",
                                dataAccessContext?.LoginUserId,
                                ex
                            ).ConfigureAwait(false);
                            return this.CreateErrorResponse(
                                HttpStatusCode.InternalServerError,
                                $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}"
                            );
                        default:
                            await Log.WarnAsync(
                                "Exception",
                                dataAccessContext?.LoginUserId,
                                ex
                            ).ConfigureAwait(false);
                            return this.CreateErrorResponse(
                                HttpStatusCode.InternalServerError,
                                ex.Message
                            );
                    }
                }
            }
            finally
            {
                // Ends the trace pair for this action.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Runs the model's initialization for the request's company and returns no data.
        /// </summary>
        [HttpPost, Route("InitializeData")]
        public async Task<IHttpActionResult> InitializeDataAsync(Request initializeDataRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                // Even though nothing is returned, the request is still needed for the company ID,
                // so a null body is rejected.
                if (initializeDataRequest is null)
                {
                    var msg = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("initializeDataRequest is null\r\n" + msg).ConfigureAwait(false);
                    return BadRequest("initializeDataRequest is null");
                }

                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    initializeDataRequest.CompanyId,
                    Authentication.LoginUserId
                );
                try
                {
                    // The model call returns nothing to pass on; awaiting it first means Ok is
                    // reached only if it finished without throwing.
                    await ApprovalModel.InitializeDataAsync(dataAccessContext).ConfigureAwait(false);
                    // An empty 200 response is the only sign of success here, and any failure
                    // arrives through the mapped statuses below.
                    return Ok();
                }
                catch (Exception ex)
                {
                    // The same mapping as the read actions, so a caller cannot tell from the
                    // status alone whether initialization changed anything before it failed.
                    switch (ex)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync(
                                "Database connection failed",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync(
                                $"Invalid Company: {dataAccessContext?.CompanyId}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync(
                                $"Invalid User: {dataAccessContext?.UserId}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync(
                                $"Bad Request: {ex.Message}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest(ex.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync(
                                "SqlException",
                                dataAccessContext?.LoginUserId,
                                ex
                            ).ConfigureAwait(false);
                            return this.CreateErrorResponse(
                                HttpStatusCode.InternalServerError,
                                $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}"
                            );
                        default:
                            await Log.WarnAsync(
                                "Exception",
                                dataAccessContext?.LoginUserId,
                                ex
                            ).ConfigureAwait(false);
                            return this.CreateErrorResponse(
                                HttpStatusCode.InternalServerError,
                                ex.Message
                            );
                    }
                }
            }
            finally
            {
                // Written after the initialization completes or fails.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Saves the transactions sent by the client and returns the model's result as the response
        /// body.
        /// </summary>
        [HttpPost, Route("UpdateTransactions")]
        public async Task<IHttpActionResult> UpdateTransactionsAsync(SaveTransactionsRequest saveTransactionsRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                // Only the request itself is null-checked; a null or empty Transactions collection
                // is passed on to the model.
                if (saveTransactionsRequest is null)
                {
                    var msg = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("saveTransactionsRequest is null\r\n" + msg).ConfigureAwait(false);
                    return BadRequest("saveTransactionsRequest is null");
                }

                // The company ID for the save comes from the request, and the user ID from
                // Authentication.
                DataAccessContext dataAccessContext = new DataAccessContext(
                    Authentication.LoginUserId,
                    saveTransactionsRequest.CompanyId,
                    Authentication.LoginUserId
                );
                try
                {
                    // The model receives the transactions together with the context, and whatever
                    // it returns is sent back as the 200 body.
                    return Ok(await ApprovalModel.UpdateTransactionsAsync(
                        saveTransactionsRequest.Transactions,
                        dataAccessContext
                    ).ConfigureAwait(false));
                }
                catch (Exception ex)
                {
                    // The same exception mapping as the other six actions, covering failures
                    // during the save.
                    switch (ex)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync(
                                "Database connection failed",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync(
                                $"Invalid Company: {dataAccessContext?.CompanyId}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync(
                                $"Invalid User: {dataAccessContext?.UserId}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync(
                                $"Bad Request: {ex.Message}",
                                dataAccessContext?.LoginUserId
                            ).ConfigureAwait(false);
                            return BadRequest(ex.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync(
                                "SqlException",
                                dataAccessContext?.LoginUserId,
                                ex
                            ).ConfigureAwait(false);
                            return this.CreateErrorResponse(
                                HttpStatusCode.InternalServerError,
                                $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}"
                            );
                        default:
                            await Log.WarnAsync(
                                "Exception",
                                dataAccessContext?.LoginUserId,
                                ex
                            ).ConfigureAwait(false);
                            return this.CreateErrorResponse(
                                HttpStatusCode.InternalServerError,
                                ex.Message
                            );
                    }
                }
            }
            finally
            {
                // Runs on every exit from the save action, including an early 400 and every mapped
                // error.
                Log.WriteTrace("End");
            }
        }

        #endregion
    }
}
