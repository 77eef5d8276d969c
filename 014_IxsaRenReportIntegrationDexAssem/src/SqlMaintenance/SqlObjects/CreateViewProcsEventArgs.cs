namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlObjects
{
    using System;

    /// <summary>
    /// Carries a create request for one view or procedure to a handler; the handler reports its
    /// result by setting Handled, Status and the messages.
    /// </summary>
    public class CreateViewProcsEventArgs : EventArgs
    {
        /// <summary>
        /// Starts as not handled with status OK and empty messages, so a handler only changes the
        /// fields that differ.
        /// </summary>
        public CreateViewProcsEventArgs(String objectName, String dataPathname)
        {
            this.DataPathname = dataPathname;
            this.DetailMessage = String.Empty;
            this.Handled = false;
            this.StatusMessage = String.Empty;
            this.ObjectName = objectName;
            this.Status = Status.OK;
        }

        public String DataPathname
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the detailed message when the request is not successful.
        /// </summary>
        public String DetailMessage
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the event has been handled.
        /// </summary>
        public Boolean Handled
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the database object name of the view or procedure.
        /// </summary>
        public String ObjectName
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the status for the create request.
        /// </summary>
        public Status Status
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the status message for the create request.
        /// </summary>
        public String StatusMessage
        {
            get;
            set;
        }
    }
}
