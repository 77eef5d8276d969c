/*
 * Serves the api/v2 HTTP endpoints. Most actions check their bound request body, build a
 * DataAccessContext from the authenticated login id plus the request's company and user ids, call
 * a static CompanyModel, UserModel or SessionModel method, and turn the result into an HTTP
 * result. Thrown exceptions go through a type switch checked in order: LoginFailedException gives
 * 401; invalid-company, invalid-user and bad-request exceptions give 400; SqlException gives 500
 * with a message looked up by error number; anything else gives 500 with its own message. Login is
 * anonymous and follows a fixed order: lockout check, credential check, default-company lookups,
 * settings, then token. GET get-info is also anonymous and reads query-string switches, and
 * GetAppSettings supplies the settings dictionary that both get-info routes can attach.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2;
using LoginUserCompany = IxsaRen.ProjectCost.WebSuite.DataContracts.LoginUserCompany;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.ProjectCost.WebSuite.Web.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;

namespace IxsaRen.ProjectCost.WebSuite.Web.Controllers {
    /// <summary>
    /// Every action below requires the ProjectCostUser role unless it carries AllowAnonymous, and
    /// only GET get-info and login-user do. All routes sit under api/v2, so the first action
    /// answers POST api/v2/change-password.
    /// </summary>
    [Authorize(Roles = "ProjectCostUser")]
    [RoutePrefix("api/v2")]
    public class MainV2Controller : ApiController {

        /// <summary>
        /// UserModel.ChangePasswordAsync reports a rejected change as a returned message, not as an
        /// exception. A null, empty or whitespace string means success and gives an empty 200. Any
        /// other text is logged and becomes the 400 body word for word. The context carries only
        /// the login id, so no company or acting user from the request takes part.
        /// </summary>
        [HttpPost, Route("change-password")]
        public async Task<IHttpActionResult> ChangePasswordAsync([FromBody] ChangePasswordRequest request) {
            try {
                Log.WriteTrace("Start");
                if (request == null) {
                    // This read and the one in login-user are the only raw-body reads that pass
                    // LogHandler.PasswordFilter. The body is logged with no user id because the
                    // bound request that would carry one is null.
                    string body = await HttpContext.Current.Request.ReadAllRawAsync(LogHandler.PasswordFilter);
                    await Log.WarnAsync("ChangePasswordRequest is null\r\n" + body, null, null);
                    return BadRequest("ChangePasswordRequest is null");
                }
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId);
                // Both passwords must be non-blank before any database work. Whitespace-only
                // values count as missing, so a value of three spaces is rejected here with 400.
                if (string.IsNullOrWhiteSpace(request.OldPassword) || string.IsNullOrWhiteSpace(request.NewPassword)) {
                    await Log.WarnAsync("Current or New password missing", context?.LoginUserId, null);
                    return BadRequest("Current or New password missing");
                }
                // The inner try wraps only the model call. The validation returns above therefore
                // leave without passing through the exception switch.
                try {
                    string changePasswordError = await UserModel.ChangePasswordAsync(request, context);
                    if (string.IsNullOrWhiteSpace(changePasswordError)) {
                        Log.WriteTrace("Password successfully changed");
                        return Ok();
                    } else {
                        await Log.WarnAsync(changePasswordError, context?.LoginUserId, null);
                        return BadRequest(changePasswordError);
                    }
                }
                catch (Exception ex) {
                    // Only LoginFailedException and SqlException have their own cases here.
                    // InvalidCompanyException, InvalidUserException and BadRequestException, which
                    // other actions map to 400, fall to the default case and become 500 with the
                    // exception's message.
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            // The full exception object goes to the log. The client gets only the
                            // SqlErrors.GetMessage text for the error number, prefixed with
                            // "SqlException: ".
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally {
                // This runs on every exit, including the early BadRequest returns and any
                // exception escaping the inner switch, so each Start trace line is matched by an
                // End line.
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// The attachment list from CompanyModel.GetAttachmentListAsync goes straight to Ok. Unlike
        /// the single-item reads, there is no not-found check on the result.
        /// </summary>
        [HttpPost, Route("get-attachment-list")]
        public async Task<IHttpActionResult> GetAttachmentListAsync([FromBody] GetAttachmentListRequest request) {
            try {
                Log.WriteTrace("Start");
                if (request == null) {
                    // This path runs when model binding produced no request object, for instance
                    // for an empty body or JSON that fails to deserialize. The raw payload is
                    // logged so the failing input can be inspected.
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getAttachmentListRequest is null\r\n" + body, null, null);
                    return BadRequest("getAttachmentListRequest is null");
                }
                // The context pairs the authenticated login id with the company and user ids the
                // client sent. The model receives both the request and this context, and the
                // exceptions it throws decide the status codes in the switch below.
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try {
                    GetAttachmentListResponse getAttachmentListResponse = await CompanyModel.GetAttachmentListAsync(request, context);
                    return Ok(getAttachmentListResponse);
                }
                catch (Exception ex) {
                    // Cases are tested top to bottom and the first matching type wins. For
                    // example, an InvalidCompanyException logs "Invalid Company: " plus
                    // context.CompanyId and returns 400 "Invalid Company". A SqlException returns
                    // 500 "SqlException: " plus the text for its Number. An
                    // InvalidOperationException matches no case, reaches default and returns 500
                    // with its own Message.
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            // context is always assigned before the inner try begins, so the ?.
                            // here never short-circuits. An exception from the DataAccessContext
                            // constructor would skip this switch and leave the action through the
                            // finally block alone.
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId, null);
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
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// Fetches one attachment part through CompanyModel.GetAttachmentPartAsync. A null result
        /// is answered with 400 "Not Found", not 404, as in the other read actions here that test
        /// for a missing result.
        /// </summary>
        [HttpPost, Route("get-attachment-part")]
        public async Task<IHttpActionResult> GetAttachmentPartAsync([FromBody] GetAttachmentPartRequest request) {
            try {
                Log.WriteTrace("Start");
                if (request == null) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getAttachmentPartRequest is null\r\n" + body, null, null);
                    return BadRequest("getAttachmentPartRequest is null");
                }
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try {
                    GetAttachmentPartResponse getAttachmentPartResponse = await CompanyModel.GetAttachmentPartAsync(request, context);
                    if (getAttachmentPartResponse == null)
                        return BadRequest("Not Found");
                    return Ok(getAttachmentPartResponse);
                }
                catch (Exception ex) {
                    // Mapping is the same as in get-attachment-list: 401 for a failed database
                    // login, and 400 for an invalid company or user. A BadRequestException also
                    // gives 400, with its message sent back as is. SQL and all other failures give
                    // 500.
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId, null);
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
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// This action binds the shared Request type, because CompanyModel.GetCompanyAsync needs
        /// only the context built from its CompanyId and UserId; the request itself is not passed
        /// on. login-user calls the same model method for the default company.
        /// </summary>
        [HttpPost, Route("get-company")]
        public async Task<IHttpActionResult> GetCompanyAsync([FromBody] Request request) {
            try {
                Log.WriteTrace("Start");
                if (request == null) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetCompanyRequest is null\r\n" + body, null, null);
                    return BadRequest("GetCompanyRequest is null");
                }
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try {
                    GetCompanyResponse getCompanyResponse = await CompanyModel.GetCompanyAsync(context);
                    if (getCompanyResponse == null)
                        return BadRequest("Not Found");
                    return Ok(getCompanyResponse);
                }
                catch (Exception ex) {
                    // A BadRequestException message is both logged and sent as the 400 body, so
                    // the model's wording reaches the client unchanged. The invalid company and
                    // user cases instead send fixed texts and keep the offending id only in the
                    // log.
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId, null);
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
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// Looks up an exchange rate by passing the request's own fields and the context to
        /// CompanyModel.GetExchangeRateAsync.
        /// </summary>
        [HttpPost, Route("get-exchange-rate")]
        public async Task<IHttpActionResult> GetExchangeRateAsync([FromBody] GetExchangeRateRequest request) {
            try {
                Log.WriteTrace("Start");
                if (request == null) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getExchangeRateRequest is null\r\n" + body, null, null);
                    return BadRequest("getExchangeRateRequest is null");
                }
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try {
                    GetExchangeRateResponse getExchangeRateResponse = await CompanyModel.GetExchangeRateAsync(request, context);
                    // A result counts as found only when the response, its ExchangeRate and that
                    // rate's non-blank ExchangeTableId are all present. The ?. chain turns any
                    // missing link into null, which IsNullOrWhiteSpace treats as missing, so each
                    // of those cases gives 400 "Not Found".
                    if (string.IsNullOrWhiteSpace(getExchangeRateResponse?.ExchangeRate?.ExchangeTableId))
                        return BadRequest("Not Found");
                    return Ok(getExchangeRateResponse);
                }
                catch (Exception ex) {
                    // For SqlException the exception object is passed as the third logging
                    // argument, so its details reach the log under the bare message
                    // "SqlException". The LoginFailedException case passes null and logs no
                    // exception details.
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId, null);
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
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// Anonymous route that returns Info for an optional company. AllowAnonymous lifts the
        /// class-level role requirement, so the settings switch below tests the ProjectCostUser
        /// role itself before attaching configuration values.
        /// </summary>
        [AllowAnonymous, HttpGet, Route("get-info")]
        public async Task<IHttpActionResult> GetInfoAsync() {
            try {
                Log.WriteTrace("Start");
                // Defaults for a bare GET: no company, the Extended section dropped, and no
                // settings attached.
                string companyId = null;
                bool extended = false;
                Dictionary<string, object> appSettings = null;

                try {
                    // Pairs are grouped by key exactly as sent, and each group's key is lowercased
                    // with the invariant culture for the switch. "Company" and "company" therefore
                    // form two groups that both reach the company case, and the group first seen
                    // later in the query string overwrites companyId. Keys matching no case are
                    // ignored.
                    foreach (IGrouping<string, KeyValuePair<string, string>> queryStringList in Request.GetQueryNameValuePairs().GroupBy(kv => kv.Key)) {
                        switch (queryStringList.Key.ToLowerInvariant()) {
                            case "company":
                                // Only the first value of a repeated key counts, so
                                // ?company=A&company=B selects A. A blank value leaves companyId
                                // null and does not turn the extended section on.
                                if (!string.IsNullOrWhiteSpace(queryStringList.First().Value)) {
                                    companyId = queryStringList.First().Value;
                                    extended = true;
                                }
                                continue;
                            case "extended":
                                // The extended section turns on when any value in the group
                                // converts to true through ToBooleanOrDefault or is blank, so
                                // ?extended=true and ?extended= both enable it. A value that
                                // yields false does not switch it back off if company or settings
                                // already set it.
                                if (queryStringList.Any(kv => kv.Value.ToBooleanOrDefault() || string.IsNullOrWhiteSpace(kv.Value)))
                                    extended = true;
                                continue;

                            case "settings":
                                // User may be anonymous here. The settings dictionary is attached
                                // only for a caller in the ProjectCostUser role whose settings
                                // value is true or blank. For anyone else the key is ignored
                                // silently and the response looks the same as without it. Granting
                                // settings also forces the extended section on.
                                if (User != null && User.IsInRole("ProjectCostUser") && queryStringList.Any(kv => kv.Value.ToBooleanOrDefault() || string.IsNullOrWhiteSpace(kv.Value))) {
                                    extended = true;
                                    appSettings = GetAppSettings();
                                }
                                continue;
                        }
                    }
                }
                catch (Exception ex) {
                    // A failure while reading the query string is logged and swallowed. Whatever
                    // was parsed before the failure still applies, and the info is returned
                    // anyway.
                    await Log.WarnAsync("Exception", null, ex);
                }

                // Info is built on every call, with companyId left null when no usable company
                // parameter was given.
                Info info = await CompanyModel.GetInfoAsync(companyId);
                // AppSettings is set before Extended may be cleared, so settings only ever travel
                // inside the extended section. When extended is false, the whole section is
                // dropped, settings included. Example: ?settings=true from a ProjectCostUser sets
                // both appSettings and extended, so both survive.
                info.Extended.AppSettings = appSettings;
                if (!extended)
                    info.Extended = null;

                // Info is serialized with Json.NET, indented, and sent through
                // CreatePlainTextResponse instead of Ok(info). The output format therefore does
                // not depend on content negotiation or the configured formatters.
                return this.CreatePlainTextResponse(HttpStatusCode.OK, JsonConvert.SerializeObject(info, Formatting.Indented));
            }
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// Authenticated variant of get-info. It takes the company from the request body and never
        /// removes the Extended section. When the company lookup throws or returns null, it falls
        /// back to the Info built for no company.
        /// </summary>
        [HttpPost, Route("get-info")]
        public async Task<IHttpActionResult> GetInfoAsync(Request request) {
            try {
                Log.WriteTrace("Start");
                if (request == null) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetCompanyRequest is null\r\n" + body, null, null);
                    return BadRequest("GetCompanyRequest is null");
                }
                // exception keeps the lookup's failure message for the fallback below. info stays
                // null whenever the lookup throws.
                string exception = null;
                Info info = null;
                try {
                    // The context is built inside this try, so an exception from its constructor
                    // is also caught, logged and reported through the fallback, just like a failed
                    // lookup.
                    DataAccessContext context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                    info = await CompanyModel.GetInfoAsync(request.CompanyId);
                }
                catch (Exception ex) {
                    await Log.WarnAsync("Exception", null, ex);
                    exception = ex.Message;
                }

                // The fallback builds Info for no company. Example: a lookup throwing with message
                // X yields the default Info, with a CR LF and X appended to Extended.State. A
                // lookup that returns null without throwing appends nothing.
                if (info == null) {
                    info = await CompanyModel.GetInfoAsync(null);
                    if (exception != null)
                        info.Extended.State += "\r\n" + exception;
                }

                try {
                    // No role test is made here because the class-level Authorize already requires
                    // ProjectCostUser for this route. A true or blank settings value attaches the
                    // dictionary. Other keys, including company and extended, have no effect on
                    // this route.
                    foreach (IGrouping<string, KeyValuePair<string, string>> queryStringList in Request.GetQueryNameValuePairs().GroupBy(kv => kv.Key)) {
                        switch (queryStringList.Key.ToLowerInvariant()) {
                            case "settings":
                                if (queryStringList.Any(kv => kv.Value.ToBooleanOrDefault() || string.IsNullOrWhiteSpace(kv.Value)))
                                    info.Extended.AppSettings = GetAppSettings();
                                break;
                        }
                    }
                }
                catch (Exception ex) {
                    // Query parsing errors never fail the request. The info is still returned with
                    // any settings attached before the failure.
                    await Log.WarnAsync("Exception", null, ex);
                }

                // Unlike the GET route, the result goes through Ok, so its format follows the
                // configured formatters and content negotiation.
                return Ok(info);
            }
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// From here on, Start is traced before the try rather than inside it. The finally block
        /// still writes End on every exit from the try.
        /// </summary>
        [HttpPost, Route("get-pay-code-rates")]
        public async Task<IHttpActionResult> GetPayCodeRatesAsync([FromBody] GetPayCodeRatesRequest request) {
            Log.WriteTrace("Start");
            try {
                if (request == null) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetPayCodeRatesRequest is null\r\n" + body, null, null);
                    return BadRequest("GetPayCodeRatesRequest is null");
                }
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                // A TransactionType of None is rejected before any model call, and its value is
                // echoed in both the log entry and the 400 body.
                if (request.TransactionType == DataContracts.TransactionType.None) {
                    await Log.WarnAsync($"TransactionType is out of range; {request.TransactionType}", context?.LoginUserId, null);
                    return BadRequest($"TransactionType is out of range; {request.TransactionType}");
                }
                try {
                    GetPayCodeRatesResponse getPayCodeRatesResponse = await CompanyModel.GetPayCodeRatesAsync(request, context);
                    return Ok(getPayCodeRatesResponse);
                }
                catch (Exception ex) {
                    // Mapping is the same as in the other company-scoped actions. Because of the
                    // TransactionType check above, a None value never reaches this switch.
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId, null);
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
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// Retrieves one pay group by the id in the request. login-user calls the same
        /// CompanyModel.GetPayGroupAsync with the user's own PayGroupId.
        /// </summary>
        [HttpPost, Route("get-pay-group")]
        public async Task<IHttpActionResult> GetPayGroupAsync([FromBody] GetPayGroupRequest request) {
            Log.WriteTrace("Start");
            try {
                if (request == null) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetPayGroupRequest is null\r\n" + body, null, null);
                    return BadRequest("GetPayGroupRequest is null");
                }
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                // A blank PayGroupId is rejected with 400 after the context is built but before
                // any database call. The raw body is logged with the login id so the client
                // payload can be checked.
                if (string.IsNullOrWhiteSpace(request.PayGroupId)) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetPayGroupRequest.PayGroupId is missing\r\n" + body, context?.LoginUserId, null);
                    return BadRequest("GetPayGroupRequest.PayGroupId is missing");
                }
                try {
                    GetPayGroupResponse getPayGroupResponse = await CompanyModel.GetPayGroupAsync(request.PayGroupId, context);
                    if (getPayGroupResponse == null)
                        return BadRequest("Not Found");
                    return Ok(getPayGroupResponse);
                }
                catch (Exception ex) {
                    // Exceptions here come only from GetPayGroupAsync, because the blank-id check
                    // returned before the inner try began.
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId, null);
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
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// Lists projects for the context's company. As in get-company, only the context is passed
        /// to the model, and a null response becomes 400 "Not Found".
        /// </summary>
        [HttpPost, Route("get-projects")]
        public async Task<IHttpActionResult> GetProjectsAsync([FromBody] Request request) {
            Log.WriteTrace("Start");
            try {
                if (request == null) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getProjectsRequest is null\r\n" + body, null, null);
                    return BadRequest("getProjectsRequest is null");
                }
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try {
                    GetProjectsResponse getProjectsResponse = await CompanyModel.GetProjectsAsync(context);
                    if (getProjectsResponse == null)
                        return BadRequest("Not Found");
                    return Ok(getProjectsResponse);
                }
                catch (Exception ex) {
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId, null);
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
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// Reason codes depend only on the context built from the request's company and user ids.
        /// The model's result goes to Ok without a not-found check.
        /// </summary>
        [HttpPost, Route("get-reason-codes")]
        public async Task<IHttpActionResult> GetReasonCodesAsync([FromBody] Request request) {
            Log.WriteTrace("Start");
            try {
                if (request == null) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getReasonCodesRequest is null\r\n" + body, null, null);
                    return BadRequest("getReasonCodesRequest is null");
                }
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try {
                    GetReasonCodesResponse getReasonCodesResponse = await CompanyModel.GetReasonCodesAsync(context);
                    return Ok(getReasonCodesResponse);
                }
                catch (Exception ex) {
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId, null);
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
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// Passes the full request, not just the context, to CompanyModel.GetReasonMessagesAsync,
        /// and returns its result without a not-found check.
        /// </summary>
        [HttpPost, Route("get-reason-messages")]
        public async Task<IHttpActionResult> GetReasonMessagesAsync([FromBody] GetReasonMessagesRequest request) {
            Log.WriteTrace("Start");
            try {
                if (request == null) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getReasonMessagesRequest is null\r\n" + body, null, null);
                    return BadRequest("getReasonMessagesRequest is null");
                }
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try {
                    GetReasonMessagesResponse getReasonMessagesResponse = await CompanyModel.GetReasonMessagesAsync(request, context);
                    return Ok(getReasonMessagesResponse);
                }
                catch (Exception ex) {
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId, null);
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
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// A null response and a response whose RecordNote is null both count as not found and give
        /// 400. Only a populated note returns 200.
        /// </summary>
        [HttpPost, Route("get-record-note")]
        public async Task<IHttpActionResult> GetRecordNoteAsync([FromBody] GetRecordNoteRequest request) {
            Log.WriteTrace("Start");
            try {
                if (request == null) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetRecordNoteRequest is null\r\n" + body, null, null);
                    return BadRequest("GetRecordNoteRequest is null");
                }
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try {
                    var getRecordNoteResponse = await CompanyModel.GetRecordNoteAsync(request, context);
                    if (getRecordNoteResponse?.RecordNote == null)
                        return BadRequest("Not Found");
                    return Ok(getRecordNoteResponse);
                }
                catch (Exception ex) {
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId, null);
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
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// Returns tasks from CompanyModel.GetTasksAsync, called with both the request and the
        /// context. There is no not-found mapping, so the model's result goes straight to Ok.
        /// </summary>
        [HttpPost, Route("get-tasks")]
        public async Task<IHttpActionResult> GetTasksAsync([FromBody] GetTasksRequest request) {
            Log.WriteTrace("Start");
            try {
                if (request == null) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getTasksRequest is null\r\n" + body, null, null);
                    return BadRequest("getTasksRequest is null");
                }
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try {
                    GetTasksResponse getTasksResponse = await CompanyModel.GetTasksAsync(request, context);
                    return Ok(getTasksResponse);
                }
                catch (Exception ex) {
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId, null);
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
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// Reads the user for the context through UserModel.GetUserAsync, the same call login-user
        /// makes. Here a null response, or a null User inside it, gives 400 "Not Found".
        /// </summary>
        [HttpPost, Route("get-user")]
        public async Task<IHttpActionResult> GetUserAsync([FromBody] Request request) {
            Log.WriteTrace("Start");
            try {
                if (request == null) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetUserRequest is null\r\n" + body, null, null);
                    return BadRequest("GetUserRequest is null");
                }
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try {
                    GetUserResponse getUserResponse = await UserModel.GetUserAsync(context);
                    if (getUserResponse?.User == null)
                        return BadRequest("Not Found");
                    return Ok(getUserResponse);
                }
                catch (Exception ex) {
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId, null);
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
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// Records a client-reported error through CompanyModel.LogClientErrorAsync. A null result
        /// counts as a failed server-side write and returns 500 "Logging failed", not 400. The
        /// parameter has no FromBody attribute, but Web API binds a complex parameter type from the
        /// body by default.
        /// </summary>
        [HttpPost, Route("log-client-error")]
        public async Task<IHttpActionResult> LogClientErrorAsync(LogClientErrorRequest request) {
            Log.WriteTrace("Start");
            try {
                if (request == null) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("logClientErrorRequest is null\r\n" + body, null, null);
                    return BadRequest("logClientErrorRequest is null");
                }
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try {
                    LogClientErrorResponse logClientErrorResponse = await CompanyModel.LogClientErrorAsync(request, context);
                    if (logClientErrorResponse == null)
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "Logging failed");
                    return Ok(logClientErrorResponse);
                }
                catch (Exception ex) {
                    // This switch has no BadRequestException case. Such an exception from the
                    // model falls to default and returns 500 with its message instead of 400.
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null);
                            return BadRequest("Invalid User");
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// Anonymous sign-in, and the order of its steps matters. The caller's address is checked
        /// against the lockout before any credential check. Credentials are then verified and the
        /// address is marked as having given a correct password. Only after that are the companies,
        /// default company, user, pay group, settings, defaults and token gathered into one
        /// LoginResponse.
        /// </summary>
        [AllowAnonymous, HttpPost, Route("login-user")]
        public async Task<IHttpActionResult> Login([FromBody] LoginRequest request) {
            Log.WriteTrace("Start");
            try {
                // These are filled in by the steps below. company, payGroup and user stay null
                // when no default company id is chosen.
                bool singleSignOn = false;
                Company company = null;
                PayGroup payGroup = null;
                User user = null;
                UserCompanyCollection userCompanies = new UserCompanyCollection();
                if (request == null) {
                    // As in change-password, the raw body is read through
                    // LogHandler.PasswordFilter before being logged.
                    string body = await HttpContext.Current.Request.ReadAllRawAsync(LogHandler.PasswordFilter);
                    await Log.WarnAsync("LoginRequest is null\r\n" + body, null, null);
                    return BadRequest("LoginRequest is null");
                }

                // The lockout is keyed on the client address from UserHostAddress, not on the
                // login id. A locked address therefore gets 403 "Locked Out" whatever id it sends,
                // and no credential check runs.
                if (Lockout.LockedOut(HttpContext.Current.Request.UserHostAddress)) {
                    await Log.WarnAsync("User Locked Out", request.LoginUserId, null);
                    return this.CreateErrorResponse(HttpStatusCode.Forbidden, "Locked Out");
                }

                try {
                    // "{WindowsIdentity}" is a sentinel login id. If the request has no Windows
                    // identity, the call ends with 401 before LoginAsync runs, so no lockout
                    // failure is recorded. If it has one, the id is replaced by
                    // Authentication.LoginUserId and singleSignOn is passed to LoginAsync as true.
                    if (request.LoginUserId == "{WindowsIdentity}" && !Authentication.IsWindowsIdentity) {
                        return this.CreateErrorResponse(HttpStatusCode.Unauthorized, "Single Sign On Failed");
                    }
                    if (request.LoginUserId == "{WindowsIdentity}" && Authentication.IsWindowsIdentity) {
                        request.LoginUserId = Authentication.LoginUserId;
                        singleSignOn = true;
                    }
                    // Exceptions from LoginAsync go to the switch below. A LoginFailedException
                    // there counts against the caller's address, while a normal return falls
                    // through to CorrectPassword.
                    var loginUser = await UserModel.LoginAsync(request, singleSignOn);
                    // This is reached only after LoginAsync returned without throwing, and it runs
                    // before the company checks. A later 409 or 500 does not undo this lockout
                    // update.
                    Lockout.CorrectPassword(HttpContext.Current.Request.UserHostAddress);
                    // A login with zero companies is answered with 409 "No Valid Companies", and
                    // no token is issued.
                    if (loginUser.Companies.Count == 0) {
                        await Log.WarnAsync("No valid companies for this user", request.LoginUserId, null);
                        return this.CreateErrorResponse(HttpStatusCode.Conflict, "No Valid Companies");
                    }
                    string defaultCompany = null;
                    // The default company is chosen while the permissions are copied. The first
                    // company fills an empty defaultCompany, and any later company flagged
                    // IsDefaultCompany replaces it. Example: A unflagged, B flagged, C unflagged
                    // gives A, then B, and C keeps B. With no flag set, A stays. With several
                    // flagged, the last one wins.
                    foreach (LoginUserCompany loginUserCompany in loginUser.Companies) {
                        if (string.IsNullOrWhiteSpace(defaultCompany) || loginUserCompany.IsDefaultCompany)
                            defaultCompany = loginUserCompany.CompanyId;
                        // Each login company is copied field by field into the V2 UserCompany
                        // contract. The LoginUserCompany alias at the top picks the non-V2 type
                        // held in loginUser.Companies.
                        userCompanies.Add(new UserCompany {
                            ApprovalAllowed = loginUserCompany.ApprovalAllowed,
                            ApprovalInvoiceAllowed = loginUserCompany.ApprovalInvoiceAllowed,
                            ApprovalTimeAmountsEditable = loginUserCompany.ApprovalTimeAmountsEditable,
                            ApprovalTimeBillingAmountsViewable = loginUserCompany.ApprovalTimeBillingAmountsViewable,
                            ApprovalTimeCostAmountsViewable = loginUserCompany.ApprovalTimeCostAmountsViewable,
                            CompanyId = loginUserCompany.CompanyId,
                            CompanyName = loginUserCompany.CompanyName,
                            HasEmulateUsers = loginUserCompany.HasEmulateUsers,
                            IsDefaultCompany = loginUserCompany.IsDefaultCompany
                        });
                    }
                    // defaultCompany is null only when the id last chosen by the loop is null, for
                    // example when every company id is null. In that case the four lookups are
                    // skipped and company, user and payGroup stay null in the response.
                    if (defaultCompany != null) {
                        // The context uses the logged-in user as both the login and the acting
                        // user, with the chosen default company. The four steps below all share
                        // it.
                        DataAccessContext context = new DataAccessContext(loginUser.UserId, defaultCompany, loginUser.UserId);
                        try {
                            // The default company is saved as last used before the remaining
                            // lookups run, and nothing here undoes that save if a later step
                            // fails.
                            await UserModel.SaveLastUsedCompanyAsync(context).ConfigureAwait(false);
                        }
                        catch (Exception ex) {
                            // Each of the four steps rethrows a plain Exception with a
                            // step-specific prefix, so the original type is lost. A SqlException
                            // or LoginFailedException from these steps reaches the default case as
                            // 500 and adds no lockout failure. The message reads like "Save Last
                            // Used Company Failed: " plus the inner message.
                            throw new Exception("Save Last Used Company Failed: " + ex.Message);
                        }
                        try {
                            var getCompanyResponse = await CompanyModel.GetCompanyAsync(context).ConfigureAwait(false);
                            if (getCompanyResponse == null)
                                throw new Exception("Not Found");
                            company = getCompanyResponse.Company;
                        }
                        catch (Exception ex) {
                            throw new Exception("Get Default Company Failed: " + ex.Message);
                        }
                        try {
                            var getUserResponse = await UserModel.GetUserAsync(context).ConfigureAwait(false);
                            if (getUserResponse == null)
                                throw new Exception("Not Found");
                            // user is taken from the response without its own null check. A
                            // response with a null User leaves user null for the pay-group step.
                            user = getUserResponse.User;
                        }
                        catch (Exception ex) {
                            throw new Exception("Get User Info Failed: " + ex.Message);
                        }
                        try {
                            // This step depends on the previous one, because the user's PayGroupId
                            // selects the pay group. If user is null, the dereference throws
                            // inside this try and the client sees a 500 message starting "Get User
                            // Pay Group Failed: ".
                            var getPayGroupResponse = await CompanyModel.GetPayGroupAsync(user.PayGroupId, context).ConfigureAwait(false);
                            if (getPayGroupResponse == null)
                                throw new Exception("Not Found");
                            payGroup = getPayGroupResponse.PayGroup;
                        }
                        catch (Exception ex) {
                            throw new Exception("Get User Pay Group Failed: " + ex.Message);
                        }
                    }

                    // Password requirements and the settings below are gathered on every
                    // successful login, including one with no default company. SystemSettings
                    // copies a subset of DataAccess.AppSettings, the same source that
                    // GetAppSettings reads for get-info.
                    PasswordRequirements passwordRequirements = await DataAccess.GetPasswordRequirementsAsync();
                    SystemSettings systemSettings = new SystemSettings {
                        AttachmentTypes = DataAccess.AppSettings.AttachmentTypes,
                        AttachmentTypeList = DataAccess.AppSettings.AttachmentTypeList,
                        BlockedFileTypesOverride = DataAccess.AppSettings.BlockedFileTypesOverride,
                        DisableExpense = DataAccess.AppSettings.DisableExpense,
                        DisableTime = DataAccess.AppSettings.DisableTime,
                        MaxAttachmentSize = DataAccess.AppSettings.MaxAttachmentSize,
                        PasswordRequirements = passwordRequirements,
                        StandardSalesOrderComments = DataAccess.AppSettings.StandardSalesOrderComments
                    };
                    // Defaults are fetched by the UserId that LoginAsync returned, with no company
                    // involved.
                    UserDefaults userDefaults = await UserModel.GetUserDefaultsAsync(loginUser.UserId);

                    // The token is created last, only after every lookup above has succeeded, for
                    // the UserId that LoginAsync returned.
                    LoginResponse loginResponse = new LoginResponse {
                        Company = company,
                        PayGroup = payGroup,
                        SystemSettings = systemSettings,
                        Token = Authentication.CreateToken(loginUser.UserId),
                        User = user,
                        UserCompanies = userCompanies,
                        UserDefaults = userDefaults
                    };
                    return Ok(loginResponse);
                }
                catch (Exception ex) {
                    // This switch logs with request.LoginUserId rather than a context login id,
                    // since a context exists only inside the default-company branch.
                    switch (ex) {
                        case LoginFailedException _:
                            // Only a LoginFailedException that reaches this switch unwrapped, such
                            // as one from LoginAsync, counts against the caller's address. The 401
                            // body is the generic "Invalid Credentials", while the log keeps the
                            // full exception text.
                            Lockout.IncorrectPassword(HttpContext.Current.Request.UserHostAddress);
                            await Log.WarnAsync($"Login failed: {ex}", request.LoginUserId, null);
                            return this.CreateErrorResponse(HttpStatusCode.Unauthorized, "Invalid Credentials");
                        case MustChangePasswordException mustChangePasswordException: {
                            // A required password change is not logged and does not touch the
                            // lockout. The 401 carries an HttpError whose PasswordRequirements
                            // entry comes from the exception, so the client receives the rules for
                            // the new password.
                            HttpError error = new HttpError("Must Change Password") { { "PasswordRequirements", mustChangePasswordException.PasswordRequirements } };
                            return this.CreateErrorResponse(HttpStatusCode.Unauthorized, error);
                        }
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", request.LoginUserId, ex);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "SqlException: " + SqlErrors.GetMessage(sqlException.Number));
                        default:
                            // Errors wrapped by the four default-company steps arrive here and
                            // return 500 with their step-prefixed message.
                            await Log.WarnAsync("Exception", request.LoginUserId, ex);

                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// A data connection for the context is opened only to confirm that the caller can connect.
        /// The request is then stored in a session entry under a new random id, and that id is
        /// returned as Context.
        /// </summary>
        [HttpPost, Route("prepare-view-attachment")]
        public async Task<IHttpActionResult> PrepareViewAttachmentAsync([FromBody] PrepareViewAttachmentRequest request) {
            Log.WriteTrace("Start");
            try {
                if (request == null) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("prepareViewAttachmentRequest is null\r\n" + body, null, null);
                    return BadRequest("prepareViewAttachmentRequest is null");
                }
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try {
                    // The DataAccess instance is disposed when the using block ends, which happens
                    // after the session save and on every return from inside the block.
                    using (DataAccess dataAccess = await DataAccess.CreateAsync(context, false)) {
                        if (dataAccess.Connected) {
                            // Guid format "N" gives 32 hexadecimal digits with no hyphens.
                            string contextId = Guid.NewGuid().ToString("N");
                            // The session entry stores the login id and the whole request under
                            // contextId. The returned Context is the only handle the client gets
                            // for that entry.
                            await SessionModel.SaveAsync(contextId, context?.LoginUserId, request);
                            return Ok(new PrepareViewAttachmentResponse { Context = contextId });
                        }
                        // A DataAccess that was created but is not Connected yields 401 without a
                        // log entry. The LoginFailedException case below, by contrast, logs a
                        // warning before returning 401.
                        return Unauthorized();
                    }
                }
                catch (Exception ex) {
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId, null);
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
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// Stores an attachment through CompanyModel.SaveAttachmentAsync and returns the model's
        /// response as is. save-attachment-part, which follows, returns no body at all.
        /// </summary>
        [HttpPost, Route("save-attachment")]
        public async Task<IHttpActionResult> SaveAttachmentAsync([FromBody] SaveAttachmentRequest request) {
            Log.WriteTrace("Start");
            try {
                if (request == null) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("saveAttachmentRequest is null\r\n" + body, null, null);
                    return BadRequest("saveAttachmentRequest is null");
                }
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try {
                    SaveAttachmentResponse saveAttachmentResponse = await CompanyModel.SaveAttachmentAsync(request, context);
                    return Ok(saveAttachmentResponse);
                }
                catch (Exception ex) {
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId, null);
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
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// Saves one part through CompanyModel.SaveAttachmentPartAsync. Success is an empty 200,
        /// and any failure reaches the client only through the exception switch.
        /// </summary>
        [HttpPost, Route("save-attachment-part")]
        public async Task<IHttpActionResult> SaveAttachmentPartAsync([FromBody] SaveAttachmentPartRequest request) {
            Log.WriteTrace("Start");

            try {
                if (request == null) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("saveAttachmentPartRequest is null\r\n" + body, null, null);
                    return BadRequest("saveAttachmentPartRequest is null");
                }
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);
                try {
                    await CompanyModel.SaveAttachmentPartAsync(request, context);
                    return Ok();
                }
                catch (Exception ex) {
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId, null);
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
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// As in change-password, the context is built from the login id alone, so no company or
        /// acting user from the request enters it. Success returns an empty 200.
        /// </summary>
        [HttpPost, Route("save-user-defaults")]
        public async Task<IHttpActionResult> SaveUserDefaultsAsync([FromBody] SaveUserDefaultsRequest request) {
            Log.WriteTrace("Start");

            try {
                if (request == null) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("saveUserDefaultsRequest is null\r\n" + body, null, null);
                    return BadRequest("saveUserDefaultsRequest is null");
                }
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId);
                try {
                    await UserModel.SaveUserDefaultsAsync(request, context);
                    return Ok();
                }
                catch (Exception ex) {
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId, null);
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
            finally {
                Log.WriteTrace("End");
            }
        }


        [HttpPost, Route("update-last-used-company")]
        public async Task<IHttpActionResult> UpdateLastUsedCompanyAsync([FromBody] UpdateLastUsedCompanyRequest request) {
            Log.WriteTrace("Start");

            try {
                if (request == null) {
                    string body = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("UpdateLastUsedCompanyRequest is null\r\n" + body, null, null);
                    return BadRequest("UpdateLastUsedCompanyRequest is null");
                }
                // The acting user is the authenticated login id, not a request field, and only
                // CompanyId comes from the client. login-user makes the same
                // SaveLastUsedCompanyAsync call for the default company.
                DataAccessContext context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);
                try {
                    await UserModel.SaveLastUsedCompanyAsync(context);
                    return Ok();
                }
                catch (Exception ex) {
                    switch (ex) {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null);
                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + ex.Message, context?.LoginUserId, null);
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
            finally {
                Log.WriteTrace("End");
            }
        }


        /// <summary>
        /// Builds a fresh dictionary on each call from the current DataAccess.AppSettings values,
        /// under camel-case keys. Both get-info routes call it only when the settings switch is
        /// granted. InitializeApprovalBy is the one value converted with ToString, so its string
        /// form is what gets serialized.
        /// </summary>
        private static Dictionary<string, object> GetAppSettings() {
            return new Dictionary<string, object> {
                { "allowableVarianceMinimum", DataAccess.AppSettings.AllowableVarianceMinimum },
                { "attachmentTypes", DataAccess.AppSettings.AttachmentTypes },
                { "attachmentTypeList", DataAccess.AppSettings.AttachmentTypeList },
                { "blockedFileTypesOverride", DataAccess.AppSettings.BlockedFileTypesOverride },
                { "debugControllerEnabled", DataAccess.AppSettings.DebugControllerEnabled },
                { "disableExpense", DataAccess.AppSettings.DisableExpense },
                { "disableSubmissionVoucherInfo", DataAccess.AppSettings.DisableSubmissionVoucherInfo },
                { "disableTime", DataAccess.AppSettings.DisableTime },
                { "emailAlertSubject", DataAccess.AppSettings.EmailAlertSubject },
                { "emailAlertTemplateFile", DataAccess.AppSettings.EmailAlertTemplateFile },
                { "initializeApprovalBy", DataAccess.AppSettings.InitializeApprovalBy.ToString() },
                { "lockoutFeaturesEnabled", DataAccess.AppSettings.LockoutFeaturesEnabled },
                { "lockoutWindowMinutes", DataAccess.AppSettings.LockoutWindowMinutes },
                { "maxAttachmentSize", DataAccess.AppSettings.MaxAttachmentSize },
                { "payPeriodReturnDays", DataAccess.AppSettings.PayPeriodReturnDays },
                { "recentTransactionLimitDays", DataAccess.AppSettings.RecentTransactionLimitDays },
                { "recentTransactionLimitNumber", DataAccess.AppSettings.RecentTransactionLimitNumber },
                { "serviceLogEnabled", DataAccess.AppSettings.ServiceLogEnabled },
                { "serviceLogRetentionDays", DataAccess.AppSettings.ServiceLogRetentionDays },
                { "sqlCommandTimeout", DataAccess.AppSettings.SqlCommandTimeout },
                { "sqlConnectionTcpOnly", DataAccess.AppSettings.SqlConnectionTcpOnly },
                { "sqlOverrideEnabled", DataAccess.AppSettings.SqlOverrideEnabled },
                { "sqlServer", DataAccess.AppSettings.SqlServer },
                { "srsReportManagerUrlOverride", DataAccess.AppSettings.SrsReportManagerUrlOverride },
                { "standardSalesOrderComments", DataAccess.AppSettings.StandardSalesOrderComments },
                { "submissionReturnCount", DataAccess.AppSettings.SubmissionReturnCount },
                { "systemDatabase", DataAccess.AppSettings.SystemDatabase },
                { "traceEnabled", DataAccess.AppSettings.TraceEnabled },
                { "traceRemoteEnabled", DataAccess.AppSettings.TraceRemoteEnabled }
            };
        }
    }
}
