/*
 * Serves the V1 project-cost HTTP API under the api prefix. Each action takes a V1 request body
 * and answers 400 if it is missing or incomplete. It then builds a DataAccessContext from the
 * authenticated login id and, in most actions, the company and user ids named in the body. The
 * request is converted to its V2 form and handed to CompanyModel, UserModel or SessionModel, and
 * the result is cast back to a V1 response. A null model result becomes 404, and in all actions
 * but the two Info ones a shared switch maps exception types to 401, 400 or 500. Every action
 * writes a Start and an End trace in try/finally, so End is logged on every way out.
 */
using IxsaRen.Common;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V1;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.ProjectCost.WebSuite.Web.Models;
using System;
using System.Data.SqlClient;
using System.Net;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Http.Filters;
using Newtonsoft.Json;
using V2 = IxsaRen.ProjectCost.WebSuite.DataContracts.V2;

namespace IxsaRen.ProjectCost.WebSuite.Web.Controllers
{
    /// <summary>
    /// Web API applies these to each action. A caller must be authenticated and in the
    /// ProjectCostUser role, except where an action is marked AllowAnonymous. Each Route below is
    /// joined to the api prefix, so Route("Company") answers at api/Company.
    /// </summary>
    [Authorize(Roles = "ProjectCostUser")]
    [RoutePrefix("api")]
    public class Obsolete_MainController : ApiController
    {
        //--  PATCH: {{base_url}}/api/UserPassword  ---------------------------------------------
        [HttpPatch]
        [Route("UserPassword")]
        public async Task<IHttpActionResult> ChangePasswordAsync([FromBody] ChangePasswordRequest request)
        {
            // Start is traced before the try, so the End written by the finally pairs with it even
            // when validation returns early.
            Log.WriteTrace("Start", nameof(ChangePasswordAsync));
            try
            {
                if (request == null)
                {
                    // Model binding gave null here, meaning the body was absent or did not bind to
                    // ChangePasswordRequest, so the raw request text is logged to show what
                    // arrived. Only this action passes LogHandler.PasswordFilter to
                    // ReadAllRawAsync; every other action reads the raw text with no filter
                    // argument.
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync(LogHandler.PasswordFilter);

                    await Log.WarnAsync($"ChangePasswordRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("ChangePasswordRequest is null");
                }

                // Built from the login id alone, with no company or user id from the body. The
                // change therefore goes through the authenticated user's context, and the Invalid
                // Company case has no counterpart below.
                var context = new DataAccessContext(Authentication.LoginUserId);
                // IsNullOrWhiteSpace rejects null, empty and whitespace-only values. For example,
                // an OldPassword of three spaces is turned away here with 400 before any data
                // access.
                if (string.IsNullOrWhiteSpace(request.OldPassword) || string.IsNullOrWhiteSpace(request.NewPassword))
                {
                    await Log.WarnAsync("Current or New password missing", context?.LoginUserId);
                    return BadRequest("Current or New password missing");
                }

                // The inner try wraps only the model call. An exception thrown earlier, by the raw
                // read, the logging or the context constructor, escapes without mapping, and the
                // outer finally still traces End.
                try
                {
                    // The model reports a refused change by returning error text rather than
                    // throwing. A null or blank string means success. The V1 request is converted
                    // to its V2 counterpart for the call.
                    string changePasswordError = await UserModel.ChangePasswordAsync((V2.ChangePasswordRequest)request, context);
                    if (string.IsNullOrWhiteSpace(changePasswordError))
                    {
                        Log.WriteTrace("Password successfully changed");
                        return Ok();
                    }

                    // The model's text is logged and also sent as the 400 body, so whatever the
                    // model returns reaches the client as written.
                    await Log.WarnAsync(changePasswordError, context?.LoginUserId);
                    return BadRequest(changePasswordError);
                }
                catch (Exception ex)
                {
                    // A pattern switch on the runtime type of the exception, tried top to bottom
                    // with the first match winning. This action has only three cases, so
                    // InvalidCompanyException, InvalidUserException and BadRequestException fall
                    // to the default 500 here, unlike in the other actions.
                    switch (ex)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            // A failed database login is answered with a bare 401 rather than a
                            // server error, and the log records only the login id, not the
                            // exception.
                            return Unauthorized();

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            // The client gets the fixed prefix SqlException: followed by the text
                            // SqlErrors.GetMessage gives for the SQL error number. The full
                            // exception goes only to the log.
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            // Any other exception yields 500 with its Message as the body, and the
                            // exception object itself is passed to the log.
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Runs on every exit: early validation returns, returns from inside the catch, and
                // exceptions that escape both tries.
                Log.WriteTrace("End", nameof(ChangePasswordAsync));
            }
        }

        //--  POST: {{base_url}}/api/Attachment/List  -------------------------------------
        [HttpPost]
        [Route("Attachment/List")]
        public async Task<IHttpActionResult> GetAttachmentListAsync([FromBody] GetAttachmentListRequest request)
        {
            // Like the other read actions, this one does a null check, builds a context, calls the
            // model, turns null into 404, and maps exceptions.
            Log.WriteTrace("Start", nameof(GetAttachmentListAsync));
            try
            {
                if (request == null)
                {
                    // No filter is passed here, so the raw text is logged as received.
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync($"getAttachmentListRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("getAttachmentListRequest is null");
                }

                // The context pairs the authenticated login id with the company and user ids the
                // caller names in the body. The catch below logs these same two ids when the model
                // rejects them.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The V1 request is converted to V2 for CompanyModel, and the V2 result is
                    // cast back to the V1 response type that Ok serializes.
                    var response = (GetAttachmentListResponse)await CompanyModel.GetAttachmentListAsync((V2.GetAttachmentListRequest)request, context);
                    if (response == null)
                    {
                        // A null result from the model is answered as a bare 404 with no message.
                        return NotFound();
                    }

                    return Ok(response);
                }
                catch (Exception ex)
                {
                    // This six-case mapping is repeated in most actions below.
                    // LoginFailedException becomes 401. InvalidCompanyException,
                    // InvalidUserException and BadRequestException become 400. SqlException and
                    // anything else become 500.
                    switch (ex)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            // The log line names the rejected company id from the context, but the
                            // client only sees the fixed text Invalid Company.
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            // As with the company case, the user id appears only in the log, and
                            // the 400 body is fixed text.
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            // Unlike the two cases above, the exception's own message becomes the
                            // 400 body, so the model decides what the client reads.
                            await Log.WarnAsync($"Bad Request: {ex.Message}", context?.LoginUserId);
                            return BadRequest(ex.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Traced whether the list was returned, not found or mapped to an error.
                Log.WriteTrace("End", nameof(GetAttachmentListAsync));
            }
        }

        //--  POST: {{base_url}}/api/Attachment/Part  -------------------------------------
        [HttpPost]
        [Route("Attachment/Part")]
        public async Task<IHttpActionResult> GetAttachmentPartAsync([FromBody] GetAttachmentPartRequest request)
        {
            // This fetches one attachment part and follows the same flow as the attachment list
            // action above.
            Log.WriteTrace("Start", nameof(GetAttachmentPartAsync));
            try
            {
                if (request == null)
                {
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync($"getAttachmentPartRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("getAttachmentPartRequest is null");
                }

                // Company and user ids come from the body; the login id always comes from
                // Authentication, never from the request.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The part request is converted to V2, and the model's answer is cast back to
                    // GetAttachmentPartResponse. A null answer becomes 404 below.
                    var response = (GetAttachmentPartResponse)await CompanyModel.GetAttachmentPartAsync((V2.GetAttachmentPartRequest)request, context);
                    if (response == null)
                    {
                        return NotFound();
                    }

                    return Ok(response);
                }
                catch (Exception ex)
                {
                    // Each case here returns at once, so nothing after the switch runs. Every path
                    // through the inner try ends in a return or an escaping exception.
                    switch (ex)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {ex.Message}", context?.LoginUserId);
                            // The model can refuse the request by throwing BadRequestException,
                            // and its text then reaches the client as a 400 body.
                            return BadRequest(ex.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            // The SQL error number is translated by SqlErrors.GetMessage. The raw
                            // exception text is not sent for this case, only for the default one.
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Paired with the Start trace at the top of the action.
                Log.WriteTrace("End", nameof(GetAttachmentPartAsync));
            }
        }

        //--  POST: {{base_url}}/api/Company  ---------------------------------------------
        [HttpPost]
        [Route("Company")]
        public async Task<IHttpActionResult> GetCompanyAsync([FromBody] Request request)
        {
            // The body is the plain Request type, used only for its company and user ids.
            Log.WriteTrace("Start", nameof(GetCompanyAsync));
            try
            {
                if (request == null)
                {
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync($"GetCompanyRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("GetCompanyRequest is null");
                }

                // CompanyModel receives nothing but this context, so the company id in the body is
                // the only thing that selects which company is read.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // No request conversion happens here; only the result is cast to the V1
                    // GetCompanyResponse.
                    var response = (GetCompanyResponse)await CompanyModel.GetCompanyAsync(context);
                    if (response == null)
                    {
                        // The model returning null, for example when no company row matches, is
                        // reported as 404 rather than as an error.
                        return NotFound();
                    }

                    return Ok(response);
                }
                catch (Exception ex)
                {
                    switch (ex)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            // The company id the caller sent is logged through the context, but
                            // the body stays the fixed text Invalid Company.
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {ex.Message}", context?.LoginUserId);
                            return BadRequest(ex.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Traced on every exit of the company lookup.
                Log.WriteTrace("End", nameof(GetCompanyAsync));
            }
        }

        //--  POST: {{base_url}}/api/ExchangeRate  ----------------------------------------
        [HttpPost]
        [Route("ExchangeRate")]
        public async Task<IHttpActionResult> GetExchangeRateAsync([FromBody] GetExchangeRateRequest request)
        {
            // This reads exchange rates for the company in the body, using the same validation and
            // error mapping as the other reads.
            Log.WriteTrace("Start", nameof(GetExchangeRateAsync));
            try
            {
                if (request == null)
                {
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync($"getExchangeRateRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("getExchangeRateRequest is null");
                }

                // No field beyond null is checked before the model call. Any further validation of
                // the rate request is left to CompanyModel, which can signal it with
                // BadRequestException.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The request is converted to V2 because CompanyModel takes the V2 contract,
                    // and the result is cast back for the V1 caller.
                    var response = (GetExchangeRateResponse)await CompanyModel.GetExchangeRateAsync((V2.GetExchangeRateRequest)request, context);
                    if (response == null)
                    {
                        return NotFound();
                    }

                    return Ok(response);
                }
                catch (Exception ex)
                {
                    // Same mapping as the other company reads. A LoginFailedException means the
                    // database connection for this context failed, and the caller gets 401.
                    switch (ex)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {ex.Message}", context?.LoginUserId);
                            return BadRequest(ex.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Traced on every exit of the exchange-rate lookup.
                Log.WriteTrace("End", nameof(GetExchangeRateAsync));
            }
        }

        //--  GET: {{base_url}}/api/Info  -------------------------------------------------
        [AllowAnonymous]
        [HttpGet]
        [Route("Info")]
        public async Task<IHttpActionResult> GetInfoAsync(bool includeExtended = false)
        {
            // AllowAnonymous lifts the class-level role check for this GET only. The POST on the
            // same route keeps it, so this is the one action an unauthenticated caller can reach.
            Log.WriteTrace("Start", nameof(GetInfoAsync));
            try
            {
                // Null is passed where the POST variant passes the caller's company id, and no
                // DataAccessContext is built because this path needs no caller identity.
                var info = (Info)await CompanyModel.GetInfoAsync(null);
                // includeExtended binds from the query string and defaults to false. GET api/Info
                // clears Extended before serializing, while GET api/Info?includeExtended=true
                // keeps it.
                if (!includeExtended)
                {
                    info.Extended = null;
                }

                // Json serializes with these settings instead of the content-negotiated formatters
                // that Ok uses, so the answer is always indented JSON whatever the Accept header
                // asks for.
                var result = Json(info, new JsonSerializerSettings
                {
                    Formatting = Formatting.Indented
                });

                // There is no catch in this action, so an exception from the model goes to the Web
                // API pipeline unmapped, after the finally has traced End.
                return result;
            }
            finally
            {
                Log.WriteTrace("End", nameof(GetInfoAsync));
            }
        }

        //--  POST: {{base_url}}/api/Info  ----------------------------------------------
        [HttpPost]
        [Route("Info")]
        public async Task<IHttpActionResult> GetInfoAsync(Request request)
        {
            // This overload of GetInfoAsync is told apart from the GET by its verb and keeps the
            // class-level role requirement.
            Log.WriteTrace("Start", nameof(GetInfoAsync));
            // Declared outside the try so it stays in scope after the finally, where the fallback
            // lookup and the return happen.
            Info info;
            try
            {
                if (request == null)
                {
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    // The log and error text say GetCompanyRequest, the same text the Company
                    // action uses, because both bind the plain Request type.
                    await Log.WarnAsync($"GetCompanyRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("GetCompanyRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                // Looks up info for the company named in the body. As with the GET, there is no
                // catch, so exceptions from this call propagate to the pipeline.
                info = (Info)await CompanyModel.GetInfoAsync(request.CompanyId);
            }
            finally
            {
                // End is traced here, before the fallback lookup below runs, because that lookup
                // sits outside the try.
                Log.WriteTrace("End", nameof(GetInfoAsync));
            }

            // When no info exists for the requested company, the company-less info that the GET
            // serves is returned instead. This action never answers 404.
            if (info == null)
            {
                info = (Info)await CompanyModel.GetInfoAsync(null);
            }

            // Uses Ok, so unlike the GET the answer goes through content negotiation, and Extended
            // is never cleared on this path.
            return Ok(info);
        }

        //--  POST: {{base_url}}/api/PayCodeRates  ----------------------------------------
        [HttpPost]
        [Route("PayCodeRates")]
        public async Task<IHttpActionResult> GetPayCodeRatesAsync([FromBody] GetPayCodeRatesRequest request)
        {
            // This reads pay code rates and is the one action that validates an enum field before
            // the model call.
            Log.WriteTrace("Start", nameof(GetPayCodeRatesAsync));
            try
            {
                if (request == null)
                {
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync($"GetPayCodeRatesRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("GetPayCodeRatesRequest is null");
                }

                // The context is built before the TransactionType check so that the warning below
                // can log the login id.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                // None is turned away before any data access. The model is only ever called
                // with a concrete transaction type.
                if (request.TransactionType == DataContracts.TransactionType.None)
                {
                    // The refused value is echoed in both the log and the 400 body, so the caller
                    // sees which value was turned away.
                    await Log.WarnAsync($"TransactionType is out of range; {request.TransactionType}", context?.LoginUserId);
                    return BadRequest($"TransactionType is out of range; {request.TransactionType}");
                }

                try
                {
                    // By this point TransactionType has been checked against None.
                    var response = (GetPayCodeRatesResponse)await CompanyModel.GetPayCodeRatesAsync((V2.GetPayCodeRatesRequest)request, context);
                    // A null rate response becomes 404, the same as for the other reads.
                    if (response == null)
                    {
                        return NotFound();
                    }

                    return Ok(response);
                }
                catch (Exception ex)
                {
                    // Exceptions from the rate lookup are mapped with the same six cases as the
                    // other company reads.
                    switch (ex)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {ex.Message}", context?.LoginUserId);
                            return BadRequest(ex.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Traced whether the request was refused for its TransactionType, answered, or
                // mapped to an error.
                Log.WriteTrace("End", nameof(GetPayCodeRatesAsync));
            }
        }

        //--  POST: {{base_url}}/api/PayGroup  --------------------------------------------
        [HttpPost]
        [Route("PayGroup")]
        public async Task<IHttpActionResult> GetPayGroupAsync([FromBody] GetPayGroupRequest request)
        {
            // This reads a single pay group by id and checks that the id is present before any
            // data access.
            Log.WriteTrace("Start", nameof(GetPayGroupAsync));
            try
            {
                if (request == null)
                {
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync($"GetPayGroupRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("GetPayGroupRequest is null");
                }

                // The context is built before the PayGroupId check so that the warning can log the
                // login id.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                // PayGroupId is the only field checked. A null, empty or whitespace id stops here
                // with 400, so the model never sees a blank id.
                if (string.IsNullOrWhiteSpace(request.PayGroupId))
                {
                    // The raw text is read only on this failure path, to log what the caller
                    // actually sent alongside the missing-id warning.
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"GetPayGroupRequest.PayGroupId is missing{Environment.NewLine}{raw}",
                        context?.LoginUserId);

                    return BadRequest("GetPayGroupRequest.PayGroupId is missing");
                }

                try
                {
                    // The id is passed as its own argument with the context, rather than as a
                    // converted V2 request, so no contract conversion happens on the way in.
                    var response = (GetPayGroupResponse)await CompanyModel.GetPayGroupAsync(request.PayGroupId, context);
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
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {ex.Message}", context?.LoginUserId);
                            return BadRequest(ex.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Traced on every exit of the pay group lookup, including the missing-id return.
                Log.WriteTrace("End", nameof(GetPayGroupAsync));
            }
        }

        //--  POST: {{base_url}}/api/Projects  --------------------------------------------
        [HttpPost]
        [Route("Projects")]
        public async Task<IHttpActionResult> GetProjectsAsync([FromBody] Request request)
        {
            // The body is the plain Request type, so only its company and user ids matter to this
            // action.
            Log.WriteTrace("Start", nameof(GetProjectsAsync));
            try
            {
                if (request == null)
                {
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync($"getProjectsRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("getProjectsRequest is null");
                }

                // The list returned depends only on the login, company and user ids carried by
                // this context.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // CompanyModel takes only the context. The result is cast to the V1
                    // GetProjectsResponse before Ok serializes it.
                    var response = (GetProjectsResponse)await CompanyModel.GetProjectsAsync(context);
                    if (response == null)
                    {
                        // A null result, and not an empty list, is what turns into 404 here.
                        return NotFound();
                    }

                    return Ok(response);
                }
                catch (Exception ex)
                {
                    switch (ex)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {ex.Message}", context?.LoginUserId);
                            return BadRequest(ex.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Traced on every exit of the project lookup.
                Log.WriteTrace("End", nameof(GetProjectsAsync));
            }
        }

        //--  POST: {{base_url}}/api/ReasonCodes  -----------------------------------------
        [HttpPost]
        [Route("ReasonCodes")]
        public async Task<IHttpActionResult> GetReasonCodesAsync([FromBody] Request request)
        {
            // This reads reason codes using only the ids in the plain Request body, with no other
            // filter.
            Log.WriteTrace("Start", nameof(GetReasonCodesAsync));
            try
            {
                if (request == null)
                {
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync($"getReasonCodesRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("getReasonCodesRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // As with projects, the model gets only the context, and its result is cast
                    // back to the V1 response type.
                    var response = (GetReasonCodesResponse)await CompanyModel.GetReasonCodesAsync(context);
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
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {ex.Message}", context?.LoginUserId);
                            return BadRequest(ex.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Traced on every exit of the reason code lookup.
                Log.WriteTrace("End", nameof(GetReasonCodesAsync));
            }
        }

        //--  POST: {{base_url}}/api/ReasonMessages  --------------------------------------
        [HttpPost]
        [Route("ReasonMessages")]
        public async Task<IHttpActionResult> GetReasonMessagesAsync([FromBody] GetReasonMessagesRequest request)
        {
            // This reads reason messages; unlike reason codes, the body carries a typed request
            // that is handed to the model.
            Log.WriteTrace("Start", nameof(GetReasonMessagesAsync));
            try
            {
                if (request == null)
                {
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync($"getReasonMessagesRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("getReasonMessagesRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The typed request is converted to V2 so that its fields, not just the
                    // context, reach CompanyModel.
                    var response = (GetReasonMessagesResponse)await CompanyModel.GetReasonMessagesAsync((V2.GetReasonMessagesRequest)request, context);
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
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {ex.Message}", context?.LoginUserId);
                            return BadRequest(ex.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Traced on every exit of the reason message lookup.
                Log.WriteTrace("End", nameof(GetReasonMessagesAsync));
            }
        }

        //--  POST: {{base_url}}/api/RecordNote  ------------------------------------------
        [HttpPost]
        [Route("RecordNote")]
        public async Task<IHttpActionResult> GetRecordNoteAsync([FromBody] GetRecordNoteRequest request)
        {
            // This reads the note attached to a record, selected by the fields of
            // GetRecordNoteRequest.
            Log.WriteTrace("Start", nameof(GetRecordNoteAsync));
            try
            {
                if (request == null)
                {
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync($"GetRecordNoteRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("GetRecordNoteRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The request is converted to V2 for the model, and a null answer becomes 404
                    // below rather than an empty note.
                    var response = (GetRecordNoteResponse)await CompanyModel.GetRecordNoteAsync((V2.GetRecordNoteRequest)request, context);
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
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {ex.Message}", context?.LoginUserId);
                            return BadRequest(ex.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Traced on every exit of the record note lookup.
                Log.WriteTrace("End", nameof(GetRecordNoteAsync));
            }
        }

        //--  POST: {{base_url}}/api/Tasks  -----------------------------------------------
        [HttpPost]
        [Route("Tasks")]
        public async Task<IHttpActionResult> GetTasksAsync([FromBody] GetTasksRequest request)
        {
            // This reads tasks for the company and user in the body, filtered by whatever
            // GetTasksRequest carries.
            Log.WriteTrace("Start", nameof(GetTasksAsync));
            try
            {
                if (request == null)
                {
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync($"getTasksRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("getTasksRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The tasks request is converted to V2, and the model's result is cast back to
                    // GetTasksResponse for the caller.
                    var response = (GetTasksResponse)await CompanyModel.GetTasksAsync((V2.GetTasksRequest)request, context);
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
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {ex.Message}", context?.LoginUserId);
                            return BadRequest(ex.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Traced on every exit of the task lookup.
                Log.WriteTrace("End", nameof(GetTasksAsync));
            }
        }

        //--  POST: {{base_url}}/api/User  ------------------------------------------------
        [HttpPost]
        [Route("User")]
        public async Task<IHttpActionResult> GetUserAsync([FromBody] Request request)
        {
            // This reads one user's data through UserModel rather than CompanyModel.
            Log.WriteTrace("Start", nameof(GetUserAsync));
            try
            {
                if (request == null)
                {
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync($"GetUserRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("GetUserRequest is null");
                }

                // The user read is the one named by request.UserId in this context, which may
                // differ from the login id that Authentication supplies.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // Only the context is passed, so the login, company and user ids it carries
                    // fully decide which user is returned.
                    var response = (GetUserResponse)await UserModel.GetUserAsync(context);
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
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {ex.Message}", context?.LoginUserId);
                            return BadRequest(ex.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Traced on every exit of the user lookup.
                Log.WriteTrace("End", nameof(GetUserAsync));
            }
        }

        //--  POST: {{base_url}}/api/Attachment/View/Prepare  ----------------------------
        [HttpPost]
        [Route("Attachment/View/Prepare")]
        public async Task<IHttpActionResult> PrepareViewAttachmentAsync([FromBody] V2.PrepareViewAttachmentRequest request)
        {
            // This stores the request under a fresh key and returns only that key; no attachment
            // data is read or returned here.
            Log.WriteTrace("Start", nameof(PrepareViewAttachmentAsync));
            try
            {
                if (request == null)
                {
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync($"prepareViewAttachmentRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("prepareViewAttachmentRequest is null");
                }

                // The context supplies the login id for the save below and the ids that the
                // Invalid Company and Invalid User cases log.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // Format N gives the 32 hex digits of a new Guid with no hyphens or braces.
                    // Each call makes a new key, so two prepares for the same attachment get
                    // different keys.
                    string contextId = Guid.NewGuid().ToString("N");
                    // The saved entry combines the new key, the login id and the full request.
                    // Only the key leaves this action; the stored request does not appear in the
                    // response.
                    await SessionModel.SaveAsync(contextId, context?.LoginUserId, (V2.PrepareViewAttachmentRequest)request);

                    // The response is built here rather than by a model, so this action never
                    // answers 404.
                    var response = new PrepareViewAttachmentResponse
                    {
                        Context = contextId
                    };

                    return Ok(response);
                }
                catch (Exception ex)
                {
                    switch (ex)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {ex.Message}", context?.LoginUserId);
                            return BadRequest(ex.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Traced on every exit of the prepare step.
                Log.WriteTrace("End", nameof(PrepareViewAttachmentAsync));
            }
        }

        //--  PUT: {{base_url}}/api/Attachment  -------------------------------------------
        [HttpPut]
        [Route("Attachment")]
        public async Task<IHttpActionResult> SaveAttachmentAsync([FromBody] SaveAttachmentRequest request)
        {
            // This stores an attachment through CompanyModel and returns the model's response,
            // such as a value the caller can refer back to.
            Log.WriteTrace("Start", nameof(SaveAttachmentAsync));
            try
            {
                if (request == null)
                {
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync($"saveAttachmentRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("saveAttachmentRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The save request is converted to V2, and the result is cast to the V1
                    // SaveAttachmentResponse. A null result becomes 404 below even though this is
                    // a write.
                    var response = (SaveAttachmentResponse)await CompanyModel.SaveAttachmentAsync((V2.SaveAttachmentRequest)request, context);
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
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {ex.Message}", context?.LoginUserId);
                            return BadRequest(ex.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Traced on every exit of the attachment save.
                Log.WriteTrace("End", nameof(SaveAttachmentAsync));
            }
        }

        //--  PUT: {{base_url}}/api/Attachment/Part  --------------------------------------
        [HttpPut]
        [Route("Attachment/Part")]
        public async Task<IHttpActionResult> SaveAttachmentPartAsync([FromBody] SaveAttachmentPartRequest request)
        {
            // This stores one part of an attachment, alongside the single-call save above.
            Log.WriteTrace("Start", nameof(SaveAttachmentPartAsync));
            try
            {
                if (request == null)
                {
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync($"saveAttachmentPartRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("saveAttachmentPartRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The model returns nothing to forward, so once the await completes the answer
                    // is a bare 200. Any failure arrives as an exception and goes through the
                    // mapping below.
                    await CompanyModel.SaveAttachmentPartAsync((V2.SaveAttachmentPartRequest)request, context);
                    return Ok();
                }
                catch (Exception ex)
                {
                    switch (ex)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {ex.Message}", context?.LoginUserId);
                            return BadRequest(ex.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Traced on every exit of the attachment part save.
                Log.WriteTrace("End", nameof(SaveAttachmentPartAsync));
            }
        }

        //--  PUT: {{base_url}}/api/User/Defaults  ----------------------------------------
        [HttpPut]
        [Route("User/Defaults")]
        public async Task<IHttpActionResult> SaveUserDefaultsAsync([FromBody] SaveUserDefaultsRequest request)
        {
            // This saves the caller's default settings through UserModel.
            Log.WriteTrace("Start", nameof(SaveUserDefaultsAsync));
            try
            {
                if (request == null)
                {
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync($"saveUserDefaultsRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("saveUserDefaultsRequest is null");
                }

                // Built from the login id alone, so the defaults go through the authenticated
                // user's context. The Invalid Company and Invalid User log lines below print
                // whatever company and user ids this constructor leaves in the context.
                var context = new DataAccessContext(Authentication.LoginUserId);

                try
                {
                    // The defaults request is converted to V2, and success is a bare 200 with no
                    // body.
                    await UserModel.SaveUserDefaultsAsync((V2.SaveUserDefaultsRequest)request, context);
                    return Ok();
                }
                catch (Exception ex)
                {
                    switch (ex)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {ex.Message}", context?.LoginUserId);
                            return BadRequest(ex.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Traced on every exit of the defaults save.
                Log.WriteTrace("End", nameof(SaveUserDefaultsAsync));
            }
        }

        //--  PUT: {{base_url}}/api/LastUsedCompany  --------------------------------------
        [HttpPut]
        [Route("LastUsedCompany")]
        public async Task<IHttpActionResult> UpdateLastUsedCompanyAsync([FromBody] UpdateLastUsedCompanyRequest request)
        {
            // This records which company the authenticated user last worked in.
            Log.WriteTrace("Start", nameof(UpdateLastUsedCompanyAsync));
            try
            {
                if (request == null)
                {
                    string raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync($"UpdateLastUsedCompanyRequest is null{Environment.NewLine}{raw}");
                    return BadRequest("UpdateLastUsedCompanyRequest is null");
                }

                // The login id is passed as both the login and the user id, so the user comes from
                // authentication and not from the body. Only CompanyId is read from the request.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);

                try
                {
                    // Everything the model needs is in the context, and the request object itself
                    // is not passed on. Success is a bare 200.
                    await UserModel.SaveLastUsedCompanyAsync(context);
                    return Ok();
                }
                catch (Exception ex)
                {
                    switch (ex)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();

                        case InvalidCompanyException _:
                            // An unknown CompanyId in the body surfaces here as 400 Invalid
                            // Company, with the rejected id in the log.
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");

                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");

                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {ex.Message}", context?.LoginUserId);
                            return BadRequest(ex.Message);

                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");

                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally
            {
                // Traced on every exit of the last-used company update.
                Log.WriteTrace("End", nameof(UpdateLastUsedCompanyAsync));
            }
        }
    }
}
