using System;

namespace IxsaRen.ReportIntegration.DexAssembly.Extensions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Writes the exception to the error log; false when it could not be logged.
        /// </summary>
        public static bool LogException(this Exception exception) => LogErrors.LogException(exception);
    }
}
