/*
 * Contract that the user controller calls for authentication work: password and Windows-id login,
 * profile lookup, switching the active company, listing reports for a company and user, and
 * refreshing a token pair. The lookups and logins are asynchronous, while the company, report and
 * refresh calls are synchronous.
 */
using Dapper;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Primitives;
using Microsoft.IdentityModel.Tokens;
using IxsaRen.ProjectCost.WebSuite.Reporting.DTO;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Threading.Tasks;

namespace IxsaRen.ProjectCost.WebSuite.Reporting.Services
{
    public interface IAuthService
    {
        Task<UserProfile> GetUserProfile(string username);
        Task<LoginResponse> GetProjectCostLoginUser(string username, string password);
        Task<LoginResponse> GetWindowsLoginUser(string windowsID);
        AuthTokenResponse UpdateUserActiveCompany(string newCompany, string userID);
        IEnumerable<Report> GetReports(string activeCompany, string userID);
        AuthTokenResponse RefreshAuthToken(string token, string refreshToken);
    }
}
