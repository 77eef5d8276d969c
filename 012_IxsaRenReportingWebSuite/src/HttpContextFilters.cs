/*
 * Treats a request as local when its remote address equals the server's own local address or is a
 * loopback address; Startup uses this to keep the trace page local.
 */
using Microsoft.AspNetCore.Http;
using System.Net;

namespace IxsaRen.Reporting.WebSuite
{
    public static class HttpContextFilters
    {
        public static bool IsLocalRequest(HttpContext context)
        {
            if (context.Connection.RemoteIpAddress.Equals(context.Connection.LocalIpAddress))
            {
                return true;
            }

            if (IPAddress.IsLoopback(context.Connection.RemoteIpAddress))
            {
                return true;
            }

            return false;
        }
    }
}
