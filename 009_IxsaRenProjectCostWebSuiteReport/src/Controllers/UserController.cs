/*
 * Exposes the HTTP endpoints for signing in and keeping a session: password login, Windows single
 * sign-on, profile lookup, switching the active company, token refresh and a token check. Each
 * action checks its input, then hands the work to the injected IAuthService, which is the
 * controller's only state. Login and refresh allow anonymous callers. SSO requires the
 * "WindowsAuth" policy. The other actions require a Bearer token and read the "id" claim, and the
 * check also reads "cmp", from it. For SSO, a private helper resolves the caller's Windows account
 * to an id before the service is called.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using IxsaRen.ProjectCost.WebSuite.Reporting.DTO;
using IxsaRen.ProjectCost.WebSuite.Reporting.Services;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Principal;

namespace IxsaRen.ProjectCost.WebSuite.Reporting.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class UserController : ControllerBase
    {
        private readonly IAuthService _auth;

        public UserController(IAuthService auth)
        {
            _auth = auth;
        }

        /// <summary>
        /// Blocks whose username or password is null, empty or whitespace get a 400 response before
        /// the service is called.
        /// </summary>
        [HttpPost("login"), AllowAnonymous]
        public IActionResult Login([FromBody] AuthModel userCredentials)
        {
            if (String.IsNullOrWhiteSpace(userCredentials.Username) || String.IsNullOrWhiteSpace(userCredentials.Password))
            {
                return BadRequest("User credentials are missing or invalid.");
            }

            // Result waits for the service task to finish. The LoginResponse it holds is returned
            // unchanged in a 200 response.
            var loginResponse = _auth.GetProjectCostLoginUser(userCredentials.Username, userCredentials.Password);
            return Ok(loginResponse.Result);
        }

        [HttpGet("sso")]
        [Authorize(Policy = "WindowsAuth")]
        public IActionResult Sso()
        {
            string windowsID = null;
            var windowsIdentity = User.Identity as WindowsIdentity;
            // While impersonating, GetCurrent returns the caller's identity, so the directory
            // lookup runs as that user. Disposing the context at the end of the block reverts
            // impersonation before the service call below.
            using (var impersonatedUser = windowsIdentity.Impersonate())
            {
                var fullWindowsIdentity = WindowsIdentity.GetCurrent();
                windowsID = getWindowsID(fullWindowsIdentity);
                // An empty or null id returns 404, and GetWindowsLoginUser is never reached.
                if (String.IsNullOrEmpty(windowsID)) {
                    return NotFound("Windows user id not found.");
                }
            }
            var loginResponse = _auth.GetWindowsLoginUser(windowsID);
            return Ok(loginResponse.Result);
        }

        [HttpGet("profile")]
        [Authorize(AuthenticationSchemes = "Bearer")]
        public IActionResult Profile()
        {
            try
            {
                // If the token has no "id" claim, null is passed to the service.
                string userName = User.FindFirst("id")?.Value;
                var profileData = _auth.GetUserProfile(userName);
                // Any failure from the service, including one raised through Result, becomes a 500
                // response with a fixed message.
                return Ok(profileData.Result);
            } catch (Exception) {
                return StatusCode(500, "Unable to retrieve user profile at this time.");
            }
        }

        [HttpPut("company")]
        [Authorize(AuthenticationSchemes = "Bearer")]
        public IActionResult Company([FromQuery(Name = "newCompany")] string newCompany)
        {
            // Only null is rejected. An empty string is passed on as the new company.
            if (newCompany == null)
            {
                return BadRequest("Invalid request.");
            }

            string userID = User.Claims.Where(c => c.Type == "id").FirstOrDefault().Value;
            // The active company is updated first, then reports are fetched for that same company.
            // One response carries the company, the token pair returned by the update, and the
            // report list.
            AuthTokenResponse updatedAuth = _auth.UpdateUserActiveCompany(newCompany, userID);
            IEnumerable<Report> reports = _auth.GetReports(newCompany, userID);
            return Ok(new
            {
                activeCompany = newCompany, 
                jwt = updatedAuth.JWT,
                refreshToken = updatedAuth.RefreshToken,
                reports = reports
            });
        }

        [HttpPost("token/refresh"), AllowAnonymous]
        public IActionResult RefreshToken([FromBody] RefreshTokenModel refreshToken)
        {
            // Both the current token and the refresh token must be non-blank. The pair the service
            // returns is sent back as jwt and refreshToken.
            if (String.IsNullOrWhiteSpace(refreshToken.RefreshToken) || String.IsNullOrWhiteSpace(refreshToken.Token))
            {
                return BadRequest("User credentials are missing or invalid.");
            }

            var authResponse = _auth.RefreshAuthToken(refreshToken.Token, refreshToken.RefreshToken);
            return Ok(new { jwt = authResponse.JWT, refreshToken = authResponse.RefreshToken });
        }
        
        [HttpGet("auth")]
        [Authorize(AuthenticationSchemes = "Bearer")]
        public IActionResult ValidateToken()
        {
            // Echoes the "id" and "cmp" claims, so a 200 response also shows which user and
            // company the token carries.
            string username = User.Claims.Where(c => c.Type == "id").FirstOrDefault().Value;
            string activecmp = User.Claims.Where(c => c.Type == "cmp").FirstOrDefault().Value;
            return Ok(new { username = username, activeCompany = activecmp });
        }

        /// <summary>
        /// Returns the account's id in one of two forms. On a domain-joined host it is the user
        /// principal's GUID in "B" form, for example {00000000-0000-0000-0000-000000000000}.
        /// Otherwise it is the local account's SID string. It returns null when no matching account
        /// or GUID is found.
        /// </summary>
        private string getWindowsID(WindowsIdentity windowsIdentity)
        {
            string userName = null;
            // The user's SID string is the key for both the domain and the local account searches.
            string rid = windowsIdentity.User.Value;
            string guid = null;
            Domain domain = null;
            // An identity that is not authenticated throws UnauthorizedAccessException, with the
            // SID appended to the message.
            if (windowsIdentity != null && windowsIdentity.IsAuthenticated)
            {
                // A non-blank network domain name for the host selects the domain lookup.
                // Otherwise the account is looked up in the local machine's store.
                if (!string.IsNullOrWhiteSpace(IPGlobalProperties.GetIPGlobalProperties().DomainName))
                {
                    using (domain = Domain.GetComputerDomain())
                    {
                        using (var context = new PrincipalContext(ContextType.Domain, domain.Name))
                        {
                            using (var domainEntry = domain.GetDirectoryEntry())
                            {
                                using (var user = UserPrincipal.FindByIdentity(context, IdentityType.Sid, rid))
                                {
                                    userName = domainEntry.Guid.ToString("B");
                                    if (user != null)
                                    {
                                        // guid stays null when the user is not found or has no
                                        // GUID, and Sso turns that into a 404.
                                        if (user.Guid != null)
                                        {
                                            guid = user.Guid.Value.ToString("B");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    using (var context = new PrincipalContext(ContextType.Machine, Environment.MachineName))
                    {
                        using (UserPrincipal user = UserPrincipal.FindByIdentity(context, IdentityType.Sid, rid))
                        {
                            userName = context.Name;
                            if (user != null) {
                                // The local branch yields a SID string rather than a GUID, so the
                                // id's format depends on which branch ran.
                                guid = user.Sid.ToString();
                            }
                        }
                    }
                }
            }
            else
            {
                throw new UnauthorizedAccessException("User's Windows credentials are invalid. " + rid);
            }
            return guid;
        }
    }

    /// <summary>
    /// Request body for token/refresh. Both properties must be non-blank or the request gets a 400.
    /// </summary>
    public class RefreshTokenModel 
    {
        public string Token { get; set; }
        public string RefreshToken { get; set; }
    }

    /// <summary>
    /// Request body for login. Both properties must be non-blank or the request gets a 400.
    /// </summary>
    public class AuthModel
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
