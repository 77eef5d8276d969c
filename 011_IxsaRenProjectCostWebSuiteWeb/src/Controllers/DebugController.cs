/*
 * Exposes two debug POST endpoints under api/v2/debug that update one user row in table pc01400:
 * one stores a hashed password, the other sets the must-change-password flag. Both trace Start,
 * return 403 when DebugControllerEnabled is off, run a parameterized update through DataAccess,
 * and return 200 OK. Any exception becomes a 500 carrying its message.
 */
using IxsaRen.Common;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System;
using System.Data.SqlClient;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;

namespace IxsaRen.ProjectCost.WebSuite.Web.Controllers
{
    /// <summary>
    /// This controller provides debugging related end-points.
    /// </summary>
    [Authorize(Roles = "ProjectCostUser")]
    [RoutePrefix("api/v2/debug")]
    public class DebugController : ApiController
    {
        /// <summary>
        /// userId and password are simple types, so Web API binds them from the query string by
        /// default.
        /// </summary>
        [HttpPost,
            Route("set-user-password")]
        public async Task<IHttpActionResult> SetUserPassword(string userId,
            string password)
        {
            try
            {
                Log.WriteTrace("Start");

                // Fail immediately if the controller is not enabled.
                if (!DataAccess.AppSettings.DebugControllerEnabled)
                {
                    // Send a 403 Forbidden response.
                    return StatusCode(HttpStatusCode.Forbidden);
                }

                // ConfigureAwait(false) lets the rest of the method run without the request
                // context, and the using block disposes the data access object on every exit path.
                using (var dataAccess = await DataAccess.CreateAsync().ConfigureAwait(continueOnCapturedContext: false))
                {
                    using (var command = dataAccess.CreateSqlCommand(@"update pc01400 set zUserPassword = @UserPassword where zUserID = @UserID;"))
                    {
                        // Add parameters to the command.
                        command.AddString("@UserID", 15, userId);
                        // The column receives the result of DataAccess.HashPassword, never the
                        // plain text, sent as a string parameter of size 100.
                        command.AddString("@UserPassword", 100, DataAccess.HashPassword(password));

                        // The affected-row count is discarded, so an unknown userId still gets Ok.
                        await command.ExecuteNonQueryAsync();

                        return Ok();
                    }
                }
            }
            catch (Exception ex)
            {
                // This catches failures from the settings read, connection and command alike, and
                // returns the exception message with a 500.
                return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            finally
            {
                // The finally block also runs after the early 403 return, so every Start trace has
                // a matching End.
                Log.WriteTrace("End");
            }
        }

        /// <summary>
        /// AllowAnonymous overrides the class-level Authorize, so only the DebugControllerEnabled
        /// check gates this endpoint.
        /// </summary>
        [AllowAnonymous,
            HttpPost,
            Route("set-must-change-password")]
        public async Task<IHttpActionResult> SetMustChangePassword(string userId,
            bool mustChangePassword)
        {
            try
            {
                Log.WriteTrace("Start");

                // Fail immediately if the controller is not enabled.
                if (!DataAccess.AppSettings.DebugControllerEnabled)
                {
                    // Send a 403 Forbidden response.
                    return StatusCode(HttpStatusCode.Forbidden);
                }

                using (var dataAccess = await DataAccess.CreateAsync().ConfigureAwait(continueOnCapturedContext: false))
                {
                    using (var command = dataAccess.CreateSqlCommand(@"update pc01400 set zMustChangePassword = @MustChangePassword where zUserID = @UserID;"))
                    {
                        // Add parameters to the command.
                        command.AddString("@UserID", 15, userId);
                        command.AddBoolean("@MustChangePassword", mustChangePassword);

                        await command.ExecuteNonQueryAsync();

                        return Ok();
                    }
                }
            }
            catch (Exception ex)
            {
                return this.CreateErrorResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            finally
            {
                Log.WriteTrace("End");
            }
        }
    }
}
