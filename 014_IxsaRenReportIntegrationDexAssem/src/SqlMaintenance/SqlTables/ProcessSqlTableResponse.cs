/*
 * The result of processing a SQL table: a status, a status message, and either a detail message or
 * an exception, together with the steps that were run.
 */
using System;
using System.Linq;

namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlTables {
    public class ProcessSqlTableResponse {
        /// <summary>
        /// The success form: the message is "OK", with " (Existed)" appended when any step's value
        /// reports TableExisted.
        /// </summary>
        public ProcessSqlTableResponse(ProcessSteps processSteps)
            : this(Status.OK,
                   Status.OK + (processSteps != null && processSteps.Any(s => s.Value.TableExisted) ? " (Existed)" : string.Empty),
                   string.Empty, processSteps) { }

        public ProcessSqlTableResponse(Status status, string statusMessage, string detailMessage,
                                       ProcessSteps processSteps) {
            this.DetailMessage = detailMessage;
            this.Exception = null;
            this.Status = status;
            this.StatusMessage = statusMessage;
            // A null steps argument is replaced with an empty collection, so ProcessSteps is never
            // null.
            this.ProcessSteps = processSteps ?? new ProcessSteps();
        }

        public ProcessSqlTableResponse(Status status, string statusMessage, Exception exception,
                                       ProcessSteps processSteps) {
            // The exception form leaves DetailMessage empty; the message form leaves Exception
            // null.
            this.DetailMessage = string.Empty;
            this.Exception = exception;
            this.Status = status;
            this.StatusMessage = statusMessage;
            this.ProcessSteps = processSteps ?? new ProcessSteps();
        }

        public string DetailMessage { get; private set; }

        public Exception Exception { get; private set; }

        public Status Status { get; private set; }

        public string StatusMessage { get; private set; }

        public ProcessSteps ProcessSteps { get; private set; }
    }
}
