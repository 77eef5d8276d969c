/*
 * Exposes seven POST endpoints under api/Approval, for callers in the ProjectCostUser role, that
 * read approval, invoice, rejection and transaction data, initialize data and update transactions
 * by delegating each to ApprovalModel. Every action runs the same sequence: write a start trace,
 * answer a null body with 400 after logging the raw request text, build a DataAccessContext from
 * the authenticated login user id and the body's company id, await one model call, and map any
 * exception to an HTTP result through an ordered type switch. The outer finally writes an end
 * trace on every path, including the early null-body return. The controller keeps no state between
 * calls; each action reads the current user from Authentication.LoginUserId and the raw request
 * from HttpContext.Current.
 */
using System;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V1;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V1.Approval;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.ProjectCost.WebSuite.Web.Models.Approval;
using Request = IxsaRen.ProjectCost.WebSuite.DataContracts.V1.Request;

namespace IxsaRen.ProjectCost.WebSuite.Web.Controllers
{
	/// <summary>
	/// Web API's authorization filter rejects callers that are not authenticated or not in the
	/// ProjectCostUser role before any action below runs, so the actions can read
	/// Authentication.LoginUserId without checking for an anonymous caller.
	/// </summary>
	[Authorize(Roles = "ProjectCostUser")]
	[RoutePrefix("api/Approval")]
	public class ApprovalV1Controller : ApiController
	{
		/// <summary>
		/// Lists items for the body's company using the model's approval query; only CompanyId is
		/// read from the request body.
		/// </summary>
		[HttpPost]
		[Route("GetApprovalData")]
		public async Task<IHttpActionResult> GetApprovalDataAsync(Request request)
		{
			// The outer try has only a finally, so the End trace is written whether the action
			// returns early, returns from a catch case or throws.
			try
			{
				Log.WriteTrace("Start", nameof(GetApprovalDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 25);
				// Web API model binding yields null when the body is empty or cannot be
				// deserialized into Request, so this is the only body validation the action
				// performs itself.
				if (request == null)
				{
					// The raw request text is read so the warning records what the client actually
					// sent, since the bound object gives nothing to log.
					var sRequestInfo = await HttpContext.Current.Request.ReadAllRawAsync();
					await Log.WarnAsync($"getApprovalDataRequest is null\r\n{sRequestInfo}", null, null, nameof(GetApprovalDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 29);
					// Returns 400 before any context is built, so no model call or database work
					// happens for a missing body.
					return BadRequest("getApprovalDataRequest is null");
				}


				// Authentication.LoginUserId fills both the first and third constructor arguments,
				// so no user identity comes from the body; CompanyId is the only client-supplied
				// value in the context.
				var uContext = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);
				// The inner try starts after the context exists so every catch case can log its
				// LoginUserId, CompanyId or UserId; an exception thrown by the constructor above
				// is not mapped here and leaves the action after the End trace.
				try
				{
					// WorkflowStatus.Submitted selects items awaiting approval. GetReviewApprovedData
					// calls the same model method with Approved, so both endpoints share one
					// result shape.
					var uResponse = await ApprovalModel.GetApprovalDataAsync(WorkflowStatus.Submitted, uContext);
					return Ok(uResponse);
				}
				catch (Exception e)
				{
					// Cases are tested top to bottom and the first matching type wins, so a base
					// type placed earlier would hide the cases after it; default takes anything
					// not listed.
					switch (e)
					{
						// A failed database login is logged without the exception object and
						// reported as 401 rather than 500, so the client sees an authentication
						// failure.
						case LoginFailedException _:
							await Log.WarnAsync($"Database connection failed", uContext?.LoginUserId, null, nameof(GetApprovalDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 45);
							// Unauthorized() with no arguments sends 401 with no authentication
							// challenge header.
							return Unauthorized();
						// The rejected company id goes only to the log; the client gets the fixed
						// text "Invalid Company".
						case InvalidCompanyException _:
							await Log.WarnAsync($"Invalid Company: {uContext?.CompanyId}", uContext?.LoginUserId, null, nameof(GetApprovalDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 49);
							return BadRequest("Invalid Company");
						// UserId is logged here, while other cases log LoginUserId; both come from
						// the same authenticated value set when the context was built.
						case InvalidUserException _:
							await Log.WarnAsync($"Invalid User: {uContext?.UserId}", uContext?.LoginUserId, null, nameof(GetApprovalDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 53);
							return BadRequest("Invalid User");
						// Unlike the company and user cases, this one sends the exception's own
						// message to the client, so that message text becomes part of the API
						// response.
						case BadRequestException _:
							await Log.WarnAsync($"Bad Request: {e.Message}", uContext?.LoginUserId, null, nameof(GetApprovalDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 57);
							return BadRequest(e.Message);
						// The full exception goes to the log, but the client only receives text
						// that SqlErrors produces from the error Number, so raw SQL Server
						// messages do not reach the response.
						case SqlException sqlException:
							await Log.WarnAsync("SqlException", uContext?.LoginUserId, e, nameof(GetApprovalDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 61);
							// CreateErrorResponse is a controller extension used here to attach a
							// 500 status and message; the Number passed in is the SQL Server error
							// number SqlException reports.
							return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
						default:
							// Any other exception is logged with its stack and answered with 500
							// carrying e.Message.
							await Log.WarnAsync($"Exception", uContext?.LoginUserId, e, nameof(GetApprovalDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 65);
							return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
					}
				}
			}
			finally
			{
				// Runs after any return value has been produced, so the End trace follows the Warn
				// entries written in the catch cases.
				Log.WriteTrace("End", nameof(GetApprovalDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 72);
			}
		}

		/// <summary>
		/// Returns invoice data for the body's company; unlike the approval endpoints, the model
		/// call takes no status, only the context.
		/// </summary>
		[HttpPost]
		[Route("GetInvoiceData")]
		public async Task<IHttpActionResult> GetInvoiceDataAsync(Request request)
		{
			try
			{
				Log.WriteTrace("Start", nameof(GetInvoiceDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 82);
				// Same null-body handling as GetApprovalDataAsync, with its own message text so
				// log entries name this endpoint.
				if (request == null)
				{
					var sRequestInfo = await HttpContext.Current.Request.ReadAllRawAsync();
					await Log.WarnAsync($"getInvoiceDataRequest is null\r\n{sRequestInfo}", null, null, nameof(GetInvoiceDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 86);
					return BadRequest("getInvoiceDataRequest is null");
				}


				// The context is built the same way as in every action, so company scoping and
				// user identity match across endpoints.
				var uContext = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);
				try
				{
					// The model's result is returned as the 200 body unchanged; no filtering or
					// shaping happens in the controller.
					var uResponse = await ApprovalModel.GetInvoiceDataAsync(uContext);
					return Ok(uResponse);
				}
				catch (Exception e)
				{
					// The same ordered mapping as GetApprovalDataAsync; a change to status codes
					// or messages must be repeated in each action, because each holds its own
					// copy.
					switch (e)
					{
						case LoginFailedException _:
							await Log.WarnAsync($"Database connection failed", uContext?.LoginUserId, null, nameof(GetInvoiceDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 102);
							return Unauthorized();
						case InvalidCompanyException _:
							await Log.WarnAsync($"Invalid Company: {uContext?.CompanyId}", uContext?.LoginUserId, null, nameof(GetInvoiceDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 106);
							return BadRequest("Invalid Company");
						case InvalidUserException _:
							await Log.WarnAsync($"Invalid User: {uContext?.UserId}", uContext?.LoginUserId, null, nameof(GetInvoiceDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 110);
							return BadRequest("Invalid User");
						case BadRequestException _:
							await Log.WarnAsync($"Bad Request: {e.Message}", uContext?.LoginUserId, null, nameof(GetInvoiceDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 114);
							return BadRequest(e.Message);
						case SqlException sqlException:
							await Log.WarnAsync("SqlException", uContext?.LoginUserId, e, nameof(GetInvoiceDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 118);
							return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
						default:
							await Log.WarnAsync($"Exception", uContext?.LoginUserId, e, nameof(GetInvoiceDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 122);
							return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
					}
				}
			}
			finally
			{
				Log.WriteTrace("End", nameof(GetInvoiceDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 129);
			}
		}

		/// <summary>
		/// Returns rejection data for the body's company, passing only the context to the model.
		/// </summary>
		[HttpPost]
		[Route("GetRejectionsData")]
		public async Task<IHttpActionResult> GetRejectionsDataAsync(Request request)
		{
			try
			{
				Log.WriteTrace("Start", nameof(GetRejectionsDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 139);
				if (request == null)
				{
					var sRequestInfo = await HttpContext.Current.Request.ReadAllRawAsync();
					await Log.WarnAsync($"getRejectionsDataRequest is null\r\n{sRequestInfo}", null, null, nameof(GetRejectionsDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 143);
					return BadRequest("getRejectionsDataRequest is null");
				}


				var uContext = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);
				try
				{
					// Any exception the model raises is handled by the switch below, so a failure
					// here never escapes as an unmapped 500 from the framework.
					var uResponse = await ApprovalModel.GetRejectionsDataAsync(uContext);
					return Ok(uResponse);
				}
				catch (Exception e)
				{
					// Identical mapping to the other actions: login failure gives 401, company,
					// user and bad-request cases give 400, and SQL and other errors give 500.
					switch (e)
					{
						case LoginFailedException _:
							await Log.WarnAsync($"Database connection failed", uContext?.LoginUserId, null, nameof(GetRejectionsDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 159);
							return Unauthorized();
						case InvalidCompanyException _:
							await Log.WarnAsync($"Invalid Company: {uContext?.CompanyId}", uContext?.LoginUserId, null, nameof(GetRejectionsDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 163);
							return BadRequest("Invalid Company");
						case InvalidUserException _:
							await Log.WarnAsync($"Invalid User: {uContext?.UserId}", uContext?.LoginUserId, null, nameof(GetRejectionsDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 167);
							return BadRequest("Invalid User");
						case BadRequestException _:
							await Log.WarnAsync($"Bad Request: {e.Message}", uContext?.LoginUserId, null, nameof(GetRejectionsDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 171);
							return BadRequest(e.Message);
						case SqlException sqlException:
							await Log.WarnAsync("SqlException", uContext?.LoginUserId, e, nameof(GetRejectionsDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 175);
							return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
						default:
							await Log.WarnAsync($"Exception", uContext?.LoginUserId, e, nameof(GetRejectionsDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 179);
							return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
					}
				}
			}
			finally
			{
				Log.WriteTrace("End", nameof(GetRejectionsDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 186);
			}
		}

		/// <summary>
		/// Calls the same model method as GetApprovalDataAsync with the Approved status instead of
		/// Submitted, so both routes return the same response shape over different workflow states.
		/// </summary>
		[HttpPost]
		[Route("GetReviewApprovedData")]
		public async Task<IHttpActionResult> GetReviewApprovedDataAsync(Request request)
		{
			try
			{
				Log.WriteTrace("Start", nameof(GetReviewApprovedDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 196);
				if (request == null)
				{
					var sRequestInfo = await HttpContext.Current.Request.ReadAllRawAsync();
					await Log.WarnAsync($"getReviewApprovedDataRequest is null\r\n{sRequestInfo}", null, null, nameof(GetReviewApprovedDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 200);
					return BadRequest("getReviewApprovedDataRequest is null");
				}


				var uContext = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);
				try
				{
					// Changing this status value changes which items the route returns without
					// touching the model.
					var uResponse = await ApprovalModel.GetApprovalDataAsync(WorkflowStatus.Approved, uContext);
					return Ok(uResponse);
				}
				catch (Exception e)
				{
					switch (e)
					{
						case LoginFailedException _:
							await Log.WarnAsync($"Database connection failed", uContext?.LoginUserId, null, nameof(GetReviewApprovedDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 216);
							return Unauthorized();
						case InvalidCompanyException _:
							await Log.WarnAsync($"Invalid Company: {uContext?.CompanyId}", uContext?.LoginUserId, null, nameof(GetReviewApprovedDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 220);
							return BadRequest("Invalid Company");
						case InvalidUserException _:
							await Log.WarnAsync($"Invalid User: {uContext?.UserId}", uContext?.LoginUserId, null, nameof(GetReviewApprovedDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 224);
							return BadRequest("Invalid User");
						case BadRequestException _:
							await Log.WarnAsync($"Bad Request: {e.Message}", uContext?.LoginUserId, null, nameof(GetReviewApprovedDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 228);
							return BadRequest(e.Message);
						case SqlException sqlException:
							await Log.WarnAsync("SqlException", uContext?.LoginUserId, e, nameof(GetReviewApprovedDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 232);
							return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
						default:
							await Log.WarnAsync($"Exception", uContext?.LoginUserId, e, nameof(GetReviewApprovedDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 236);
							return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
					}
				}
			}
			finally
			{
				Log.WriteTrace("End", nameof(GetReviewApprovedDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 243);
			}
		}

		/// <summary>
		/// Takes a GetTransactionsRequest rather than the plain Request, adding the selection mode
		/// and parent number on top of the company id.
		/// </summary>
		[HttpPost]
		[Route("GetTransactions")]
		public async Task<IHttpActionResult> GetTransactionsAsync(GetTransactionsRequest request)
		{
			try
			{
				Log.WriteTrace("Start", nameof(GetTransactionsAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 253);
				// A body missing GetTransactionsBy or ParentNumber still binds to a non-null
				// object, so this check catches only an absent or undeserializable body.
				if (request == null)
				{
					var sRequestInfo = await HttpContext.Current.Request.ReadAllRawAsync();
					await Log.WarnAsync($"getTransactionsRequest is null\r\n{sRequestInfo}", null, null, nameof(GetTransactionsAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 257);
					return BadRequest("getTransactionsRequest is null");
				}


				// CompanyId is read from the GetTransactionsRequest body here, in the same way the
				// other actions read it from Request.
				var uContext = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);
				try
				{
					// GetTransactionsBy and ParentNumber are passed to the model unchecked; a
					// BadRequestException the model raises for them becomes a 400 carrying its
					// message.
					var uResponse = await ApprovalModel.GetTransactionsAsync(request.GetTransactionsBy, request.ParentNumber, uContext);
					return Ok(uResponse);
				}
				catch (Exception e)
				{
					// The same ordered exception mapping applies to the transaction query as to
					// the other endpoints.
					switch (e)
					{
						case LoginFailedException _:
							await Log.WarnAsync($"Database connection failed", uContext?.LoginUserId, null, nameof(GetTransactionsAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 273);
							return Unauthorized();
						case InvalidCompanyException _:
							await Log.WarnAsync($"Invalid Company: {uContext?.CompanyId}", uContext?.LoginUserId, null, nameof(GetTransactionsAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 277);
							return BadRequest("Invalid Company");
						case InvalidUserException _:
							await Log.WarnAsync($"Invalid User: {uContext?.UserId}", uContext?.LoginUserId, null, nameof(GetTransactionsAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 281);
							return BadRequest("Invalid User");
						case BadRequestException _:
							await Log.WarnAsync($"Bad Request: {e.Message}", uContext?.LoginUserId, null, nameof(GetTransactionsAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 285);
							return BadRequest(e.Message);
						case SqlException sqlException:
							await Log.WarnAsync("SqlException", uContext?.LoginUserId, e, nameof(GetTransactionsAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 289);
							return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
						default:
							await Log.WarnAsync($"Exception", uContext?.LoginUserId, e, nameof(GetTransactionsAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 293);
							return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
					}
				}
			}
			finally
			{
				Log.WriteTrace("End", nameof(GetTransactionsAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 300);
			}
		}

		/// <summary>
		/// Asks the model to prepare data for the body's company and reports success with no
		/// response body.
		/// </summary>
		[HttpPost]
		[Route("InitializeData")]
		public async Task<IHttpActionResult> InitializeDataAsync(Request request)
		{
			try
			{
				Log.WriteTrace("Start", nameof(InitializeDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 310);
				if (request == null)
				{
					var sRequestInfo = await HttpContext.Current.Request.ReadAllRawAsync();
					await Log.WarnAsync($"initializeDataRequest is null\r\n{sRequestInfo}", null, null, nameof(InitializeDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 314);
					return BadRequest("initializeDataRequest is null");
				}


				var uContext = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);
				try
				{
					// The call is awaited only for completion; there is no result to return.
					await ApprovalModel.InitializeDataAsync(uContext);
					// Ok() with no argument sends 200 with an empty body, so the client learns
					// only that the call finished without an exception.
					return Ok();
				}
				catch (Exception e)
				{
					// A failure during initialization is mapped the same way as a read failure, so
					// the client cannot tell from the status alone which step failed.
					switch (e)
					{
						case LoginFailedException _:
							await Log.WarnAsync($"Database connection failed", uContext?.LoginUserId, null, nameof(InitializeDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 330);
							return Unauthorized();
						case InvalidCompanyException _:
							await Log.WarnAsync($"Invalid Company: {uContext?.CompanyId}", uContext?.LoginUserId, null, nameof(InitializeDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 334);
							return BadRequest("Invalid Company");
						case InvalidUserException _:
							await Log.WarnAsync($"Invalid User: {uContext?.UserId}", uContext?.LoginUserId, null, nameof(InitializeDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 338);
							return BadRequest("Invalid User");
						case BadRequestException _:
							await Log.WarnAsync($"Bad Request: {e.Message}", uContext?.LoginUserId, null, nameof(InitializeDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 342);
							return BadRequest(e.Message);
						case SqlException sqlException:
							await Log.WarnAsync("SqlException", uContext?.LoginUserId, e, nameof(InitializeDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 346);
							return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
						default:
							await Log.WarnAsync($"Exception", uContext?.LoginUserId, e, nameof(InitializeDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 350);
							return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
					}
				}
			}
			finally
			{
				Log.WriteTrace("End", nameof(InitializeDataAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 357);
			}
		}

		/// <summary>
		/// Saves the body's transactions for its company and returns whatever result the model
		/// produces for the update.
		/// </summary>
		[HttpPost]
		[Route("UpdateTransactions")]
		public async Task<IHttpActionResult> UpdateTransactionsAsync(SaveTransactionsRequest request)
		{
			try
			{
				Log.WriteTrace("Start", nameof(UpdateTransactionsAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 367);
				// The log and error text name saveTransactionsRequest, after the parameter type,
				// while the route is UpdateTransactions; keep this in mind when searching logs for
				// this endpoint.
				if (request == null)
				{
					var sRequestInfo = await HttpContext.Current.Request.ReadAllRawAsync();
					await Log.WarnAsync($"saveTransactionsRequest is null\r\n{sRequestInfo}", null, null, nameof(UpdateTransactionsAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 371);
					return BadRequest("saveTransactionsRequest is null");
				}


				// Only CompanyId from the body feeds the context; the transactions themselves go
				// to the model as a separate argument.
				var uContext = new DataAccessContext(Authentication.LoginUserId, request.CompanyId, Authentication.LoginUserId);
				try
				{
					// request.Transactions is passed through as received, so a null or empty list
					// is left for the model to handle.
					var uResponse = await ApprovalModel.UpdateTransactionsAsync(request.Transactions, uContext);
					return Ok(uResponse);
				}
				catch (Exception e)
				{
					// A SqlException raised while saving produces a 500 with the mapped message,
					// just as one raised by the read endpoints does.
					switch (e)
					{
						case LoginFailedException _:
							await Log.WarnAsync($"Database connection failed", uContext?.LoginUserId, null, nameof(UpdateTransactionsAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 387);
							return Unauthorized();
						case InvalidCompanyException _:
							await Log.WarnAsync($"Invalid Company: {uContext?.CompanyId}", uContext?.LoginUserId, null, nameof(UpdateTransactionsAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 391);
							return BadRequest("Invalid Company");
						case InvalidUserException _:
							await Log.WarnAsync($"Invalid User: {uContext?.UserId}", uContext?.LoginUserId, null, nameof(UpdateTransactionsAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 395);
							return BadRequest("Invalid User");
						case BadRequestException _:
							await Log.WarnAsync($"Bad Request: {e.Message}", uContext?.LoginUserId, null, nameof(UpdateTransactionsAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 399);
							return BadRequest(e.Message);
						case SqlException sqlException:
							await Log.WarnAsync("SqlException", uContext?.LoginUserId, e, nameof(UpdateTransactionsAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 403);
							return this.CreateErrorResponse(HttpStatusCode.InternalServerError, $"SqlException: {SqlErrors.GetMessage(sqlException.Number)}");
						default:
							await Log.WarnAsync($"Exception", uContext?.LoginUserId, e, nameof(UpdateTransactionsAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 407);
							return this.CreateErrorResponse(HttpStatusCode.InternalServerError, e.Message);
					}
				}
			}
			finally
			{
				// Closes the Start trace written at the top of this action, on every path.
				Log.WriteTrace("End", nameof(UpdateTransactionsAsync), @"C:\Workspace\Projects\Web Suite API (Angular)\Web\Controllers\ApprovalV1Controller.cs", 414);
			}
		}
	}
}
