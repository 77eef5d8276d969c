/*
 * Answers requests in any of five verbs routed to the "404" action with a logged warning and a 404
 * response whose body carries an error message.
 */
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace IxsaRen.ProjectCost.WebSuite.Web.Controllers
{
    /// <summary>
    /// Lets unauthenticated callers reach this controller, so authorization filters don't replace
    /// the 404 reply.
    /// </summary>
    [AllowAnonymous]
    public class ErrorController : ApiController
    {
        [ActionName("404"), HttpGet, HttpPost, HttpPut, HttpPatch, HttpDelete]
        public IHttpActionResult Status404()
        {
            Log.WarnTrace("Endpoint not found");

            // Disable IIS error handling for this one...

            HttpContext.Current.Response.TrySkipIisCustomErrors = true;

            HttpResponseMessage message = Request.CreateErrorResponse(
                HttpStatusCode.NotFound,
                "Endpoint not found"
            );

            return ResponseMessage(message);
        }
    }
}
