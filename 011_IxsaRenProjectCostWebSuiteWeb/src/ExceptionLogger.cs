/*
 * Plugged into Web API's exception logging, this writes each such exception as a warning, with the
 * request's method and URI and the signed-in user.
 */
namespace IxsaRen.ProjectCost.WebSuite.Web
{
    using System.Threading;
    using System.Threading.Tasks;
    using System.Web.Http.ExceptionHandling;

    /// <summary>
    /// Logs the exceptions that no Web API controller handled.
    /// </summary>
    internal class ExceptionLogger : System.Web.Http.ExceptionHandling.ExceptionLogger
    {
        public override Task LogAsync(ExceptionLoggerContext context, CancellationToken cancellationToken)
        {
            // Request may be null, so both parts use ?. and come out empty rather than throwing
            // inside the logger.
            return Web.Log.WarnAsync($"Unhandled exception: {context.Request?.Method} {context.Request?.RequestUri}", Authentication.LoginUserId, context.Exception);
        }
    }
}
