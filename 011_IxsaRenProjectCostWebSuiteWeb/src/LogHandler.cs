namespace IxsaRen.ProjectCost.WebSuite.Web
{
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

    /// <summary>
    /// Writes each Web API request and its response to the trace when the ServiceLogEnabled
    /// setting is on.
    /// </summary>
    internal class LogHandler : DelegatingHandler
    {
        /// <summary>Blanks password values ("password": "...") in a logged request body.</summary>
        internal static readonly System.Func<string, string> PasswordFilter = text => text == null ? null
            : System.Text.RegularExpressions.Regex.Replace(text, "(\"[A-Za-z]*[Pp]assword\"\\s*:\\s*)\"(?:[^\"\\\\]|\\\\.)*\"", "$1\"********\"");

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (!DataAccess.AppSettings.ServiceLogEnabled)
            {
                return await base.SendAsync(request, cancellationToken);
            }

            Log.WriteTrace($"{request.Method} {request.RequestUri} ({Authentication.LoginUserId})");
            var response = await base.SendAsync(request, cancellationToken);
            Log.WriteTrace($"{(int)response.StatusCode} {request.RequestUri}\r\n{await response.ReadAllRawAsync()}");
            return response;
        }
    }
}
