/*
 * Handles sign-in and session upkeep for users over HTTP, passing each request to the injected
 * IAuthService and only turning its results into status codes, with the async service calls waited
 * on through .Result. Windows sign-on first impersonates the caller and resolves them to a
 * directory GUID or local SID through getWindowsID, then asks the service for a login with that
 * ID. Endpoints behind the bearer scheme take the user from the token's "id" claim, and
 * ValidateToken also reads "cmp".
 */
using System;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Security;
using System.Security.Principal;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using IxsaRen.Reporting.WebSuite.DTO;
using IxsaRen.Reporting.WebSuite.Services;

namespace IxsaRen.Reporting.WebSuite.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class UserController : ControllerBase
    {

        /// <summary>
        /// Shared by every action; supplies logins, profiles, tokens and reports.
        /// </summary>
        private readonly IAuthService _auth;

        public UserController(IAuthService auth)
        {
            _auth = auth;
        }

        [AllowAnonymous]
        [HttpPost("login")]
        public IActionResult Login([FromBody] AuthModel userCredentials)
        {
            try
            {
                // Null, empty or whitespace-only values in either field get a 400 before the
                // service is called.
                if (string.IsNullOrWhiteSpace(userCredentials.Username) || string.IsNullOrWhiteSpace(userCredentials.Password))
                {
                    return BadRequest("User credentials are missing or invalid.");
                }

                var login = _auth.GetProjectCostLoginUser(userCredentials.Username, userCredentials.Password).Result;
                // A null result fails this type test, so a user the service does not return
                // becomes a 404.
                if (login is LoginResponse)
                {
                    return Ok(login);
                }
                
                return NotFound();
            }
            catch (Exception ex)
            {
                // Any failure, including one raised inside the service task, returns 500 with the
                // exception's message as the body.
                return StatusCode(500, ex.Message);
            }
        }

        [Authorize(Policy = "WindowsAuth")]
        [HttpGet("sso")]
        public IActionResult Sso()
        {
            string windowsID = null;

            // Runs the lookup as the calling Windows user; inside this block GetCurrent returns
            // that user's identity, not the process identity.
            using (var impersonatedUser = (User.Identity as WindowsIdentity).Impersonate())
            {
                var windowsPrincipal = WindowsIdentity.GetCurrent();

                windowsID = getWindowsID(windowsPrincipal);
                if (string.IsNullOrEmpty(windowsID))
                {
                    // Returning here leaves the using block, which ends the impersonation.
                    return NotFound("Windows user id not found.");
                }
            }

            // This call runs after impersonation has ended, so the service works under the process
            // identity and receives only the resolved ID.
            return Ok(_auth.GetWindowsLoginUser(windowsID).Result);
        }

        [Authorize(AuthenticationSchemes = "Bearer")]
        [HttpGet("profile")]
        public IActionResult Profile()
        {
            try
            {
                // A token without an "id" claim passes null on to the service.
                var username = User.FindFirst("id")?.Value;

                var user = _auth.GetUserProfile(username).Result;

                return Ok(user);
            }
            catch (Exception ex)
            {
                // Unlike Login, the exception text is not sent back; the client gets a fixed
                // message.
                return StatusCode(500, "Unable to retrieve user profile at this time.");
            }
        }

        [Authorize(AuthenticationSchemes = "Bearer")]
        [HttpPut("company")]
        public IActionResult Company([FromQuery(Name = "newCompany")] string newCompany)
        {
            // Only null is rejected here; an empty string is passed on to the service.
            if (newCompany == null)
            {
                return BadRequest("Invalid request.");
            }

            var userID = User.Claims.Where((c) => c.Type == "id").FirstOrDefault().Value;

            // The company is switched and a new token pair issued first, then the reports are read
            // for the new company, so the reply carries both the fresh tokens and that company's
            // reports.
            var response = _auth.UpdateUserActiveCompany(newCompany, userID);

            var reports = _auth.GetReports(newCompany, userID);

            return Ok(new { 
                ActiveCompany = newCompany,
                Token = response.JWT,
                RefreshToken = response.RefreshToken,
                Reports = reports
            });

        }

        [HttpPost("token/refresh")]
        [AllowAnonymous]
        public IActionResult RefreshToken([FromBody] RefreshTokenModel refreshToken)
        {
            // Both tokens must be non-blank; whether the pair is valid is left to
            // RefreshAuthToken.
            if (string.IsNullOrWhiteSpace(refreshToken.RefreshToken) || string.IsNullOrWhiteSpace(refreshToken.Token))
            {
                return BadRequest("User credentials are missing or invalid.");
            }

            var refresh = _auth.RefreshAuthToken(refreshToken.Token, refreshToken.RefreshToken);

            return Ok(new
            {
                Token = refresh.JWT,
                RefreshToken = refresh.RefreshToken
            });
        }

        [Authorize(AuthenticationSchemes = "Bearer")]
        [HttpGet("auth")]
        public IActionResult ValidateToken()
        {
            // Reaching this line means the bearer scheme already accepted the token; the reply
            // only echoes its "id" and "cmp" claims.
            var userID = User.Claims.Where((c) => c.Type == "id").FirstOrDefault().Value;
            var company = User.Claims.Where((c) => c.Type == "cmp").FirstOrDefault().Value;

            return Ok(new
            {
                UserID = userID,
                Company = company
            });
        }

        /// <summary>
        /// Maps a Windows identity to the ID the auth service looks users up by: on a domain-joined
        /// host, the directory GUID in the brace form ToString("B") gives; otherwise, the local
        /// account's SID string. Returns null when no account has the SID, and throws
        /// UnauthorizedAccessException carrying the SID when the identity is not authenticated.
        /// </summary>
        private string getWindowsID(WindowsIdentity windowsIdentity)
        {
            var sidValue = windowsIdentity.User.Value;
            string guid = null;

            if (windowsIdentity != null && windowsIdentity.IsAuthenticated)
            {
                DirectoryEntry dir = null;
                // A non-blank DNS domain name for this host is taken as domain membership and
                // selects the Active Directory lookup.
                if (!string.IsNullOrWhiteSpace(IPGlobalProperties.GetIPGlobalProperties().DomainName))
                {
                    using (Domain domain = Domain.GetComputerDomain())
                    {
                        using (var principalContext = new PrincipalContext(ContextType.Domain, domain.Name))
                        {
                            using (dir = domain.GetDirectoryEntry())
                            {
                                // FindByIdentity returns null when no account has this SID, which
                                // leaves guid null.
                                using (var user = UserPrincipal.FindByIdentity(principalContext, IdentityType.Sid, sidValue))
                                {
                                    var searchRoot = dir.Guid.ToString("B");
                                    if (user != null)
                                    {
                                        if (user.Guid.HasValue)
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
                    // Without a domain, the user is searched among the local machine's accounts
                    // instead.
                    using (var machineContext = new PrincipalContext(ContextType.Machine, System.Environment.MachineName))
                    {
                        using (var user = UserPrincipal.FindByIdentity(machineContext, IdentityType.Sid, sidValue))
                        {
                            var cName = machineContext.Name;
                            if (user != null)
                            {
                                // Local accounts yield their SID string, not a GUID, so the two
                                // branches return IDs of different shapes.
                                guid = user.Sid.ToString();
                            }
                        }
                    }
                }

                return guid;
            }

            throw new UnauthorizedAccessException("User's Windows credentials are invalid. " + sidValue);
        }

    }

    /// <summary>
    /// Body of token/refresh: the current access token and its refresh token.
    /// </summary>
    public class RefreshTokenModel
    {
        public string Token { get; set; }
        public string RefreshToken { get; set; }
    }

    /// <summary>
    /// Body of the login request.
    /// </summary>
    public class AuthModel
    {
        /// <summary>
        /// Username belonging to user
        /// </summary>
        /// <example>
        /// someuser
        /// </example>
        public string Username { get; set; }

        /// <summary>
        /// Password belonging to user
        /// </summary>
        ///  <example>
        /// somepasswordhere
        /// </example>
        public string Password { get; set; }
    }
}
