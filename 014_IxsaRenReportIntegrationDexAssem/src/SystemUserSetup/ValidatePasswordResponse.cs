using System;

namespace IxsaRen.ReportIntegration.DexAssembly.SystemUserSetup
{
    /// <summary>
    /// C# class that implements the structure for a DEX response to a credentials check request.
    /// This is a direct copy of the Response structure with a variable to indicate a good login.
    /// See "Response.cs" for additional information.
    /// </summary>
    public class ValidatePasswordResponse : Response
    {
        /// <summary>
        /// Constructor that takes all fields as parameters.
        /// </summary>
        /// <param name="validPassword">A boolean flag showing success or failure.</param>
        public ValidatePasswordResponse(bool validPassword)
        {
            // This is the only place ValidPassword is set, since its setter is private. A reply
            // built with either message constructor keeps the default of false, so a status or
            // error reply always reads as a failed login. This constructor implicitly calls the
            // parameterless base constructor, so it passes no message.
            ValidPassword = validPassword;
        }

        /// <summary>
        /// Constructor that requires nothing but a message.
        /// </summary>
        /// <param name="message">A message indicating status or, in the event of a system failure, the exception message.</param>
        public ValidatePasswordResponse(string message) : base(message) { }

        /// <summary>
        /// Constructor that takes a message and an exception.
        /// When constructing a Response this way, the message field will always contain it's own message and the exception for thorough diagnostics.
        /// </summary>
        /// <param name="message">A message indicating status or, in the event of a system failure, the exception message.</param>
        /// <param name="e">The exception that occurred, if any.</param>
        public ValidatePasswordResponse(string message, Exception e) : base(message, e) { }

        /// <summary>
        /// The variable that will hold whether or not the credentials given to the request were valid.
        /// </summary>
        public bool ValidPassword { get; private set; }
    }
}
