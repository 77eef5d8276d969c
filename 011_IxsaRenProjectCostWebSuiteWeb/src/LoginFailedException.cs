/*
 * Exception for a failed login that carries a LoginFailedReason, so callers can tell bad
 * credentials from a failed SQL connection.
 */
namespace IxsaRen.ProjectCost.WebSuite.Web
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class LoginFailedException : Exception
    {
        public LoginFailedException(LoginFailedReason reason)
        {
            Reason = reason;
        }

        public LoginFailedException(LoginFailedReason reason, string message)
            : base(message)
        {
            Reason = reason;
        }

        public LoginFailedException(LoginFailedReason reason, string message, Exception innerException)
            : base(message, innerException)
        {
            Reason = reason;
        }

        protected LoginFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Set only by the public constructors; the private setter keeps it fixed afterward.
        /// </summary>
        public LoginFailedReason Reason { get; private set; }

        /// <summary>
        /// Returns only a fixed label for the reason, in place of the default message and stack
        /// trace text; any reason other than the two shown gives "{unknown}".
        /// </summary>
        public override string ToString()
        {
            switch (Reason)
            {
                case LoginFailedReason.InvalidCredentials:
                    return "Invalid Credentials";
                case LoginFailedReason.SqlConnectFailed:
                    return "SQL Connect Failed";
                default:
                    return "{unknown}";
            }
        }
    }
}
