using System;

namespace IxsaRen.ReportIntegration.DexAssembly
{
    /// <summary>
    /// Result of a call made by the host: the parameterless constructor means success with an empty
    /// message; either message constructor means failure.
    /// </summary>
    public class Response
    {
        public Response()
        {
            Success = true;
            Message = string.Empty;
        }

        public Response(string message)
        {
            Success = false;
            Message = message;
        }

        public Response(string message, Exception exception) : this(message)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }

        public string Message { get; private set; }

        public bool Success { get; private set; }
    }
}
