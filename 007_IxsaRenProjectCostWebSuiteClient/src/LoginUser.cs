/*
 * Holds a signed-in user's identity: the id and name are fixed at construction, the company list
 * starts empty and callers fill it, and the email and defaults are set afterwards.
 */
using System.Collections.ObjectModel;
using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public class LoginUser
    {
        public LoginUser(string userId, string userName)
        {
            this.UserCompanies = new Collection<LoginUserCompany>();
            this.UserId = userId;
            this.UserName = userName;
        }

        public string EmailAddress { get; set; }
        public Collection<LoginUserCompany> UserCompanies { get; private set; }
        public UserDefaults UserDefaults { get; set; }
        public string UserId { get; private set; }
        public string UserName { get; private set; }
    }
}
