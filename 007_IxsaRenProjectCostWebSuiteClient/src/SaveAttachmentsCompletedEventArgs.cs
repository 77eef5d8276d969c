/*
 * Reports the outcome of an attachment save; which constructor is used decides Success.
 */
using System;

namespace IxsaRen.ProjectCost.WebSuite.Client {
    public class SaveAttachmentsCompletedEventArgs : EventArgs {
        public SaveAttachmentsCompletedEventArgs() {
            ErrorMessage = string.Empty;
            Success = true;
        }

        /// <summary>
        /// Success is false here even if errorMessage is null or empty; the parameterless
        /// constructor gives true with an empty message.
        /// </summary>
        public SaveAttachmentsCompletedEventArgs(string errorMessage) {
            ErrorMessage = errorMessage;
            Success = false;
        }

        public string ErrorMessage { get; private set; }
        public bool Success { get; private set; }
    }
}
