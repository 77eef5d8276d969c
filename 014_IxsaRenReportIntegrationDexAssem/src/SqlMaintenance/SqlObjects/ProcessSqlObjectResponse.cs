/*
 * Holds the outcome of processing a SQL object: a Status, two messages, an optional exception and
 * the ProcessSteps gathered along the way. Three constructors set the status to Failed and one
 * sets it to OK. The last one takes the status from the caller. Every constructor replaces a null
 * steps argument with an empty ProcessSteps, so ProcessSteps is never null once the object is
 * built. All properties are read-only afterwards.
 */
namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlObjects
{
    using System;

    public class ProcessSqlObjectResponse
    {
        /// <summary>
        /// The status message is the failing step's name followed by the enum name, so step "Create
        /// View" gives "Create View Failed".
        /// </summary>
        public ProcessSqlObjectResponse(String step, String detailMessage, ProcessSteps processSteps)
        {
            this.DetailMessage = detailMessage;
            this.Exception = null;
            this.Status = Status.Failed;
            this.StatusMessage = String.Format("{0} {1}", step, Status.Failed);
            this.ProcessSteps = processSteps != null ? processSteps : new ProcessSteps();
        }

        public ProcessSqlObjectResponse(String step, Exception exception, ProcessSteps processSteps)
        {
            this.DetailMessage = String.Empty;
            this.Exception = exception;
            this.Status = Status.Failed;
            this.StatusMessage = String.Format("{0} {1}", step, Status.Failed);
            this.ProcessSteps = processSteps != null ? processSteps : new ProcessSteps();
        }

        /// <summary>
        /// Used when no step can be named. The status message is the fixed "Unexpected Exception"
        /// and DetailMessage is empty.
        /// </summary>
        public ProcessSqlObjectResponse(Exception exception, ProcessSteps processSteps)
        {
            this.DetailMessage = String.Empty;
            this.Exception = exception;
            this.Status = Status.Failed;
            this.StatusMessage = "Unexpected Exception";
            this.ProcessSteps = processSteps != null ? processSteps : new ProcessSteps();
        }

        public ProcessSqlObjectResponse(ProcessSteps processSteps)
        {
            this.DetailMessage = String.Empty;
            this.Exception = null;
            this.Status = Status.OK;
            this.StatusMessage = Status.OK.ToString();
            this.ProcessSteps = processSteps != null ? processSteps : new ProcessSteps();
        }

        /// <summary>
        /// The status and both messages are stored exactly as passed, so this is the only
        /// constructor that can leave StatusMessage null or pair OK with a detail message.
        /// </summary>
        public ProcessSqlObjectResponse(Status status, String statusMessage, String detailMessage, ProcessSteps processSteps)
        {
            this.DetailMessage = detailMessage;
            this.Exception = null;
            this.Status = status;
            this.StatusMessage = statusMessage;
            this.ProcessSteps = processSteps != null ? processSteps : new ProcessSteps();
        }

        public String DetailMessage
        {
            get;
            private set;
        }

        public Exception Exception
        {
            get;
            private set;
        }

        public Status Status
        {
            get;
            private set;
        }

        public String StatusMessage
        {
            get;
            private set;
        }

        public ProcessSteps ProcessSteps
        {
            get;
            private set;
        }
    }
}
