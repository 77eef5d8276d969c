using System;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Handles the event raised when the CompanyIdMetroLabel's CompanyId 
    /// changed.
    /// </summary>
    public class CompanyChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The id is stored exactly as given; no check for null or empty is made here.
        /// </summary>
        public CompanyChangedEventArgs(string newCompanyId)
        {
            this.NewCompanyId = newCompanyId;
        }

        public string NewCompanyId { get; private set; }
    }
}
