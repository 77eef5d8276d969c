using System;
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
