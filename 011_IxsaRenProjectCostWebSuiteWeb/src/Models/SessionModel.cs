namespace IxsaRen.ProjectCost.WebSuite.Web.Models
{
    using System;
    using System.Threading.Tasks;
    using System.Web;
    using System.Web.Caching;

    /// <summary>
    /// Keeps a prepared request (an attachment to view, a report to run) under a one-time context
    /// id, for the page that the client then opens with ?Context=&lt;id&gt;.
    /// </summary>
    public static class SessionModel
    {
        private static readonly TimeSpan Lifetime = TimeSpan.FromMinutes(20);

        public static Task SaveAsync(string contextId, string loginUserId, object request)
        {
            HttpRuntime.Cache.Insert("SessionModel." + contextId, Tuple.Create(loginUserId, request), null, Cache.NoAbsoluteExpiration, Lifetime);
            return Task.CompletedTask;
        }

        /// <summary>The login user id and the request kept under the context id; null once it has expired.</summary>
        public static Task<Tuple<string, object>> GetAsync(string contextId)
        {
            return Task.FromResult(HttpRuntime.Cache.Get("SessionModel." + contextId) as Tuple<string, object>);
        }
    }
}
