using System.Windows.Browser;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Exposes the results of the shutdown process to the JavaScript
    /// that runs on the HTML page that contains this Silverlight application.
    /// The Silverlight application uses this type to communicate the results
    /// of the shutown process.
    /// </summary>
    [ScriptableType]
    public class ShutdownResult
    {
        /// <summary>
        /// Initalizes a new instance of the ShutdownResult class. The
        /// OkToShutdown property is set to true and the Message property contains an
        /// empty string.
        /// </summary>
        public ShutdownResult()
        {
            // The parameterless constructor means shutdown may proceed.
            this.OkToShutdown = true;
            this.Message = string.Empty;
        }

        /// <summary>
        /// Initalizes a new instance of the ShutdownResult class. The
        /// OkToShutdown property is set to false and the Message property contains the
        /// specified string passed in the message parameter.
        /// </summary>
        /// <param name="message">
        /// A description of why the client could not shutdown. This value is assigned
        /// to the message property.
        /// </param>
        public ShutdownResult(string message)
        {
            // OkToShutdown is left at its default of false, so any result built with a message
            // refuses shutdown. The message may be null if null is passed.
            this.Message = message;
        }

        /// <summary>
        /// Gets a value that indicates whether the client is ok to shutdown.
        /// </summary>
        [ScriptableMember]
        public bool OkToShutdown { get; private set; }

        /// <summary>
        /// Gets a description of why the client could not shutdown.
        /// </summary>
        [ScriptableMember]
        public string Message { get; private set; }
    }
}
