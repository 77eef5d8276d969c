/*
 * Declares an exception type whose constructors add no state of their own and pass any message and
 * inner exception straight to the base Exception.
 */
using System;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    [Serializable]
    public class UserReportException : Exception
    {
        public UserReportException()
        {
        }

        public UserReportException(string message)
            : base(message)
        {
        }

        public UserReportException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Runtime serialization calls this constructor to rebuild the exception from stored data.
        /// </summary>
        protected UserReportException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
