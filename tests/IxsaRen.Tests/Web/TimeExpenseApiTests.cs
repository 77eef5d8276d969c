/*
 * Calls the time and expense controller directly after signing a user in. The sign-in sends a
 * bearer token from Authentication.CreateToken through the Authentication message handler, on a
 * hand-made HttpContext. The test makes that context current again before it creates the
 * controller. With no database, the month summary call is expected to end as an
 * UnauthorizedResult.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http.Results;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense;
using IxsaRen.ProjectCost.WebSuite.Web;
using IxsaRen.ProjectCost.WebSuite.Web.Controllers;
using Xunit;

namespace IxsaRen.Tests.Web
{
    /// <summary>The time and expense Web API (api/v2/time-expense) as a signed-in user calls it.</summary>
    public class TimeExpenseApiTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test. The paths are
        /// set only when absent, which keeps any value another test class has already placed in the
        /// shared domain.
        /// </summary>
        public TimeExpenseApiTests()
        {
            // The web configuration needs an application path; WebSuiteServerTests' site folder
            // sets one of its own, which is left as it is.
            if (AppDomain.CurrentDomain.GetData(".appPath") == null)
            {
                AppDomain.CurrentDomain.SetData(".appPath", Path.GetTempPath());
                AppDomain.CurrentDomain.SetData(".appVPath", "/");
            }
        }

        [Fact]
        public async Task MonthSummary_WithoutTheDatabase_AnswersAsAFailedDatabaseLogin()
        {
            // HttpContext.Current set inside an async method does not flow back to its caller.
            HttpContext.Current = await SignInAsync("USER1");
            var controller = new TimeExpenseV2Controller();

            var result = await controller.GetMonthSummaryAsync(new GetMonthSummaryRequest { CompanyId = "TWO", UserId = "USER1", StartDate = new DateTime(2018, 4, 1), EndDate = new DateTime(2018, 4, 30) });

            Assert.IsType<UnauthorizedResult>(result);
        }

        private static async Task<HttpContext> SignInAsync(string loginUserId)
        {
            // The request URL matches the API route that the token is sent to.
            var context = new HttpContext(new HttpRequest("", "http://127.0.0.1/api/v2/time-expense/get-month-summary", ""), new HttpResponse(TextWriter.Null));
            // Set before sending so the handler works on this context; the caller sets it again
            // after its await.
            HttpContext.Current = context;
            // AnswerOk as the inner handler ends the pipeline with 200 OK, so only
            // Authentication's own work on the request matters, and the response is discarded.
            using (var invoker = new HttpMessageInvoker(new Authentication { InnerHandler = new AnswerOk() }))
            {
                var request = new HttpRequestMessage(HttpMethod.Post, "http://127.0.0.1/api/v2/time-expense/get-month-summary");
                request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", Authentication.CreateToken(loginUserId));
                await invoker.SendAsync(request, CancellationToken.None);
            }

            // Returned so the caller can make it current again in its own flow.
            return context;
        }

        private class AnswerOk : HttpMessageHandler
        {
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
                Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK));
        }
    }
}
