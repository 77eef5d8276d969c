using System;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Web;
using System.Web.Http;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    /// <summary>
    /// The application class of Global.asax: registers the Web API routes at start-up.
    /// </summary>
    public class Global : HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
        }

        /// <summary>
        /// The controllers read HttpContext.Current after their awaits, which ASP.NET's request
        /// synchronization context allows. Mono's ASP.NET has none, and keeps the current context
        /// in the call context slot "c", which does not follow an await; put in the logical call
        /// context, it does.
        /// </summary>
        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            if (SynchronizationContext.Current?.GetType().Name != "AspNetSynchronizationContext")
            {
                CallContext.LogicalSetData("c", Context);
            }
        }

        protected void Application_EndRequest(object sender, EventArgs e)
        {
            if (SynchronizationContext.Current?.GetType().Name != "AspNetSynchronizationContext")
            {
                CallContext.FreeNamedDataSlot("c");
            }
        }
    }
}

namespace ASP
{
    /// <summary>
    /// The compiled form of Global.asax, as the pages of 001 and 003 name it.
    /// </summary>
    public class global_asax : IxsaRen.ProjectCost.WebSuite.Web.Global
    {
    }
}
