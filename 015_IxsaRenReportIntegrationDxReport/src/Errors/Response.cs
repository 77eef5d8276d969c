/*
 * Carries the result of an operation: a success flag, a message and an optional exception, all set
 * once by a constructor and read-only outside the class.
 */
using System;

namespace IxsaRen.ReportIntegration.DxReporting.Errors
{
    public class Response
    {
        /// <summary>
        /// The parameterless form is the only one that yields Success true. Both message forms mark
        /// a failure.
        /// </summary>
        public Response()
        {
            this.Success = true;
            this.Message = String.Empty;
            this.Exception = null;
        }
        public Response(string message)
        {
            this.Success = false;
            this.Message = message;
            this.Exception = null;
        }
        public Response(string message, Exception exception)
        {
            this.Success = false;
            this.Message = message;
            this.Exception = exception;
        }
        public Exception Exception { get; private set; }
        public string Message { get; private set; }
        public bool Success { get; private set; }

    }
}
