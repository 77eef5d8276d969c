using System.Collections.Generic;
using IxsaRen.Reporting.WebSuite.Models;

namespace IxsaRen.Reporting.WebSuite.DTO
{
    /// <summary>
    /// The signed-in user as the client sees it: the active company, the companies to switch to
    /// and the reports of the active company.
    /// </summary>
    public class UserProfile
    {
        public UserProfile(LoginUser user, IEnumerable<Company> companies)
        {
            Id = user.UserId;
            ActiveCompany = user.DefaultCompany;
            Companies = companies;
        }

        public string Id { get; set; }
        public string ActiveCompany { get; set; }
        public bool IsWindowsUser { get; set; }
        public IEnumerable<Company> Companies { get; set; }
        public IEnumerable<Report> Reports { get; set; }
    }

    public class LoginResponse
    {
        public string Token { get; set; }
        public string RefreshToken { get; set; }
        public UserProfile User { get; set; }
    }
}
