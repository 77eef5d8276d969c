/*
 * Holds one company's id, name and approval flag, which are fixed at construction, plus an
 * IsEnabled flag that can change later and raises a change notification through the Observable
 * base when it does.
 */
namespace IxsaRen.ProjectCost.WebSuite.Client
{
    /// <summary>
    /// Current misc. information for a specific company using Webb Suite.
    /// </summary>
    public class CompanyListItem : Observable
    {
        public CompanyListItem(string companyId, string companyName, bool approvalAllowed)
        {
            this.approvalAllowed = approvalAllowed;
            this.companyId = companyId;
            this.companyName = companyName;
        }

        public bool ApprovalAllowed { get { return approvalAllowed; } }

        public string CompanyId { get { return companyId; } }
        public string CompanyName { get { return companyName; } }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                // Assigning the current value again is ignored, so a non-change raises no
                // notification.
                if (value != isEnabled)
                {
                    isEnabled = value;
                    // The literal must match the property name.
                    OnPropertyChanged("IsEnabled");
                }
            }
        }

        #region Private members

        private bool approvalAllowed;
        private string companyId;
        private string companyName;
        private bool isEnabled;

        #endregion // Private members
    }
}
