/*
 * Defines the operations UserController relies on: asynchronous calls that return a profile or a
 * login by password or Windows ID, and synchronous calls that switch a user's active company, list
 * that company's reports and trade a token and refresh token for a new pair.
 */
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;
using Dapper;
using Microsoft.AspNetCore.Http;
using Microsoft.IdentityModel.Tokens;
using IxsaRen.Reporting.WebSuite.DTO;
using IxsaRen.Reporting.WebSuite.Shared;
using System.IdentityModel.Tokens.Jwt;

namespace IxsaRen.Reporting.WebSuite.Services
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
