/*
 * Holds the logged-on user's identity, companies, email address and defaults. Id and name are
 * fixed at construction, and the other properties can be set later.
 */
using System.Collections.ObjectModel;
using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public class LogOnUser
    {
        public LogOnUser(string userId, string userName)
        {
            // UserCompanies starts empty and has a private setter, so callers add to it but cannot
            // replace it.
            UserCompanies = new Collection<LogOnUserCompany>();
            UserId = userId;
            UserName = userName;
        }

        public string EmailAddress { get; set; }
        public Collection<LogOnUserCompany> UserCompanies { get; private set; }
        public UserDefaults UserDefaults { get; set; }
        public string UserId { get; private set; }
        public string UserName { get; private set; }
    }
}
