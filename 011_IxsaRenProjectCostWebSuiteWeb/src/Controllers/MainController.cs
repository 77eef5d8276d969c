/*
 * Exposes the project-cost web API as Web API 2 actions. Each action turns a posted request
 * contract into a call on CompanyModel, UserModel or SessionModel, then turns the result or the
 * exception into an HTTP response. Nearly every action has the same shape: write a "Start" trace,
 * reject a null body after logging its raw text, build a DataAccessContext from the authenticated
 * login id plus the body's CompanyId and UserId, call the model, and map known exception types to
 * 401, 400 or 500. The "End" trace sits in a finally, so it pairs with "Start" on every exit.
 * Login issues the token, and the controller holds no instance fields, so nothing carries over
 * between requests here.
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
using Newtonsoft.Json;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.ProjectCost.WebSuite.Web.Models;
using IxsaRen.ProjectCost.WebSuite.Web.Views;
using IxsaRen.ProjectCost.WebSuite.Web.Authentication;

namespace IxsaRen.ProjectCost.WebSuite.Web.Controllers
{
    /// <summary>
    /// The role requirement covers every action in the class unless the action carries
    /// AllowAnonymous. Only Login and the GET form of GetInfo do, so the POST form of GetInfo still
    /// needs the role. With the prefix, each Route below is reached as api/&lt;name&gt;, for
    /// example api/GetUser.
    /// </summary>
    [Authorize(Roles = "ProjectCostUser")]
    [RoutePrefix("api")]
    public class MainController : ApiController
    {
        /// <summary>
        /// Shared reply text for lookups that find nothing. Callers get it with status 400 through
        /// BadRequest, not 404. A client therefore sees a missing record as a 400 whose message is
        /// exactly this text.
        /// </summary>
        internal const string NotFoundMessage = "Not Found";

        /// <summary>
        /// Changes the authenticated user's password. Validation has two stages: the body must be
        /// present, then both OldPassword and NewPassword must be non-blank. A whitespace-only
        /// value such as "   " counts as missing. The model reports a refused change by returning a
        /// message rather than throwing, so a non-blank return becomes a 400 carrying that text and
        /// a blank one is an empty 200.
        /// </summary>
        [HttpPost]
        [Route("ChangePassword")]
        public async Task<IHttpActionResult> ChangePasswordAsync([FromBody] ChangePasswordRequest changePasswordRequest)
        {
            // Trace written before any validation, so even a rejected request leaves a Start/End
            // pair in the trace log.
            Log.WriteTrace("Start");
            try
            {
                // The binder leaves the parameter null when the body is absent or cannot be read
                // as this contract. The raw text is read back only so that the warning shows what
                // was actually sent.
                if (changePasswordRequest == null)
                {
                    // This body holds password fields, so it is read with
                    // LogHandler.PasswordFilter before going into the warning, as in Login. The
                    // data endpoints below read their bodies without a filter.
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync(LogHandler.PasswordFilter);
                    await Log.WarnAsync($"ChangePasswordRequest is null\r\n{requestString}");
                    return BadRequest("ChangePasswordRequest is null");
                }

                // The context carries only the authenticated login id. No company or user id from
                // the body goes into it, so whatever the model does is keyed off the caller's own
                // login.
                var context = new DataAccessContext(Authentication.Authentication.LoginUserId);

                // Both fields are checked before any database work, so an incomplete request never
                // reaches UserModel. The check tests for blank values only; it does not compare
                // the two passwords.
                if (String.IsNullOrWhiteSpace(changePasswordRequest.OldPassword) || String.IsNullOrWhiteSpace(changePasswordRequest.NewPassword))
                {
                    // The warning names the field problem but logs neither password value.
                    await Log.WarnAsync("Current or New password missing", context?.LoginUserId);
                    return BadRequest("Current or New password missing");
                }

                try
                {
                    string changePasswordError = await UserModel.ChangePasswordAsync(changePasswordRequest, context);
                    
                    // Success is signalled by a null, empty or whitespace result. Any other text
                    // is treated as the reason the change was refused and becomes both the warning
                    // and the 400 body.
                    if (String.IsNullOrWhiteSpace(changePasswordError))
                    {
                        Log.WriteTrace("Password successfully changed");
                        return Ok();
                    }
                    
                    await Log.WarnAsync(changePasswordError, context?.LoginUserId);
                    return BadRequest(changePasswordError);
                }
                catch (Exception e)
                {
                    // Cases are tested top to bottom and the first matching type wins.
                    // LoginFailedException is read as the database refusing this login and gets an
                    // empty 401. SqlException gets a 500 whose text comes from SqlErrors, looked
                    // up by the error Number. Anything else gets a 500 with the exception's own
                    // Message. This endpoint has no company, user or bad-request cases.
                    switch (e)
                    {
                        case LoginFailedException _:
                            await Log.WarnAsync("Database connection failed", context?.LoginUserId);
                            return Unauthorized();
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            // Only the SqlErrors text for the error number goes to the client. The
                            // full exception goes to the log through the third WarnAsync argument.
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
                    }
                }
            }
            finally
            {
                // Being in finally, this runs after the early BadRequest returns and after every
                // return from inside the catch as well.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// Lists attachments for the company and user named in the body. The model's result goes
        /// back with 200 without a null check, unlike GetAttachmentPart, so an empty result is not
        /// turned into NotFoundMessage.
        /// </summary>
        [HttpPost]
        [Route("GetAttachmentList")]
        public async Task<IHttpActionResult> GetAttachmentListAsync([FromBody] GetAttachmentListRequest getAttachmentListRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                if (getAttachmentListRequest == null)
                {
                    // Unlike ChangePassword, the raw body is read with no filter argument, so its
                    // full text reaches the warning.
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"getAttachmentListRequest is null\r\n{requestString}");
                    return BadRequest("getAttachmentListRequest is null");
                }

                // Pairs the authenticated login id, which never comes from the body, with the
                // CompanyId and UserId the client posted. A rejection of either posted id is
                // expected back as InvalidCompanyException or InvalidUserException and is mapped
                // below.
                var context = new DataAccessContext(Authentication.Authentication.LoginUserId, getAttachmentListRequest.CompanyId, getAttachmentListRequest.UserId);
                try
                {
                    // The whole request is handed to the model along with the context, so fields
                    // beyond CompanyId and UserId are read there.
                    var response = await CompanyModel.GetAttachmentListAsync(getAttachmentListRequest, context);

                    return Ok(response);
                }
                catch (Exception e)
                {
                    // Exception mapping shared by the data endpoints. The Invalid Company and
                    // Invalid User cases log the id held in the context, so the warning shows
                    // which posted value was refused, while the client only gets the fixed text.
                    // For BadRequestException, the exception's Message is passed to the client
                    // verbatim with 400.
                    switch (e)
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
                            // The message appears twice: in the log with a "Bad Request: " prefix,
                            // and as the bare text in the 400 body.
                            await Log.WarnAsync($"Bad Request: {e.Message}", context?.LoginUserId);
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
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

        /// <summary>
        /// Returns one part of an attachment. A null result from the model is answered with 400 and
        /// NotFoundMessage. A request that yields nothing therefore looks to the client like a bad
        /// request rather than a server error.
        /// </summary>
        [HttpPost]
        [Route("GetAttachmentPart")]
        public async Task<IHttpActionResult> GetAttachmentPartAsync([FromBody] GetAttachmentPartRequest getAttachmentPartRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                if (getAttachmentPartRequest == null)
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"getAttachmentPartRequest is null\r\n{requestString}");
                    return BadRequest("getAttachmentPartRequest is null");
                }

                var context = new DataAccessContext(Authentication.Authentication.LoginUserId, getAttachmentPartRequest.CompanyId, getAttachmentPartRequest.UserId);
                try
                {
                    var response = await CompanyModel.GetAttachmentPartAsync(getAttachmentPartRequest, context);

                    // Only a null response counts as not found here. A response object with empty
                    // content still goes back with 200.
                    if (response == null)
                        return BadRequest(NotFoundMessage);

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
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {e.Message}", context?.LoginUserId);
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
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

        /// <summary>
        /// Takes the base Request contract, so only CompanyId and UserId from the body matter. The
        /// model receives just the context, not the request, and a null company is answered with
        /// 400 and NotFoundMessage.
        /// </summary>
        [HttpPost]
        [Route("GetCompany")]
        public async Task<IHttpActionResult> GetCompanyAsync([FromBody] Request request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"GetCompanyRequest is null\r\n{requestString}");
                    return BadRequest("GetCompanyRequest is null");
                }

                // The posted CompanyId becomes the company being looked up. An unknown value
                // should come back as InvalidCompanyException and a 400 "Invalid Company", not as
                // NotFoundMessage.
                var context = new DataAccessContext(Authentication.Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    var response = await CompanyModel.GetCompanyAsync(context);

                    if (response == null)
                        return BadRequest(NotFoundMessage);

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
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {e.Message}", context?.LoginUserId);
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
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

        /// <summary>
        /// Looks up an exchange rate described by the body. Unlike the other lookups, the not-found
        /// test looks inside the response, down to ExchangeRate.ExchangeTableId, rather than only
        /// at the response object.
        /// </summary>
        [HttpPost]
        [Route("GetExchangeRate")]
        public async Task<IHttpActionResult> GetExchangeRateAsync([FromBody] GetExchangeRateRequest getExchangeRateRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                if (getExchangeRateRequest == null)
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"getExchangeRateRequest is null\r\n{requestString}");
                    return BadRequest("getExchangeRateRequest is null");
                }

                var context = new DataAccessContext(Authentication.Authentication.LoginUserId, getExchangeRateRequest.CompanyId, getExchangeRateRequest.UserId);
                try
                {
                    var response = await CompanyModel.GetExchangeRateAsync(getExchangeRateRequest, context);

                    // Any of these produces 400 with NotFoundMessage: a null response, a null
                    // ExchangeRate, or an ExchangeTableId that is null, empty or whitespace. For
                    // example, a response whose ExchangeRate exists but has ExchangeTableId "" is
                    // still reported as not found.
                    if (String.IsNullOrWhiteSpace(response?.ExchangeRate?.ExchangeTableId))
                        return BadRequest(NotFoundMessage);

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
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {e.Message}", context?.LoginUserId);
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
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

        /// <summary>
        /// Anonymous GET that returns service information as indented JSON text. Query parameters
        /// decide how much is included. Without a usable company, extended or settings parameter,
        /// the Extended section is removed before serialising. Names are matched
        /// case-insensitively, and unknown names are ignored because the switch has no default
        /// case.
        /// </summary>
        [AllowAnonymous]
        [HttpGet]
        [Route("GetInfo")]
        public async Task<IHttpActionResult> GetInfoAsync()
        {
            Log.WriteTrace("Start");
            try
            {
                // The defaults describe the minimal reply: no company, no extended section and no
                // settings. Each parameter below can only widen the reply, never narrow it.
                string company = null;
                var extended = false;
                Dictionary<string, string> settings = null;

                // Query parsing has its own guard. A failure while reading the parameters is
                // logged, and the reply still goes out with whatever flags were set before the
                // failure.
                try
                {
                    // Grouping by key gathers repeated parameters. For example,
                    // ?extended=0&extended=1 forms one group with two values that the case below
                    // examines together. Keys that differ only in case form separate groups but
                    // reach the same case, and each group is processed in turn.
                    var parameters = Request.GetQueryNameValuePairs().GroupBy(kv => kv.Key);

                    foreach (var nv in parameters)
                    {
                        // Each case ends with continue. Inside this switch, continue moves the
                        // foreach on to the next group.
                        switch (nv.Key.ToLowerInvariant())
                        {
                            case "company":
                                // Only the first value of the company group is used. A blank first
                                // value skips the group entirely, so ?company=&company=C1 leaves
                                // company null.
                                if (String.IsNullOrWhiteSpace(nv.First().Value))
                                    continue;

                                company = nv.First().Value;
                                // Asking for a company implies the extended section, so no
                                // separate extended parameter is needed alongside it.
                                extended = true;

                                continue;

                            case "extended":
                                // The flag is set when any value in the group is read as true by
                                // ToBooleanOrDefault or is blank. So an empty value such as
                                // ?extended= switches it on. If every value in the group is
                                // non-blank and not read as true, the flag is left as it was.
                                if (!nv.Any(kv => kv.Value.ToBooleanOrDefault() || String.IsNullOrWhiteSpace(kv.Value)))
                                    continue;

                                extended = true;

                                continue;

                            case "settings":
                                // The action is anonymous, so this checks the role explicitly. A
                                // caller who is not authenticated, or lacks ProjectCostUser, has
                                // the parameter skipped silently rather than refused.
                                if (User == null || !User.IsInRole("ProjectCostUser"))
                                    continue;

                                // Same value test as for extended: any true-reading or blank value
                                // in the group asks for the settings.
                                if (!nv.Any(kv => kv.Value.ToBooleanOrDefault() || String.IsNullOrWhiteSpace(kv.Value)))
                                    continue;

                                // Settings imply the extended section. This keeps the strip step
                                // below from discarding them, so whenever settings is non-null,
                                // extended is true.
                                settings = DataAccess.AppSettings.AllSettings;
                                extended = true;

                                continue;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Logged with no user id, since an anonymous caller may have none.
                    await Log.WarnAsync("Exception", null, e);
                }

                // Company is null here whenever no usable company parameter was given. That is
                // also the value the POST form falls back to.
                var info = await CompanyModel.GetInfoAsync(company);

                // Assigned before the strip decision. When extended is false, settings is always
                // null at this point, and the whole Extended block is then dropped anyway.
                info.Extended.AppSettings = settings;

                // Stripping Extended, rather than leaving it empty, removes the whole section from
                // the serialised JSON.
                if (!extended)
                    info.Extended = null;

                // Serialised with Newtonsoft as indented JSON and returned through
                // CreatePlainTextResponse rather than Ok or Json. No catch wraps the GetInfoAsync
                // call, so an exception there leaves the action through the finally without being
                // mapped to a status here.
                return this.CreatePlainTextResponse(HttpStatusCode.OK, JsonConvert.SerializeObject(info, Newtonsoft.Json.Formatting.Indented));
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// POST form of the GetInfo route. It has no AllowAnonymous, so the class role applies.
        /// Info is looked up for the posted CompanyId, and Extended is left as the model fills it.
        /// A null result is replaced with the info for no company, so the caller still gets a reply
        /// when the company lookup yields nothing.
        /// </summary>
        [HttpPost]
        [Route("GetInfo")]
        public async Task<IHttpActionResult> GetInfoExtendedAsync(Request request)
        {
            Log.WriteTrace("Start");
            // Declared outside the try because the fallback and the serialisation after the
            // finally both use it.
            Info info;
            try
            {
                if (request == null)
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"GetCompanyRequest is null\r\n{requestString}");
                    return BadRequest("GetCompanyRequest is null");
                }

                var context = new DataAccessContext(Authentication.Authentication.LoginUserId, request.CompanyId, request.UserId);
                // No exception mapping surrounds this lookup. An exception from it propagates out
                // of the action after the End trace.
                info = await CompanyModel.GetInfoAsync(request.CompanyId);
            }
            finally
            {
                // Here the End trace runs before the fallback lookup and the serialisation below,
                // so those steps fall outside the Start/End pair.
                Log.WriteTrace("End");
            }

            // The fallback makes the same call the GET action makes when no company parameter was
            // usable.
            if (info == null)
                info = await CompanyModel.GetInfoAsync(null);

            // Unlike the GET form's plain-text reply, this goes through Json, with indented
            // formatting passed in the serializer settings.
            return Json(info, new JsonSerializerSettings { Formatting = Newtonsoft.Json.Formatting.Indented });
        }

        /// <summary>
        /// Returns pay code rates for the posted transaction type. TransactionType.None is refused
        /// before the model is called.
        /// </summary>
        [HttpPost]
        [Route("GetPayCodeRates")]
        public async Task<IHttpActionResult> GetPayCodeRatesAsync([FromBody] GetPayCodeRatesRequest getPayCodeRatesRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                if (getPayCodeRatesRequest == null)
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"GetPayCodeRatesRequest is null\r\n{requestString}");
                    return BadRequest("GetPayCodeRatesRequest is null");
                }

                var context = new DataAccessContext(Authentication.Authentication.LoginUserId, getPayCodeRatesRequest.CompanyId, getPayCodeRatesRequest.UserId);

                // This check runs outside the inner try, so it is never subject to the exception
                // switch. It is a plain 400 naming the value received, for example
                // "TransactionType is out of range; None".
                if (getPayCodeRatesRequest.TransactionType == TransactionType.None)
                {
                    await Log.WarnAsync($"TransactionType is out of range; {getPayCodeRatesRequest.TransactionType}", context?.LoginUserId);
                    return BadRequest($"TransactionType is out of range; {getPayCodeRatesRequest.TransactionType}");
                }

                try
                {
                    var response = await CompanyModel.GetPayCodeRatesAsync(getPayCodeRatesRequest, context);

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
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {e.Message}", context?.LoginUserId);
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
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

        /// <summary>
        /// Fetches a single pay group. PayGroupId must be present besides the body, and only that
        /// id and the context are handed to the model, not the whole request.
        /// </summary>
        [HttpPost]
        [Route("GetPayGroup")]
        public async Task<IHttpActionResult> GetPayGroupAsync([FromBody] GetPayGroupRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"GetPayGroupRequest is null\r\n{requestString}");
                    return BadRequest("GetPayGroupRequest is null");
                }

                var context = new DataAccessContext(Authentication.Authentication.LoginUserId, request.CompanyId, request.UserId);

                // A blank PayGroupId triggers another read of the raw body, so the warning shows
                // the posted JSON. The request is refused with 400 before the database is touched.
                if (String.IsNullOrWhiteSpace(request.PayGroupId))
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"GetPayGroupRequest.PayGroupId is missing\r\n{requestString}", context?.LoginUserId);
                    return BadRequest("GetPayGroupRequest.PayGroupId is missing");
                }

                try
                {
                    var response = await CompanyModel.GetPayGroupAsync(request.PayGroupId, context);

                    // A null result means the id matched nothing, and it is answered with 400 and
                    // NotFoundMessage.
                    if (response == null)
                        return BadRequest(NotFoundMessage);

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
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {e.Message}", context?.LoginUserId);
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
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

        /// <summary>
        /// Lists projects for the posted company and user through the base Request contract. The
        /// model gets only the context, and a null list is reported with NotFoundMessage.
        /// </summary>
        [HttpPost]
        [Route("GetProjects")]
        public async Task<IHttpActionResult> GetProjectsAsync([FromBody] Request request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"getProjectsRequest is null\r\n{requestString}");
                    return BadRequest("getProjectsRequest is null");
                }

                var context = new DataAccessContext(Authentication.Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    var response = await CompanyModel.GetProjectsAsync(context);

                    if (response == null)
                        return BadRequest(NotFoundMessage);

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
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {e.Message}", context?.LoginUserId);
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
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

        /// <summary>
        /// Returns reason codes for the posted company and user. The model gets only the context,
        /// and its result goes back with 200 without a null check.
        /// </summary>
        [HttpPost]
        [Route("GetReasonCodes")]
        public async Task<IHttpActionResult> GetReasonCodesAsync([FromBody] Request getReasonCodesRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                if (getReasonCodesRequest == null)
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"getReasonCodesRequest is null\r\n{requestString}");
                    return BadRequest("getReasonCodesRequest is null");
                }

                var context = new DataAccessContext(Authentication.Authentication.LoginUserId, getReasonCodesRequest.CompanyId, getReasonCodesRequest.UserId);
                try
                {
                    var response = await CompanyModel.GetReasonCodesAsync(context);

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
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {e.Message}", context?.LoginUserId);
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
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

        /// <summary>
        /// Returns reason messages. The whole request is passed to the model with the context, and
        /// the result goes back unchecked with 200.
        /// </summary>
        [HttpPost]
        [Route("GetReasonMessages")]
        public async Task<IHttpActionResult> GetReasonMessagesAsync([FromBody] GetReasonMessagesRequest getReasonMessagesRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                if (getReasonMessagesRequest == null)
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"getReasonMessagesRequest is null\r\n{requestString}");
                    return BadRequest("getReasonMessagesRequest is null");
                }

                var context = new DataAccessContext(Authentication.Authentication.LoginUserId, getReasonMessagesRequest.CompanyId, getReasonMessagesRequest.UserId);

                try
                {
                    var response = await CompanyModel.GetReasonMessagesAsync(getReasonMessagesRequest, context);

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
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {e.Message}", context?.LoginUserId);
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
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

        /// <summary>
        /// Fetches a record note. Not found is decided on the RecordNote property, not on the
        /// response alone.
        /// </summary>
        [HttpPost]
        [Route("GetRecordNote")]
        public async Task<IHttpActionResult> GetRecordNoteAsync([FromBody] GetRecordNoteRequest getRecordNoteRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                if (getRecordNoteRequest == null)
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"GetRecordNoteRequest is null\r\n{requestString}");
                    return BadRequest("GetRecordNoteRequest is null");
                }

                var context = new DataAccessContext(Authentication.Authentication.LoginUserId, getRecordNoteRequest.CompanyId, getRecordNoteRequest.UserId);
                try
                {
                    var response = await CompanyModel.GetRecordNoteAsync(getRecordNoteRequest, context);

                    // A response that exists but carries a null RecordNote is reported exactly
                    // like a null response: 400 with NotFoundMessage.
                    if (response?.RecordNote == null)
                        return BadRequest(NotFoundMessage);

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
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {e.Message}", context?.LoginUserId);
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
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

        /// <summary>
        /// Returns tasks matching the request. The whole request and the context go to
        /// CompanyModel, and the result is returned with 200 whatever it holds.
        /// </summary>
        [HttpPost]
        [Route("GetTasks")]
        public async Task<IHttpActionResult> GetTasksAsync([FromBody] GetTasksRequest request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"getTasksRequest is null\r\n{requestString}");
                    return BadRequest("getTasksRequest is null");
                }

                var context = new DataAccessContext(Authentication.Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    var response = await CompanyModel.GetTasksAsync(request, context);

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
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {e.Message}", context?.LoginUserId);
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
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

        /// <summary>
        /// Fetches user details through UserModel. The model receives only the context, so the
        /// posted CompanyId and UserId, together with the login id, are the only lookup inputs.
        /// </summary>
        [HttpPost]
        [Route("GetUser")]
        public async Task<IHttpActionResult> GetUserAsync([FromBody] Request request)
        {
            Log.WriteTrace("Start");
            try
            {
                if (request == null)
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"GetUserRequest is null\r\n{requestString}");
                    return BadRequest("GetUserRequest is null");
                }

                var context = new DataAccessContext(Authentication.Authentication.LoginUserId, request.CompanyId, request.UserId);
                try
                {
                    var response = await UserModel.GetUserAsync(context);

                    // As with RecordNote, the test is on the inner User property, so a response
                    // with no User is 400 with NotFoundMessage.
                    if (response?.User == null)
                        return BadRequest(NotFoundMessage);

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
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {e.Message}", context?.LoginUserId);
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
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

        /// <summary>
        /// Records an error reported by the client. The parameter has no FromBody attribute, but
        /// Web API binds a complex-type parameter from the body by default, so it is filled like
        /// the others.
        /// </summary>
        [HttpPost]
        [Route("LogClientError")]
        public async Task<IHttpActionResult> LogClientErrorAsync(LogClientErrorRequest logClientErrorRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                if (logClientErrorRequest == null)
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"logClientErrorRequest is null\r\n{requestString}");
                    return BadRequest("logClientErrorRequest is null");
                }

                var context = new DataAccessContext(Authentication.Authentication.LoginUserId, logClientErrorRequest.CompanyId, logClientErrorRequest.UserId);
                try
                {
                    var response = await CompanyModel.LogClientErrorAsync(logClientErrorRequest, context);

                    // A null result is treated as the write not having been completed and answered
                    // with 500 "Logging failed", rather than with NotFoundMessage.
                    if (response == null)
                        return this.CreateErrorResponse(HttpStatusCode.InternalServerError, "Logging failed");

                    return Ok(response);
                }
                catch (Exception e)
                {
                    // This switch has no separate BadRequestException case, unlike its neighbours.
                    // Only the cases listed here produce 401 or 400.
                    switch (e)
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
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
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

        /// <summary>
        /// Anonymous sign-in and the place where tokens are issued. The order matters: null check,
        /// lockout check by client address, single sign-on substitution, credential check, lockout
        /// reset, company check, then the token. A locked-out address is stopped before credentials
        /// are looked at, and no token is issued unless the user has at least one company.
        /// </summary>
        [AllowAnonymous]
        [HttpPost]
        [Route("Login")]
        public async Task<IHttpActionResult> Login([FromBody] LoginRequest loginRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                // Records whether the posted login id was replaced with the Windows identity. It
                // is passed to LoginAsync.
                var singleSignOn = false;

                if (loginRequest == null)
                {
                    // The login body holds a password, so the raw text is read with
                    // LogHandler.PasswordFilter before it is logged.
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync(LogHandler.PasswordFilter);
                    await Log.WarnAsync($"LoginRequest is null\r\n{requestString}");
                    return BadRequest("LoginRequest is null");
                }

                // Lockout is keyed by UserHostAddress, the client address as the server sees it.
                // Because this returns before LoginAsync, a locked-out address gets 403 even with
                // correct credentials.
                if (Lockout.LockedOut(HttpContext.Current.Request.UserHostAddress))
                {
                    await Log.WarnAsync("User Locked Out", loginRequest.LoginUserId);
                    return this.CreateErrorResponse(HttpStatusCode.Forbidden, "Locked Out");
                }

                try
                {
                    // The literal "{WindowsIdentity}" asks for single sign-on. If the request was
                    // not Windows-authenticated, the reply is 401 "Single Sign On Failed". That
                    // return comes before LoginAsync and outside the catch, so the lockout counter
                    // is not touched.
                    if
                    (
                        loginRequest.LoginUserId == "{WindowsIdentity}"
                        && !Authentication.Authentication.IsWindowsIdentity
                    )
                    {
                        return this.CreateErrorResponse(HttpStatusCode.Unauthorized, "Single Sign On Failed");
                    }

                    // The two conditions cannot both hold. When Windows authentication is present,
                    // the marker is replaced by the authenticated login id, so LoginAsync and
                    // every later log line see the real account name.
                    if
                    (
                        loginRequest.LoginUserId == "{WindowsIdentity}"
                        && Authentication.Authentication.IsWindowsIdentity
                    )
                    {
                        loginRequest.LoginUserId = Authentication.Authentication.LoginUserId;
                        singleSignOn = true;
                    }

                    // Bad credentials surface as LoginFailedException and a required password
                    // change as MustChangePasswordException. Both are handled in the catch below.
                    var loginResponse = await UserModel.LoginAsync(loginRequest, singleSignOn);

                    // Reached only when LoginAsync returned without throwing. It counts as a
                    // successful credential check for this address even if the user then turns out
                    // to have no companies.
                    Lockout.CorrectPassword(HttpContext.Current.Request.UserHostAddress);

                    // An empty company list gives 409 Conflict after the lockout reset but before
                    // a token is created, so such a user never receives a token.
                    if (loginResponse.UserCompanies.Count == 0)
                    {
                        await Log.WarnAsync("No valid companies for this user", loginRequest.LoginUserId);
                        return this.CreateErrorResponse(HttpStatusCode.Conflict, "No Valid Companies");
                    }

                    // The token is built from User.UserId in the response, not from the posted
                    // login id. After single sign-on, it therefore names the resolved user.
                    loginResponse.Token = Authentication.Authentication.CreateToken(loginResponse.User.UserId);
                    
                    return Ok(loginResponse);
                }
                catch (Exception e)
                {
                    switch (e)
                    {
                        // Failed credentials add to the lockout count for this address. The log
                        // includes the full exception text, while the client only sees "Invalid
                        // Credentials".
                        case LoginFailedException _:
                            Lockout.IncorrectPassword(HttpContext.Current.Request.UserHostAddress);
                            await Log.WarnAsync($"Login failed: {e}", loginRequest.LoginUserId);
                            return this.CreateErrorResponse(HttpStatusCode.Unauthorized, "Invalid Credentials");
                        // 401 whose HttpError body carries a PasswordRequirements entry next to
                        // the message. HttpError is a dictionary, so the initializer adds that
                        // key. This case is neither logged nor counted by Lockout.
                        case MustChangePasswordException invalidPasswordException:
                            return this.CreateErrorResponse(HttpStatusCode.Unauthorized, new HttpError("Must Change Password")
                            {
                                ["PasswordRequirements"] = invalidPasswordException.PasswordRequirements
                            });
                        case SqlException sqlException:
                            // There is no DataAccessContext on this path, so the posted (or
                            // substituted) login id is what identifies the user in the warning.
                            await Log.WarnAsync("SqlException", loginRequest.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
                        default:
                            await Log.WarnAsync("Exception", loginRequest.LoginUserId, e);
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
        /// Does not go through CompanyModel. It opens data access with the context to confirm that
        /// the login can connect, then stores the whole request under a new id through
        /// SessionModel. That id is returned as Context.
        /// </summary>
        [HttpPost]
        [Route("PrepareViewAttachment")]
        public async Task<IHttpActionResult> PrepareViewAttachmentAsync([FromBody] PrepareViewAttachmentRequest prepareViewAttachmentRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                if (prepareViewAttachmentRequest == null)
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"prepareViewAttachmentRequest is null\r\n{requestString}");
                    return BadRequest("prepareViewAttachmentRequest is null");
                }

                var context = new DataAccessContext(Authentication.Authentication.LoginUserId, prepareViewAttachmentRequest.CompanyId, prepareViewAttachmentRequest.UserId);
                try
                {
                    // The using block disposes the data access object on every exit, including the
                    // Ok returned from inside it.
                    using(var dal = await DataAccess.CreateAsync(context))
                    {
                        // If the connection did not come up, control leaves the using block
                        // without saving anything, and the reply is an empty 401.
                        if (dal.Connected)
                        {
                            // The "N" format gives 32 hex digits with no hyphens, for example
                            // 3f2504e04f8911d39a0c0305e82c3301, which is the id the client
                            // receives.
                            var contextId = Guid.NewGuid().ToString("N");
                            // Saved while the data access object is still open, under the new id
                            // together with the login user id.
                            await SessionModel.SaveAsync(contextId, context?.LoginUserId, prepareViewAttachmentRequest);

                            return Ok(new PrepareViewAttachmentResponse { Context = contextId });
                        }
                    }

                    return Unauthorized();
                }
                catch (Exception e)
                {
                    switch (e)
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
                            await Log.WarnAsync($"Bad Request: {e.Message}", context?.LoginUserId);
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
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

        /// <summary>
        /// Saves an attachment described by the body. Whatever the model returns goes back with
        /// 200.
        /// </summary>
        [HttpPost]
        [Route("SaveAttachment")]
        public async Task<IHttpActionResult> SaveAttachmentAsync([FromBody] SaveAttachmentRequest saveAttachmentRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                if (saveAttachmentRequest == null)
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"saveAttachmentRequest is null\r\n{requestString}");
                    return BadRequest("saveAttachmentRequest is null");
                }

                var context = new DataAccessContext(Authentication.Authentication.LoginUserId, saveAttachmentRequest.CompanyId, saveAttachmentRequest.UserId);
                try
                {
                    var response = await CompanyModel.SaveAttachmentAsync(saveAttachmentRequest, context);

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
                            await Log.WarnAsync($"Invalid Company: {context?.CompanyId}", context?.LoginUserId);
                            return BadRequest("Invalid Company");
                        case InvalidUserException _:
                            await Log.WarnAsync($"Invalid User: {context?.UserId}", context?.LoginUserId);
                            return BadRequest("Invalid User");
                        case BadRequestException _:
                            await Log.WarnAsync($"Bad Request: {e.Message}", context?.LoginUserId);
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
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

        /// <summary>
        /// Saves one part of an attachment. There is no response body: a 200 means only that the
        /// model call finished without throwing.
        /// </summary>
        [HttpPost]
        [Route("SaveAttachmentPart")]
        public async Task<IHttpActionResult> SaveAttachmentPartAsync([FromBody] SaveAttachmentPartRequest saveAttachmentPartRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                if (saveAttachmentPartRequest == null)
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"saveAttachmentPartRequest is null\r\n{requestString}");
                    return BadRequest("saveAttachmentPartRequest is null");
                }

                var context = new DataAccessContext(Authentication.Authentication.LoginUserId, saveAttachmentPartRequest.CompanyId, saveAttachmentPartRequest.UserId);
                try
                {
                    await CompanyModel.SaveAttachmentPartAsync(saveAttachmentPartRequest, context);

                    return Ok();
                }
                catch (Exception e)
                {
                    switch (e)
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
                            await Log.WarnAsync($"Bad Request: {e.Message}", context?.LoginUserId);
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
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

        /// <summary>
        /// Saves the user's defaults. As in ChangePassword, the context is built from the login id
        /// alone, so any other fields in the body reach the model only through the request object.
        /// </summary>
        [HttpPost]
        [Route("SaveUserDefaults")]
        public async Task<IHttpActionResult> SaveUserDefaultsAsync([FromBody] SaveUserDefaultsRequest saveUserDefaultsRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                if (saveUserDefaultsRequest == null)
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"saveUserDefaultsRequest is null\r\n{requestString}");
                    return BadRequest("saveUserDefaultsRequest is null");
                }

                var context = new DataAccessContext(Authentication.Authentication.LoginUserId);
                try
                {
                    await UserModel.SaveUserDefaultsAsync(saveUserDefaultsRequest, context);
                    return Ok();
                }
                catch (Exception e)
                {
                    // The Invalid Company and Invalid User warnings print the context's CompanyId
                    // and UserId, which this context never set.
                    switch (e)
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
                            await Log.WarnAsync($"Bad Request: {e.Message}", context?.LoginUserId);
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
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

        /// <summary>
        /// Saves the last-used company. Only CompanyId comes from the body; the context's UserId is
        /// the authenticated login id, so the value is stored against the caller's own login
        /// whatever user the client names.
        /// </summary>
        [HttpPost]
        [Route("UpdateLastUsedCompany")]
        public async Task<IHttpActionResult> UpdateLastUsedCompanyAsync([FromBody] UpdateLastUsedCompanyRequest updateLastUsedCompanyRequest)
        {
            Log.WriteTrace("Start");
            try
            {
                if (updateLastUsedCompanyRequest == null)
                {
                    var requestString = await HttpContext.Current.Request.ReadAllRawAsync();
                    await Log.WarnAsync($"UpdateLastUsedCompanyRequest is null\r\n{requestString}");
                    return BadRequest("UpdateLastUsedCompanyRequest is null");
                }

                // The login id is passed twice, once as the login and once as the user, which
                // gives the model a consistent user for this call.
                var context = new DataAccessContext(Authentication.Authentication.LoginUserId, updateLastUsedCompanyRequest.CompanyId, Authentication.Authentication.LoginUserId);
                try
                {
                    // The model gets only the context, so the company to record is the posted
                    // CompanyId held there.
                    await UserModel.SaveLastUsedCompanyAsync(context);

                    return Ok();
                }
                catch (Exception e)
                {
                    switch (e)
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
                            await Log.WarnAsync($"Bad Request: {e.Message}", context?.LoginUserId);
                            return BadRequest(e.Message);
                        case SqlException sqlException:
                            await Log.WarnAsync("SqlException", context?.LoginUserId, e);
                            return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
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
    }
}
