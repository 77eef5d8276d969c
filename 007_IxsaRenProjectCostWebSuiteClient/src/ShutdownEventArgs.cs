using System;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Contains the parameters sent to the handler of the BeginShutDownCallback.
    /// If the cancel property is set to true, the Message property will contain
    /// a message which describes why the cancel was requested.
    /// </summary>
    public class ShutdownEventArgs : EventArgs
    {
        /// <summary>
        /// Initalizes a new instance of the ShutdownEventArgs class.
        /// </summary>
        public ShutdownEventArgs()
        {
            // Message is never null before a cancel, so the host can read it without a null check.
            this.Message = string.Empty;
        }

        /// <summary>
        /// Gets a value that indicates whether a shutdown request from the browser
        /// has been canceled.
        /// </summary>
        public bool Cancel { get; private set; }

        /// <summary>
        /// Gets the description of why the shutdown was canceled.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Cancels the shutdown and sets the Cancel property to true.
        /// </summary>
        /// <param name="message">
        /// The description of why the shutdown was canceled.
        /// </param>
        public void CancelShutdown(string message)
        {
            // The first cancel wins. Later calls keep the original message, so whichever handler
            // cancels first supplies the reason.
            if (!this.Cancel)
            {
                this.Cancel = true;
                // The message is stored as given, which may be null or empty.
                this.Message = message;
            }
        }
    }
}
