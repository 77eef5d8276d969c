/*
 * Serves the version 1 JSON endpoints under the "api" route prefix. Every action but one is a
 * POST. Apart from Login and the GET form of GetInfo, only callers in the ProjectCostUser role can
 * reach them. Nearly every action takes the same path: write a Start trace, log the raw body and
 * return 400 when the request is null, build a DataAccessContext from the authenticated login id
 * plus the request's company and user ids, call CompanyModel, UserModel or SessionModel, and turn
 * known exception types into 401, 400 or 500 results. A finally block writes the End trace on
 * every exit, including early rejections. Login chains several model calls to build a full session
 * payload, and both GetInfo actions share GetAppSettings.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V1;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.ProjectCost.WebSuite.Web.Models;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.Web.Controllers
{
    /// <summary>
    /// The role requirement covers every action in the class. Only the AllowAnonymous actions,
    /// Login and the GET GetInfo, skip it; the POST GetInfo still needs the role.
    /// </summary>
    [Authorize(Roles = "ProjectCostUser")]
    [RoutePrefix("api")]
    public class MainV1Controller : ApiController
    {
        /// <summary>
        /// Changes the signed-in caller's password. UserModel.ChangePasswordAsync reports rule
        /// failures by returning a message, not by throwing. A null or blank string means success
        /// and gives 200 with no body; any other text is logged and becomes the 400 message.
        /// </summary>
        [HttpPost]
        [Route("ChangePassword")]
        public async Task<IHttpActionResult> ChangePasswordAsync([FromBody]ChangePasswordRequest request)
        {
            try
            {
                // The Start trace is inside the outer try, so the End trace in finally pairs with
                // it on every return, including the null-body and missing-password rejections.
                Log.WriteTrace("Start", "ChangePasswordAsync");

                if (request == null)
                {
                    // This read passes LogHandler.PasswordFilter, as Login does, because this body
                    // holds OldPassword and NewPassword. The other actions read the raw body with
                    // no filter argument.
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync(LogHandler.PasswordFilter);
                    // The user id argument is null because no context exists yet at this point.
                    // The raw text is appended after a CRLF so it starts on its own line in the
                    // warning.
                    await Log.WarnAsync("ChangePasswordRequest is null" + "\r\n" + raw, null, null, "ChangePasswordAsync");
                    return BadRequest("ChangePasswordRequest is null");
                }

                // Only the login id from Authentication goes into the context, with no company or
                // user id, so nothing in the body decides whose password is changed.
                var context = new DataAccessContext(Authentication.LoginUserId);

                // A value of only spaces counts as missing. For example, OldPassword = "  " gives
                // 400 before any database work starts.
                if (string.IsNullOrWhiteSpace(request.OldPassword) || string.IsNullOrWhiteSpace(request.NewPassword))
                {
                    await Log.WarnAsync("Current or New password missing", context?.LoginUserId, null, "ChangePasswordAsync");
                    return BadRequest("Current or New password missing");
                }

                // Only the model call is inside this inner try, so the two 400 rejections above
                // never pass through the exception mapping below.
                try
                {
                    // Exceptions from this call go to the switch below. The returned string
                    // handles ordinary rule failures.
                    var changePasswordError = await UserModel.ChangePasswordAsync(request, context);

                    if (string.IsNullOrWhiteSpace(changePasswordError))
                    {
                        Log.WriteTrace("Password successfully changed", "ChangePasswordAsync");
                        return Ok();
                    }

                    await Log.WarnAsync(changePasswordError, context?.LoginUserId, null, "ChangePasswordAsync");
                    return BadRequest(changePasswordError);
                }
                catch (Exception e)
                {
                    // This switch has fewer cases than the company-scoped actions. An
                    // InvalidCompanyException, InvalidUserException or BadRequestException thrown
                    // here falls to default and returns 500 with its message.
                    switch (e)
                    {
                        // LoginFailedException becomes a bare 401. The log call passes null for
                        // the exception, so the warning keeps no stack trace.
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "ChangePasswordAsync");

                            return Unauthorized();
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "ChangePasswordAsync");
                            // Only the SQL error number goes to SqlErrors.GetMessage. The client
                            // gets that mapped text after the "SqlException: " prefix, not the
                            // SqlException's own message.
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "ChangePasswordAsync");
                            // Any other exception returns 500 with its Message as the body, so the
                            // wording of exceptions thrown inside the model reaches the client
                            // directly.
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "ChangePasswordAsync");
            }
        }


        /// <summary>
        /// Returns the attachment list for the company and user named in the request. The model's
        /// response goes back as 200 with no null check, unlike GetAttachmentPart, which turns a
        /// null response into "Not Found".
        /// </summary>
        [HttpPost]
        [Route("GetAttachmentList")]
        public async Task<IHttpActionResult> GetAttachmentListAsync([FromBody]GetAttachmentListRequest request)
        {
            try
            {
                Log.WriteTrace("Start", "GetAttachmentListAsync");

                if (request == null)
                {
                    // No filter argument is passed here, so the whole body text goes into the
                    // warning.
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getAttachmentListRequest is null" + "\r\n" + raw, null, null, "GetAttachmentListAsync");
                    return BadRequest("getAttachmentListRequest is null");
                }

                // The login id always comes from Authentication and never from the body, while
                // CompanyId and UserId come from the request. The constructor runs outside the
                // inner try, so the mapped exceptions below come from the model call.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // Any validation of the company and user pair happens inside this call and
                    // surfaces only through the exception types handled below.
                    GetAttachmentListResponse response = await CompanyModel.GetAttachmentListAsync(request, context);

                    return Ok(response);
                }
                catch (Exception e)
                {
                    // The company-scoped actions below repeat this mapping: LoginFailedException
                    // gives 401, InvalidCompanyException and InvalidUserException give 400 with
                    // fixed text and the offending id in the log, BadRequestException gives 400
                    // with its own message, SqlException gives 500 with mapped text, and anything
                    // else gives 500 with its message. The first matching case wins, so order
                    // matters only if these types derive from one another.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetAttachmentListAsync");

                            return Unauthorized();
                        case InvalidCompanyException _:
                            // The client only sees "Invalid Company"; the id itself goes only to
                            // the log.
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "GetAttachmentListAsync");
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetAttachmentListAsync");
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetAttachmentListAsync");
                            // BadRequestException is the one case whose message is passed through
                            // to a 400 body, so the model controls this client-facing text.
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetAttachmentListAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetAttachmentListAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetAttachmentListAsync");
            }
        }

        /// <summary>
        /// Fetches one part of an attachment by the ids in the request. A null result is reported
        /// as 400 with the text "Not Found", not as 404, so clients can only tell it from
        /// validation errors by the message.
        /// </summary>
        [HttpPost]
        [Route("GetAttachmentPart")]
        public async Task<IHttpActionResult> GetAttachmentPartAsync([FromBody]GetAttachmentPartRequest request)
        {
            try
            {
                Log.WriteTrace("Start", "GetAttachmentPartAsync");

                if (request == null)
                {
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getAttachmentPartRequest is null" + "\r\n" + raw, null, null, "GetAttachmentPartAsync");
                    return BadRequest("getAttachmentPartRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    GetAttachmentPartResponse response = await CompanyModel.GetAttachmentPartAsync(request, context);

                    // The cast to IHttpActionResult gives both branches of the conditional a
                    // common type. Ok(response) and BadRequest(...) are different result classes.
                    return response != null ? Ok(response) : (IHttpActionResult) BadRequest("Not Found");
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetAttachmentPartAsync");

                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "GetAttachmentPartAsync");
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetAttachmentPartAsync");
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetAttachmentPartAsync");
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetAttachmentPartAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetAttachmentPartAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetAttachmentPartAsync");
            }
        }

        /// <summary>
        /// Uses only CompanyId and UserId from the base Request type. The model receives just the
        /// context, and a null result becomes 400 "Not Found".
        /// </summary>
        [HttpPost]
        [Route("GetCompany")]
        public async Task<IHttpActionResult> GetCompanyAsync([FromBody]Request request)
        {
            try
            {
                Log.WriteTrace("Start", "GetCompanyAsync");

                if (request == null)
                {
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetCompanyRequest is null" + "\r\n" + raw, null, null, "GetCompanyAsync");
                    return BadRequest("GetCompanyRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // Login calls this same CompanyModel.GetCompanyAsync with a context it builds
                    // itself, so a change in what this returns also changes the Company in
                    // LoginResponse.
                    GetCompanyResponse response = await CompanyModel.GetCompanyAsync(context);

                    return response != null ? Ok(response) : (IHttpActionResult) BadRequest("Not Found");
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetCompanyAsync");

                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "GetCompanyAsync");
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetCompanyAsync");
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetCompanyAsync");
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetCompanyAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetCompanyAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetCompanyAsync");
            }
        }

        /// <summary>
        /// Looks up an exchange rate for the parameters in the request. A result counts as found
        /// only when it carries a non-blank exchange table id.
        /// </summary>
        [HttpPost]
        [Route("GetExchangeRate")]
        public async Task<IHttpActionResult> GetExchangeRateAsync([FromBody]GetExchangeRateRequest request)
        {
            try
            {
                Log.WriteTrace("Start", "GetExchangeRateAsync");

                if (request == null)
                {
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getExchangeRateRequest is null" + "\r\n" + raw, null, null, "GetExchangeRateAsync");
                    return BadRequest("getExchangeRateRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    GetExchangeRateResponse response = await CompanyModel.GetExchangeRateAsync(request, context);

                    // A null response, a null ExchangeRate, or an ExchangeTableId that is null, ""
                    // or "   " all give 400 "Not Found". For example, a response whose
                    // ExchangeRate has ExchangeTableId = " " is rejected even though the rate
                    // object exists.
                    return string.IsNullOrWhiteSpace(response?.ExchangeRate?.ExchangeTableId) ? (IHttpActionResult) BadRequest("Not Found") : Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetExchangeRateAsync");

                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "GetExchangeRateAsync");
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetExchangeRateAsync");
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetExchangeRateAsync");
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetExchangeRateAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetExchangeRateAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetExchangeRateAsync");
            }
        }


        /// <summary>
        /// Anonymous GET that returns service information as indented JSON in a plain-text
        /// response. Query parameters decide whether the Extended section is kept and whether it
        /// carries the application settings. With no recognised parameter, Extended is removed
        /// before serialising.
        /// </summary>
        [AllowAnonymous]
        [HttpGet]
        [Route("GetInfo")]
        public async Task<IHttpActionResult> GetInfoAsync()
        {
            try
            {
                Log.WriteTrace("Start", "GetInfoAsync");

                // These three start at their least revealing values (no company, Extended dropped,
                // no settings), and only the query parameters below can widen them.
                string company = null;

                var extended = false;

                Dictionary<string, object> settings = null;

                try
                {
                    // Grouping by key lets a repeated parameter such as
                    // ?extended=false&extended=true be judged as a whole. Lower-casing the key
                    // makes "Company" and "COMPANY" match; values keep their case.
                    foreach (var parameters in Request.GetQueryNameValuePairs().GroupBy(kv => kv.Key))
                    {
                        switch (parameters.Key.ToLowerInvariant())
                        {
                            case "company":
                                // Only the first value of a repeated company parameter is used. If
                                // that first value is blank, the parameter is skipped even when a
                                // later value is filled in, and extended stays unchanged.
                                if (string.IsNullOrWhiteSpace(parameters.First().Value)) break;
                                company = parameters.First().Value;
                                // Naming a company turns on the Extended section, so ?company=X
                                // alone already returns it.
                                extended = true;
                                break;
                            case "extended":
                                // Extended is turned on when any value in the group is blank or
                                // makes ToBooleanOrDefault return true. So ?extended= with an
                                // empty value counts as a request for it, and one such value among
                                // several is enough.
                                if (!parameters.Any(kv => kv.Value.ToBooleanOrDefault() || string.IsNullOrWhiteSpace(kv.Value))) break;

                                extended = true;

                                break;
                            case "settings":
                                // Settings use the same value test as extended.
                                if (!parameters.Any(kv => kv.Value.ToBooleanOrDefault() || string.IsNullOrWhiteSpace(kv.Value))) break;
                                // The role is checked here by hand because AllowAnonymous lifts
                                // the class-level Authorize. An anonymous caller asking for
                                // settings gets no AppSettings and, unless company or extended
                                // also applied, no Extended block.
                                if (User?.IsInRole("ProjectCostUser") != true) break;

                                extended = true;
                                // extended and settings are set together, so settings is never
                                // non-null while extended is false.
                                settings = GetAppSettings();
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure while reading the parameters is logged and swallowed. Flags set
                    // before it stay in effect and the response is still built.
                    await Log.WarnAsync("Exception", null, e, "GetInfoAsync");
                }

                // company is still null unless a non-blank company parameter was given, and that
                // null is passed straight to the model.
                var info = await CompanyModel.GetInfoAsync(company);

                var v1Info = (Info) info;

                // AppSettings is assigned before the extended test. When Extended is then dropped,
                // the settings go with it, and because of how the flags are set they can never
                // appear without Extended.
                v1Info.Extended.AppSettings = settings;

                if (!extended) v1Info.Extended = null;

                // Json.NET builds the indented string here, and it goes to CreatePlainTextResponse
                // instead of Ok, so Web API content negotiation is never applied to the Info
                // object.
                return this.CreatePlainTextResponse(HttpStatusCode.OK, JsonConvert.SerializeObject(v1Info, Formatting.Indented));
            }
            finally
            {
                Log.WriteTrace("End", "GetInfoAsync");
            }
        }

        /// <summary>
        /// Authenticated POST form of GetInfo. The company comes from the body, the Extended
        /// section is always kept, and the result goes through Ok, so its format follows content
        /// negotiation. The parameter has no FromBody attribute, but as a complex type Web API
        /// binds it from the body anyway.
        /// </summary>
        [HttpPost]
        [Route("GetInfo")]
        public async Task<IHttpActionResult> GetInfoAsync(Request request)
        {
            try
            {
                Log.WriteTrace("Start", "GetInfoAsync");
                
                if (request == null)
                {
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetCompanyRequest is null" + "\r\n" + raw, null, null, "GetInfoAsync");
                    return BadRequest("GetCompanyRequest is null");
                }

                // info stays null until a lookup succeeds. parsingException keeps the first
                // lookup's failure message so it can be attached to the fallback result.
                Info info = null;
                string parsingException = null;

                try
                {
                    // The context is built inside this try, so an exception from its constructor
                    // also leads to the fallback below, just as a failed lookup does.
                    var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                    // Unlike the GET form, the company id comes from the body, not from a query
                    // parameter.
                    info = await CompanyModel.GetInfoAsync(request.CompanyId);
                }
                catch (Exception e)
                {
                    parsingException = e.Message;
                    await Log.WarnAsync("Exception", null, e, "GetInfoAsync");
                }

                // The fallback runs in two cases: the first lookup threw, or it returned null
                // without throwing.
                if (info == null)
                {
                    // This second lookup is outside any try, so an exception here is not caught in
                    // this action.
                    info = await CompanyModel.GetInfoAsync(null);
                    // If the first lookup threw with message "X", the company-less info comes back
                    // with "\r\n" + "X" appended to Extended.State. If it only returned null,
                    // State is left as the model produced it.
                    if (parsingException != null) info.Extended.State += "\r\n" + parsingException;
                }

                try
                {
                    // Only the settings parameter is read here. The body names the company and
                    // Extended is always kept, so the company and extended parameters have nothing
                    // to change.
                    foreach (var parameters in Request.GetQueryNameValuePairs().GroupBy(kv => kv.Key))
                    {
                        switch (parameters.Key.ToLowerInvariant())
                        {
                            case "settings":
                                // Same value rule as the GET form: any value for which
                                // ToBooleanOrDefault returns true, or any blank value, asks for
                                // settings. No role check is repeated because the class-level
                                // Authorize already applies.
                                if (parameters.Any(kv => kv.Value.ToBooleanOrDefault() || string.IsNullOrWhiteSpace(kv.Value)))
                                {
                                    info.Extended.AppSettings = GetAppSettings();
                                }
                    
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // As in the GET form, parameter errors are logged and the info is returned
                    // anyway.
                    await Log.WarnAsync("Exception", null, e, "GetInfoAsync");        
                }

                return Ok(info);
            }
            finally
            {
                Log.WriteTrace("End", "GetInfoAsync");
            }
        }

        /// <summary>
        /// Returns pay code rates for the request's transaction type, company and user.
        /// TransactionType.None is rejected before any model call, so the model only ever receives
        /// a concrete transaction type.
        /// </summary>
        [HttpPost]
        [Route("GetPayCodeRates")]
        public async Task<IHttpActionResult> GetPayCodeRatesAsync([FromBody]GetPayCodeRatesRequest request)
        {
            // From this action on, Start is traced before the try rather than inside it. The End
            // trace in finally still covers every return below.
            Log.WriteTrace("Start", "GetPayCodeRatesAsync");

            try
            {
                if (request == null)
                {
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetPayCodeRatesRequest is null" + "\r\n" + raw, null, null, "GetPayCodeRatesAsync");
                    return BadRequest("GetPayCodeRatesRequest is null");
                }

                // The context is built before the TransactionType check so that the rejection
                // warning can carry the login user id.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                if (request.TransactionType == DataContracts.TransactionType.None)
                {
                    // The enum value is interpolated by name, so the log and the 400 body both
                    // read "TransactionType is out of range; None".
                    await Log.WarnAsync($"TransactionType is out of range; {request.TransactionType}", context?.LoginUserId, null, "GetPayCodeRatesAsync");
                    return BadRequest($"TransactionType is out of range; {request.TransactionType}");
                }

                try
                {
                    GetPayCodeRatesResponse response = await CompanyModel.GetPayCodeRatesAsync(request, context);

                    return Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetPayCodeRatesAsync");

                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "GetPayCodeRatesAsync");
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetPayCodeRatesAsync");
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetPayCodeRatesAsync");
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetPayCodeRatesAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetPayCodeRatesAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetPayCodeRatesAsync");
            }
        }

        /// <summary>
        /// Returns one pay group by id. Only PayGroupId and the context reach the model, and a null
        /// result becomes 400 "Not Found".
        /// </summary>
        [HttpPost]
        [Route("GetPayGroup")]
        public async Task<IHttpActionResult> GetPayGroupAsync([FromBody]GetPayGroupRequest request)
        {
            Log.WriteTrace("Start", "GetPayGroupAsync");

            try
            {
                if (request == null)
                {
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetPayGroupRequest is null" + "\r\n" + raw, null, null, "GetPayGroupAsync");
                    return BadRequest("GetPayGroupRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                // A null, empty or whitespace id is rejected before any database access.
                if (string.IsNullOrWhiteSpace(request.PayGroupId))
                {
                    // The raw body is read again so the warning shows what the client actually
                    // sent, for example a property name the binder did not match, which leaves
                    // PayGroupId null.
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync("GetPayGroupRequest.PayGroupId is missing" + "\r\n" + raw, context?.LoginUserId, null, "GetPayGroupAsync");
                    return BadRequest("GetPayGroupRequest.PayGroupId is missing");
                }

                try
                {
                    // Login uses this same model call with user.PayGroupId, so both paths share
                    // the same lookup.
                    GetPayGroupResponse response = await CompanyModel.GetPayGroupAsync(request.PayGroupId, context);

                    return response != null ? Ok(response) : (IHttpActionResult) BadRequest("Not Found");
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetPayGroupAsync");

                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "GetPayGroupAsync");
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetPayGroupAsync");
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetPayGroupAsync");
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetPayGroupAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetPayGroupAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetPayGroupAsync");
            }
        }

        /// <summary>
        /// Returns the project list for the request's company and user. The model receives only the
        /// context, and a null response becomes 400 "Not Found".
        /// </summary>
        [HttpPost]
        [Route("GetProjects")]
        public async Task<IHttpActionResult> GetProjectsAsync([FromBody]Request request)
        {
            Log.WriteTrace("Start", "GetProjectsAsync");

            try
            {
                if (request == null)
                {
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getProjectsRequest is null" + "\r\n" + raw, null, null, "GetProjectsAsync");
                    return BadRequest("getProjectsRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    GetProjectsResponse response = await CompanyModel.GetProjectsAsync(context);

                    return response != null ? Ok(response) : (IHttpActionResult) BadRequest("Not Found");
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetProjectsAsync");

                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "GetProjectsAsync");
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetProjectsAsync");
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetProjectsAsync");
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetProjectsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetProjectsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetProjectsAsync");
            }
        }

        /// <summary>
        /// Returns reason codes for the context. Unlike GetProjects, there is no null check, so
        /// whatever the model returns, null included, is sent as 200.
        /// </summary>
        [HttpPost]
        [Route("GetReasonCodes")]
        public async Task<IHttpActionResult> GetReasonCodesAsync([FromBody]Request request)
        {
            Log.WriteTrace("Start", "GetReasonCodesAsync");

            try
            {
                if (request == null)
                {
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getReasonCodesRequest is null" + "\r\n" + raw, null, null, "GetReasonCodesAsync");
                    return BadRequest("getReasonCodesRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The request itself is not passed on; only the company and user ids it
                    // supplied reach the model through the context.
                    GetReasonCodesResponse response = await CompanyModel.GetReasonCodesAsync(context);

                    return Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetReasonCodesAsync");

                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "GetReasonCodesAsync");
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetReasonCodesAsync");
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetReasonCodesAsync");
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetReasonCodesAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetReasonCodesAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetReasonCodesAsync");
            }
        }

        /// <summary>
        /// Passes the whole request and the context to the model for reason messages. The response
        /// is returned as 200 without a null check.
        /// </summary>
        [HttpPost]
        [Route("GetReasonMessages")]
        public async Task<IHttpActionResult> GetReasonMessagesAsync([FromBody]GetReasonMessagesRequest request)
        {
            Log.WriteTrace("Start", "GetReasonMessagesAsync");

            try
            {
                if (request == null)
                {
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getReasonMessagesRequest is null" + "\r\n" + raw, null, null, "GetReasonMessagesAsync");
                    return BadRequest("getReasonMessagesRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    GetReasonMessagesResponse response = await CompanyModel.GetReasonMessagesAsync(request, context);

                    return Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetReasonMessagesAsync");

                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "GetReasonMessagesAsync");
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetReasonMessagesAsync");
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetReasonMessagesAsync");
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetReasonMessagesAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetReasonMessagesAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetReasonMessagesAsync");
            }
        }

        /// <summary>
        /// Looks up one record note. Success needs both a response and a non-null RecordNote inside
        /// it, so a response object with no note counts as not found.
        /// </summary>
        [HttpPost]
        [Route("GetRecordNote")]
        public async Task<IHttpActionResult> GetRecordNoteAsync([FromBody]GetRecordNoteRequest request)
        {
            Log.WriteTrace("Start", "GetRecordNoteAsync");

            try
            {
                if (request == null)
                {
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetRecordNoteRequest is null" + "\r\n" + raw, null, null, "GetRecordNoteAsync");
                    return BadRequest("GetRecordNoteRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    GetRecordNoteResponse response = await CompanyModel.GetRecordNoteAsync(request, context);

                    // Example: a response of { RecordNote = null } gives 400 "Not Found", not 200
                    // with an empty note.
                    return response?.RecordNote != null ? Ok(response) : (IHttpActionResult) BadRequest("Not Found");
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetRecordNoteAsync");

                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "GetRecordNoteAsync");
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetRecordNoteAsync");
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetRecordNoteAsync");
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetRecordNoteAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetRecordNoteAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetRecordNoteAsync");
            }
        }

        /// <summary>
        /// Returns the tasks matching the request and context. Whatever the model returns,
        /// including null, goes out as 200.
        /// </summary>
        [HttpPost]
        [Route("GetTasks")]
        public async Task<IHttpActionResult> GetTasksAsync([FromBody]GetTasksRequest request)
        {
            Log.WriteTrace("Start", "GetTasksAsync");

            try
            {
                if (request == null)
                {
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("getTasksRequest is null" + "\r\n" + raw, null, null, "GetTasksAsync");
                    return BadRequest("getTasksRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    GetTasksResponse response = await CompanyModel.GetTasksAsync(request, context);

                    return Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetTasksAsync");

                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "GetTasksAsync");
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetTasksAsync");
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetTasksAsync");
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetTasksAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetTasksAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetTasksAsync");
            }
        }

        /// <summary>
        /// Reads the user for the context built from the request's CompanyId and UserId through
        /// UserModel. A response without a User gives 400 "Not Found".
        /// </summary>
        [HttpPost]
        [Route("GetUser")]
        public async Task<IHttpActionResult> GetUserAsync([FromBody]Request request)
        {
            Log.WriteTrace("Start", "GetUserAsync");

            try
            {
                if (request == null)
                {
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("GetUserRequest is null" + "\r\n" + raw, null, null, "GetUserAsync");
                    return BadRequest("GetUserRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // Login uses this same call with its own context to fill LoginResponse.User.
                    GetUserResponse response = await UserModel.GetUserAsync(context);

                    return response?.User != null ? Ok(response) : (IHttpActionResult) BadRequest("Not Found");
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "GetUserAsync");

                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "GetUserAsync");
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "GetUserAsync");
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "GetUserAsync");
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "GetUserAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "GetUserAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "GetUserAsync");
            }
        }

        /// <summary>
        /// Records a client-side error report through CompanyModel. A null response is reported as
        /// 500 "Logging failed", not as 400, because the request itself was well formed.
        /// </summary>
        [HttpPost]
        [Route("LogClientError")]
        public async Task<IHttpActionResult> LogClientErrorAsync(LogClientErrorRequest request)
        {
            Log.WriteTrace("Start", "LogClientErrorAsync");

            try
            {
                if (request == null)
                {
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("logClientErrorRequest is null" + "\r\n" + raw, null, null, "LogClientErrorAsync");
                    return BadRequest("logClientErrorRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // The model receives both the report and the context, so the report is tied to
                    // the caller's login id and the company and user ids sent with it.
                    LogClientErrorResponse response = await CompanyModel.LogClientErrorAsync(request, context);

                    return response != null
                        ? Ok(response)
                        : this.CreateErrorResponse(HttpStatusCode.InternalServerError, "Logging failed");
                }
                catch (Exception e)
                {
                    // This switch has no BadRequestException case, so a BadRequestException here
                    // reaches default and returns 500 with its message.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "LogClientErrorAsync");

                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "LogClientErrorAsync");
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "LogClientErrorAsync");
                            return BadRequest("Invalid User");
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "LogClientErrorAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "LogClientErrorAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "LogClientErrorAsync");
            }
        }

        /// <summary>
        /// Anonymous sign-in that returns everything the client needs to start: a token, the user's
        /// companies, the default company with its user and pay group, system settings and user
        /// defaults. Failed credentials are counted per client address through Lockout, and an
        /// address that is locked out gets 403 before its credentials are examined.
        /// </summary>
        [AllowAnonymous]
        [HttpPost]
        [Route("Login")]
        public async Task<IHttpActionResult> Login([FromBody]LoginRequest request)
        {
            Log.WriteTrace("Start", "Login");

            try
            {
                // company, payGroup and user stay null in the response when no default company id
                // is found below. userCompanies starts empty and grows with each company returned
                // by the login.
                var windowsIdentity = false;
                Company company = null;
                PayGroup payGroup = null;
                User user = null;
                var userCompanies = new UserCompanyCollection();

                if (request == null)
                {
                    // Uses the same password filter as ChangePassword, because this body holds the
                    // credentials.
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync(LogHandler.PasswordFilter);
                    await Log.WarnAsync("LoginRequest is null" + "\r\n" + raw, null, null, "Login");
                    return BadRequest("LoginRequest is null");
                }

                // The lockout check is keyed by the client's host address, not by user id. While
                // it holds, every login from that address gets 403 "Locked Out", whatever account
                // is named.
                if (Lockout.LockedOut(HttpContext.Current.Request.UserHostAddress))
                {
                    await Log.WarnAsync("User Locked Out", request.LoginUserId, null, "Login");
                    return this.CreateErrorResponse(HttpStatusCode.Forbidden, "Locked Out");
                }

                try
                {
                    // The literal "{WindowsIdentity}" asks for single sign-on. If the request was
                    // not made under a Windows identity, the answer is 401 "Single Sign On Failed"
                    // without touching Lockout.
                    if (request.LoginUserId == "{WindowsIdentity}" && !Authentication.IsWindowsIdentity)
                    {
                        return this.CreateErrorResponse(HttpStatusCode.Unauthorized, "Single Sign On Failed");
                    }

                    if (request.LoginUserId == "{WindowsIdentity}" && Authentication.IsWindowsIdentity)
                    {
                        // The placeholder is replaced by the authenticated login id, so
                        // UserModel.LoginAsync and the logs below see the real account name.
                        request.LoginUserId = Authentication.LoginUserId;
                        windowsIdentity = true;
                    }

                    // Any credential failure must surface from this call as LoginFailedException
                    // for the lockout counter below to record it.
                    var loginUser = await UserModel.LoginAsync(request, windowsIdentity);

                    // This line runs only when LoginAsync returned without throwing, so the
                    // address's failure record is cleared before the company checks. A user with
                    // no companies still resets the counter.
                    Lockout.CorrectPassword(HttpContext.Current.Request.UserHostAddress);

                    // A valid login with no companies returns 409 Conflict, and no token is
                    // issued.
                    if (loginUser.Companies.Count == 0)
                    {
                        await Log.WarnAsync("No valid companies for this user", request.LoginUserId, null, "Login");
                        return this.CreateErrorResponse(HttpStatusCode.Conflict, "No Valid Companies");
                    }

                    string defaultCompanyId = null;

                    // The first company's id is taken first, then any company flagged
                    // IsDefaultCompany replaces it, so the last flagged one wins. Example: A (not
                    // default), B (default), C (default) gives A, then B, then C; with none
                    // flagged the result is A. Every company is copied into userCompanies
                    // whichever is chosen.
                    foreach (var loginUserCompany in loginUser.Companies)
                    {
                        if (string.IsNullOrWhiteSpace(defaultCompanyId) || loginUserCompany.IsDefaultCompany)
                        {
                            defaultCompanyId = loginUserCompany.CompanyId;
                        }

                        userCompanies.Add(new UserCompany
                        {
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

                    // This block is skipped when the chosen id ends up null. The response then
                    // carries null company, user and pay group, but still a token and the company
                    // list.
                    if (defaultCompanyId != null)
                    {
                        // The login id and the target user id are both the resolved account's own
                        // id, because no request company or user exists yet. This one context
                        // drives the four calls below.
                        var context = new DataAccessContext(loginUser.UserId, defaultCompanyId, loginUser.UserId);

                        try
                        {
                            // The chosen default is saved as the last-used company before anything
                            // is read. A failure here aborts the login with a 500 whose message
                            // starts "Save Last Used Company Failed: ".
                            await UserModel.SaveLastUsedCompanyAsync(context).ConfigureAwait(false);
                        }
                        catch (Exception e)
                        {
                            // Wrapping in a plain Exception discards the original type. A
                            // LoginFailedException or SqlException from these four calls therefore
                            // lands in the default case below and is not counted by Lockout.
                            throw new Exception("Save Last Used Company Failed: " + e.Message);
                        }

                        try
                        {
                            GetCompanyResponse companyResponse = await CompanyModel.GetCompanyAsync(context).ConfigureAwait(false);

                            // A null response is turned into an exception so that it follows the
                            // same prefixed-message path as a real failure, giving "Get Default
                            // Company Failed: Not Found".
                            if (companyResponse == null) throw new Exception("Not Found");

                            company = companyResponse.Company;
                        }
                        catch (Exception e)
                        {
                            throw new Exception("Get Default Company Failed: " + e.Message);
                        }

                        try
                        {
                            GetUserResponse userResponse = await UserModel.GetUserAsync(context).ConfigureAwait(false);

                            // Same handling as the company lookup. A missing user response aborts
                            // the login with "Get User Info Failed: Not Found".
                            if (userResponse == null) throw new Exception("Not Found");

                            user = userResponse.User;
                        }
                        catch (Exception e)
                        {
                            throw new Exception("Get User Info Failed: " + e.Message);
                        }

                        try
                        {
                            // This call must follow the user lookup, because the pay group id is
                            // read from the user fetched just above.
                            GetPayGroupResponse payGroupResponse = await CompanyModel.GetPayGroupAsync(user.PayGroupId, context).ConfigureAwait(false);

                            if (payGroupResponse == null) throw new Exception("Not Found");

                            payGroup = payGroupResponse.PayGroup;
                        }
                        catch (Exception e)
                        {
                            throw new Exception("Get User Pay Group Failed: " + e.Message);
                        }
                    }

                    // Password requirements are fetched from DataAccess on every login. The other
                    // system settings are copied from DataAccess.AppSettings.
                    PasswordRequirements passwordRequirements = await DataAccess.GetPasswordRequirementsAsync();

                    // SystemSettings copies only a subset of the values that GetAppSettings
                    // reports, so adding a setting to one does not add it to the other.
                    var systemSettings = new SystemSettings
                    {
                        AttachmentTypes = DataAccess.AppSettings.AttachmentTypes,
                        AttachmentTypeList = DataAccess.AppSettings.AttachmentTypeList,
                        BlockedFileTypesOverride = DataAccess.AppSettings.BlockedFileTypesOverride,
                        DisableExpense = DataAccess.AppSettings.DisableExpense,
                        DisableTime = DataAccess.AppSettings.DisableTime,
                        MaxAttachmentSize = DataAccess.AppSettings.MaxAttachmentSize,
                        PasswordRequirements = passwordRequirements,
                        StandardSalesOrderComments = DataAccess.AppSettings.StandardSalesOrderComments
                    };

                    // User defaults are read by the resolved user id and do not depend on the
                    // default company chosen above.
                    UserDefaults userDefaults = await UserModel.GetUserDefaultsAsync(loginUser.UserId);

                    // The token is created only after every lookup has succeeded. It uses
                    // loginUser.UserId, not the id the client typed, so a single sign-on token
                    // carries the resolved account.
                    var response = new LoginResponse
                    {
                        Company = company,
                        PayGroup = payGroup,
                        SystemSettings = systemSettings,
                        Token = Authentication.CreateToken(loginUser.UserId),
                        User = user,
                        UserCompanies = userCompanies,
                        UserDefaults = userDefaults
                    };

                    return Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        // Only this case counts a failed attempt against the address. The log
                        // message embeds the full exception text through $"{e}", while the client
                        // only sees "Invalid Credentials".
                        case LoginFailedException _:
                            Lockout.IncorrectPassword(HttpContext.Current.Request.UserHostAddress);
                            await Log.WarnAsync($"Login failed: {e}", request.LoginUserId, null, "Login");
                            return this.CreateErrorResponse(HttpStatusCode.Unauthorized, "Invalid Credentials");
                        // A must-change-password result is a 401 like a bad password, but its
                        // message is "Must Change Password" and an extra HttpError key carries the
                        // PasswordRequirements so the client can show the rules. It is neither
                        // logged nor counted by Lockout.
                        case MustChangePasswordException mustChangePasswordException:
                            var error = new HttpError("Must Change Password");
                            error["PasswordRequirements"] = mustChangePasswordException.PasswordRequirements;
                            return this.CreateErrorResponse(HttpStatusCode.Unauthorized, error);
                        case SqlException sqlException:
                            // The request's LoginUserId is logged here. After single sign-on it
                            // holds the replaced Windows login id, not the placeholder.
                            await Log.WarnAsync("SqlException", request.LoginUserId, e, "Login");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", request.LoginUserId, e, "Login");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "Login"); 
            }
        }

        /// <summary>
        /// Saves the V2 view-attachment request under a new random key and returns that key to the
        /// client as Context. Nothing about the attachment itself is read or checked in this
        /// action.
        /// </summary>
        [HttpPost]
        [Route("PrepareViewAttachment")]
        public async Task<IHttpActionResult> PrepareViewAttachmentAsync([FromBody]DataContracts.V2.PrepareViewAttachmentRequest request)
        {
            Log.WriteTrace("Start", "PrepareViewAttachmentAsync");

            try
            {
                if (request == null)
                {
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("prepareViewAttachmentRequest is null" + "\r\n" + raw, null, null, "PrepareViewAttachmentAsync");
                    return BadRequest("prepareViewAttachmentRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    // A DataAccess is opened with the request's context only to confirm that the
                    // connection works. The using block disposes it before either return, and a
                    // false Connected flag ends in 401 rather than an exception.
                    using (var dataAccess = await DataAccess.CreateAsync(context, false))
                    {
                        if (dataAccess.Connected)
                        {
                            // Format "N" gives 32 hexadecimal digits with no hyphens or braces, so
                            // the key is a single URL-friendly token.
                            var contextId = Guid.NewGuid().ToString("N");

                            // The whole request is saved under the key together with the login id,
                            // so the key maps back to both the caller and every field it sent.
                            await SessionModel.SaveAsync(contextId, context?.LoginUserId, request);

                            return Ok(new PrepareViewAttachmentResponse {Context = contextId});
                        }
                    }
                    // This line is reached only when Connected is false, after the using block has
                    // disposed the DataAccess.
                    return Unauthorized();
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "PrepareViewAttachmentAsync");

                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "PrepareViewAttachmentAsync");
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "PrepareViewAttachmentAsync");
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "PrepareViewAttachmentAsync");
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "PrepareViewAttachmentAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "PrepareViewAttachmentAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "PrepareViewAttachmentAsync");
            }
        }

        /// <summary>
        /// Saves an attachment through CompanyModel and returns the model's response as 200 without
        /// a null check.
        /// </summary>
        [HttpPost]
        [Route("SaveAttachment")]
        public async Task<IHttpActionResult> SaveAttachmentAsync([FromBody]SaveAttachmentRequest request)
        {
            Log.WriteTrace("Start", "SaveAttachmentAsync");

            try
            {
                if (request == null)
                {
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();

                    await Log.WarnAsync("saveAttachmentRequest is null" + "\r\n" + raw, null, null, "SaveAttachmentAsync");
                    return BadRequest("saveAttachmentRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    SaveAttachmentResponse response = await CompanyModel.SaveAttachmentAsync(request, context);

                    return Ok(response);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "SaveAttachmentAsync");

                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "SaveAttachmentAsync");
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "SaveAttachmentAsync");
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "SaveAttachmentAsync");
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "SaveAttachmentAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "SaveAttachmentAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "SaveAttachmentAsync");
            }
        }

        /// <summary>
        /// Saves one part of an attachment. The model returns no value, so success is a bare 200
        /// with no body, and any failure arrives as an exception through the usual mapping.
        /// </summary>
        [HttpPost]
        [Route("SaveAttachmentPart")]
        public async Task<IHttpActionResult> SaveAttachmentPartAsync([FromBody]SaveAttachmentPartRequest request)
        {
            Log.WriteTrace("Start", "SaveAttachmentPartAsync");

            try
            {
                if (request == null)
                {
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("saveAttachmentPartRequest is null" + "\r\n" + raw, null, null, "SaveAttachmentPartAsync");
                    return BadRequest("saveAttachmentPartRequest is null");
                }

                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, request.UserId);

                try
                {
                    await CompanyModel.SaveAttachmentPartAsync(request, context);

                    return Ok();
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "SaveAttachmentPartAsync");

                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "SaveAttachmentPartAsync");
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "SaveAttachmentPartAsync");
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "SaveAttachmentPartAsync");
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "SaveAttachmentPartAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "SaveAttachmentPartAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "SaveAttachmentPartAsync");
            }
        }

        /// <summary>
        /// Saves the signed-in user's defaults. The context holds only the login id, so no company
        /// or user id from the body is used to pick whose defaults change.
        /// </summary>
        [HttpPost]
        [Route("SaveUserDefaults")]
        public async Task<IHttpActionResult> SaveUserDefaultsAsync([FromBody]SaveUserDefaultsRequest request)
        {
            Log.WriteTrace("Start", "SaveUserDefaultsAsync");

            try
            {
                if (request == null)
                {
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("saveUserDefaultsRequest is null" + "\r\n" + raw, null, null, "SaveUserDefaultsAsync");
                    return BadRequest("saveUserDefaultsRequest is null");
                }

                // With no company or user in the context, the InvalidCompanyException and
                // InvalidUserException log lines below show what the context reports for those
                // ids, not values from the request.
                var context = new DataAccessContext(Authentication.LoginUserId);

                try
                {
                    await UserModel.SaveUserDefaultsAsync(request, context);

                    // A bare 200 with no body. Login reads these defaults back through
                    // UserModel.GetUserDefaultsAsync.
                    return Ok();
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "SaveUserDefaultsAsync");

                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "SaveUserDefaultsAsync");
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "SaveUserDefaultsAsync");
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "SaveUserDefaultsAsync");
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "SaveUserDefaultsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "SaveUserDefaultsAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "SaveUserDefaultsAsync");
            }
        }

        /// <summary>
        /// Records which company the caller last used. Login makes the same
        /// UserModel.SaveLastUsedCompanyAsync call with the default company on every sign-in that
        /// finds one.
        /// </summary>
        [HttpPost]
        [Route("UpdateLastUsedCompany")]
        public async Task<IHttpActionResult> UpdateLastUsedCompanyAsync([FromBody]UpdateLastUsedCompanyRequest request)
        {
            Log.WriteTrace("Start", "UpdateLastUsedCompanyAsync");

            try
            {
                if (request == null)
                {
                    var raw = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync("UpdateLastUsedCompanyRequest is null" + "\r\n" + raw, null, null, "UpdateLastUsedCompanyAsync");
                    return BadRequest("UpdateLastUsedCompanyRequest is null");
                }

                // UserId is set to the login id instead of a request field, so a caller can only
                // change its own last-used company. CompanyId is the only value taken from the
                // body.
                var context = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);

                try
                {
                    await UserModel.SaveLastUsedCompanyAsync(context);

                    return Ok();
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId, null, "UpdateLastUsedCompanyAsync");

                            return Unauthorized();
                        case InvalidCompanyException _:
                            await Log.WarnAsync("Invalid Company: " + context?.CompanyId, context?.LoginUserId, null, "UpdateLastUsedCompanyAsync");
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync("Invalid User: " + context?.UserId, context?.LoginUserId, null, "UpdateLastUsedCompanyAsync");
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync("Bad Request: " + e.Message, context?.LoginUserId, null, "UpdateLastUsedCompanyAsync");
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e, "UpdateLastUsedCompanyAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e, "UpdateLastUsedCompanyAsync");
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                Log.WriteTrace("End", "UpdateLastUsedCompanyAsync");
            }
        }

        /// <summary>
        /// Copies a fixed list of DataAccess.AppSettings values into a new dictionary keyed by
        /// their property names, for the Extended.AppSettings field of both GetInfo actions. A
        /// setting missing here never appears there, and each call builds a fresh dictionary.
        /// </summary>
        private static Dictionary<string, object> GetAppSettings()
        {
            // Only InitializeApprovalBy is converted with ToString, so it is reported as that
            // text. All other values are stored as they are and left to the JSON serialiser.
            return new Dictionary<string, object>
            {
                {"AllowableVarianceMinimum", DataAccess.AppSettings.AllowableVarianceMinimum},
                {"AttachmentTypes", DataAccess.AppSettings.AttachmentTypes},
                {"AttachmentTypeList", DataAccess.AppSettings.AttachmentTypeList},
                {"BlockedFileTypesOverride", DataAccess.AppSettings.BlockedFileTypesOverride},
                {"DebugControllerEnabled", DataAccess.AppSettings.DebugControllerEnabled},
                {"DisableExpense", DataAccess.AppSettings.DisableExpense},
                {"DisableSubmissionVoucherInfo", DataAccess.AppSettings.DisableSubmissionVoucherInfo},
                {"DisableTime", DataAccess.AppSettings.DisableTime},
                {"EmailAlertSubject", DataAccess.AppSettings.EmailAlertSubject},
                {"EmailAlertTemplateFile", DataAccess.AppSettings.EmailAlertTemplateFile},
                {"InitializeApprovalBy", DataAccess.AppSettings.InitializeApprovalBy.ToString()},
                {"LockoutFeaturesEnabled", DataAccess.AppSettings.LockoutFeaturesEnabled},
                {"LockoutWindowMinutes", DataAccess.AppSettings.LockoutWindowMinutes},
                {"MaxAttachmentSize", DataAccess.AppSettings.MaxAttachmentSize},
                {"PayPeriodReturnDays", DataAccess.AppSettings.PayPeriodReturnDays},
                {"RecentTransactionLimitDays", DataAccess.AppSettings.RecentTransactionLimitDays},
                {"RecentTransactionLimitNumber", DataAccess.AppSettings.RecentTransactionLimitNumber},
                {"ServiceLogEnabled", DataAccess.AppSettings.ServiceLogEnabled},
                {"ServiceLogRetentionDays", DataAccess.AppSettings.ServiceLogRetentionDays},
                {"SqlCommandTimeout", DataAccess.AppSettings.SqlCommandTimeout},
                {"SqlConnectionTcpOnly", DataAccess.AppSettings.SqlConnectionTcpOnly},
                {"SqlOverrideEnabled", DataAccess.AppSettings.SqlOverrideEnabled},
                {"SqlServer", DataAccess.AppSettings.SqlServer},
                {"SrsReportManagerUrlOverride", DataAccess.AppSettings.SrsReportManagerUrlOverride},
                {"StandardSalesOrderComments", DataAccess.AppSettings.StandardSalesOrderComments},
                {"SubmissionReturnCount", DataAccess.AppSettings.SubmissionReturnCount},
                {"SystemDatabase", DataAccess.AppSettings.SystemDatabase},
                {"TraceEnabled", DataAccess.AppSettings.TraceEnabled},
                {"TraceRemoteEnabled", DataAccess.AppSettings.TraceRemoteEnabled}
            };
        }
    }
}
