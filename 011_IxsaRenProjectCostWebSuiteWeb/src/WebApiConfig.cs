/*
 * Sets up Web API at startup: attribute routes, a replacement exception logger, the authentication
 * and logging message handlers, a catch-all route for unknown api URLs, JSON-only formatting, and
 * verbose diagnostics tracing when a non-default trace listener exists.
 */
using System.Diagnostics;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Tracing;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API configuration and services
            config.MapHttpAttributeRoutes();

            config.Services.Replace(typeof(System.Web.Http.ExceptionHandling.IExceptionLogger), new ExceptionLogger());

            // Handlers run in the order added, so Authentication sets the user before LogHandler
            // sees the request.
            config.MessageHandlers.Add(new Authentication());
            config.MessageHandlers.Add(new LogHandler());

            // Registered after the attribute routes, so any other api URL is sent to the Error
            // controller's 404 action.
            config.Routes.MapHttpRoute("DefaultCatchall", "api/{*url}", new { controller = "Error", action = "404" });

            config.Formatters.Remove(config.Formatters.XmlFormatter);

            // Tracing is turned on only when some listener besides the default one is registered.
            if (Trace.Listeners.OfType<TraceListener>().Any(x => x.GetType() != typeof(DefaultTraceListener)))
            {
                var tracer = config.EnableSystemDiagnosticsTracing();
                tracer.IsVerbose = true;
                tracer.MinimumLevel = System.Web.Http.Tracing.TraceLevel.Info;
            }

            config.Formatters.JsonFormatter.SerializerSettings.Formatting = Newtonsoft.Json.Formatting.None;

            config.IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Default;
        }
    }
}
