// Stand-in for Microsoft.AspNet.WebApi.Tracing's SystemDiagnosticsTraceWriter and its
// EnableSystemDiagnosticsTracing extension, written from 011's WebApiConfig: Web API trace records
// at or above MinimumLevel go to System.Diagnostics.Trace.
using System;
using System.Net.Http;
using System.Web.Http.Tracing;

namespace System.Web.Http.Tracing
{
    public class SystemDiagnosticsTraceWriter : ITraceWriter
    {
        public bool IsVerbose { get; set; }

        public TraceLevel MinimumLevel { get; set; } = TraceLevel.Info;

        public void Trace(HttpRequestMessage request, string category, TraceLevel level, Action<TraceRecord> traceAction)
        {
            if (level == TraceLevel.Off || level < MinimumLevel || traceAction == null)
            {
                return;
            }

            var record = new TraceRecord(request, category, level);
            traceAction(record);
            var text = IsVerbose
                ? $"{record.Timestamp:o} {record.Level} {record.Request?.Method} {record.Request?.RequestUri} {record.Operator}.{record.Operation} {record.Message} {record.Exception}"
                : $"{record.Level} {record.Message} {record.Exception}";
            System.Diagnostics.Trace.WriteLine(text, category);
        }
    }
}

namespace System.Web.Http
{
    public static class SystemDiagnosticsTracingExtensions
    {
        public static SystemDiagnosticsTraceWriter EnableSystemDiagnosticsTracing(this HttpConfiguration configuration)
        {
            var traceWriter = new SystemDiagnosticsTraceWriter();
            configuration.Services.Replace(typeof(ITraceWriter), traceWriter);
            return traceWriter;
        }
    }
}
