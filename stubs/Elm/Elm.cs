// Stand-in for Microsoft.AspNetCore.Diagnostics.Elm, which no registry serves: keeps the log
// entries that pass ElmOptions.Filter and shows them as a page at ElmOptions.Path. Only the members
// that 009 and 012 Startup call (AddElm, UseElmPage, UseElmCapture, ElmOptions.Filter/Path).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Microsoft.AspNetCore.Diagnostics.Elm
{
    public class ElmOptions
    {
        /// <summary>Which entries (logger name, level) are kept; all when null.</summary>
        public Func<string, LogLevel, bool> Filter { get; set; }

        /// <summary>Where the page is shown.</summary>
        public PathString Path { get; set; } = "/Elm";
    }

    public class ElmEntry
    {
        public DateTimeOffset Time { get; set; }
        public string Name { get; set; }
        public LogLevel Level { get; set; }
        public string Message { get; set; }
        public Exception Exception { get; set; }
    }

    /// <summary>The kept entries, shared by the logger and the page.</summary>
    public class ElmStore
    {
        private readonly List<ElmEntry> entries = new List<ElmEntry>();

        public void Add(ElmEntry entry)
        {
            lock (entries) entries.Add(entry);
        }

        public IList<ElmEntry> GetEntries()
        {
            lock (entries) return entries.ToList();
        }
    }

    [ProviderAlias("Elm")]
    public class ElmLoggerProvider : ILoggerProvider
    {
        private readonly ElmStore store;
        private readonly ElmOptions options;

        public ElmLoggerProvider(ElmStore store, IOptions<ElmOptions> options)
        {
            this.store = store;
            this.options = options.Value;
        }

        public ILogger CreateLogger(string categoryName) => new ElmLogger(categoryName, store, options);

        public void Dispose() { }
    }

    public class ElmLogger : ILogger
    {
        private readonly string name;
        private readonly ElmStore store;
        private readonly ElmOptions options;

        public ElmLogger(string name, ElmStore store, ElmOptions options)
        {
            this.name = name;
            this.store = store;
            this.options = options;
        }

        /// <summary>
        /// Scopes are dropped in this stub: BeginScope returns null and nothing about the scope is
        /// stored. The real ELM logger records each scope so that its page can group entries by
        /// request.
        /// </summary>
        public IDisposable BeginScope<TState>(TState state) => null;

        public bool IsEnabled(LogLevel logLevel) => options.Filter == null || options.Filter(name, logLevel);

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            if (!IsEnabled(logLevel)) return;
            store.Add(new ElmEntry { Time = DateTimeOffset.Now, Name = name, Level = logLevel, Message = formatter(state, exception), Exception = exception });
        }
    }

    internal class ElmPageMiddleware
    {
        private readonly RequestDelegate next;
        private readonly ElmStore store;
        private readonly ElmOptions options;

        public ElmPageMiddleware(RequestDelegate next, ElmStore store, IOptions<ElmOptions> options)
        {
            this.next = next;
            this.store = store;
            this.options = options.Value;
        }

        public Task Invoke(HttpContext context)
        {
            if (!context.Request.Path.StartsWithSegments(options.Path)) return next(context);

            var html = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Trace</title></head><body><h1>Trace</h1><table border=\"1\"><tr><th>Time</th><th>Level</th><th>Name</th><th>Message</th></tr>");
            foreach (var entry in store.GetEntries())
            {
                html.Append("<tr><td>").Append(entry.Time.ToString("u")).Append("</td><td>").Append(entry.Level)
                    .Append("</td><td>").Append(WebUtility.HtmlEncode(entry.Name))
                    .Append("</td><td><pre>").Append(WebUtility.HtmlEncode(entry.Message + (entry.Exception == null ? "" : "\n" + entry.Exception)))
                    .Append("</pre></td></tr>");
            }
            html.Append("</table></body></html>");
            context.Response.ContentType = "text/html; charset=utf-8";
            return context.Response.WriteAsync(html.ToString());
        }
    }

    internal class ElmCaptureMiddleware
    {
        private readonly RequestDelegate next;
        private readonly ElmStore store;

        public ElmCaptureMiddleware(RequestDelegate next, ElmStore store)
        {
            this.next = next;
            this.store = store;
        }

        /// <summary>Keeps every exception that leaves the rest of the pipeline, then lets it go on.</summary>
        public async Task Invoke(HttpContext context)
        {
            // This stub only stores an exception that escapes the pipeline, under the request
            // path. The real capture middleware also opens a logging scope for each request, which
            // this stub's logger would not keep anyway.
            try
            {
                await next(context);
            }
            catch (Exception ex)
            {
                store.Add(new ElmEntry { Time = DateTimeOffset.Now, Name = context.Request.Path, Level = LogLevel.Error, Message = ex.Message, Exception = ex });
                throw;
            }
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    using Microsoft.AspNetCore.Diagnostics.Elm;

    public static class ElmServiceCollectionExtensions
    {
        public static IServiceCollection AddElm(this IServiceCollection services, Action<ElmOptions> configureOptions = null)
        {
            services.AddOptions();
            if (configureOptions != null) services.Configure(configureOptions);
            services.AddSingleton<ElmStore>();
            services.AddSingleton<ILoggerProvider, ElmLoggerProvider>();
            // Every level reaches the ELM logger; ElmOptions.Filter alone chooses what is kept.
            services.AddLogging(logging => logging.AddFilter<ElmLoggerProvider>(null, LogLevel.Trace));
            return services;
        }
    }
}

namespace Microsoft.AspNetCore.Builder
{
    using Microsoft.AspNetCore.Diagnostics.Elm;

    public static class ElmExtensions
    {
        public static IApplicationBuilder UseElmPage(this IApplicationBuilder app) => app.UseMiddleware<ElmPageMiddleware>();

        public static IApplicationBuilder UseElmCapture(this IApplicationBuilder app) => app.UseMiddleware<ElmCaptureMiddleware>();
    }
}
