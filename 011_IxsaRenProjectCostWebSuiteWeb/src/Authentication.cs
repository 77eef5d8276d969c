/*
 * Authenticates Web API requests in a message handler and exposes the resulting login user id to
 * the rest of the app. CreateToken issues a signed JWT carrying a login user id and the app role.
 * SendAsync first tries to validate such a bearer token, then falls back to an authenticated
 * Windows identity mapped to a login id through DataAccess. Both paths attach the same two custom
 * claims, which LoginUserId and IsWindowsIdentity then read from HttpContext.Current.User. Every
 * path, including failure, forwards the request to the inner handler, so no request is rejected
 * here.
 */
using Microsoft.IdentityModel.Tokens;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    internal class Authentication : DelegatingHandler
    {
        /// <summary>
        /// Value of the custom Role claim that an authenticated identity must carry; the readers
        /// below ignore identities without it.
        /// </summary>
        internal const string AuthorizationRole = "ProjectCostUser";
        private const string LoginUserIdClaimType = "LoginUserId";
        private const string RoleClaimType = "Role";
        private const string SecKeySalt = "SECURITY_KEY_SALT_PLACEHOLDER";

        /// <summary>
        /// True only for a Windows-authenticated user that also got the role claim; a user
        /// validated through a JWT yields false.
        /// </summary>
        internal static bool IsWindowsIdentity => HttpContext.Current?.User?.Identity is ClaimsIdentity identity && identity.HasClaim(RoleClaimType, AuthorizationRole) && identity is WindowsIdentity;

        internal static string LoginUserId
        {
            get
            {
                // Yields null outside a request, for a non-claims identity, or when the Role claim
                // is absent or has another value; with duplicate LoginUserId claims the first one
                // wins.
                if (HttpContext.Current?.User?.Identity is ClaimsIdentity identity && identity.HasClaim(RoleClaimType, AuthorizationRole))
                    return identity.Claims.FirstOrDefault(c => c.Type == LoginUserIdClaimType)?.Value;

                return null;
            }
        }

        internal static string CreateToken(string loginUserId)
        {
            var now = DateTime.UtcNow;
            // Tokens stay valid for seven days from issue; after that the lifetime check in
            // TryRetrieveTokenAsync rejects them.
            var expires = DateTime.UtcNow.AddDays(7);
            
            var handler = new JwtSecurityTokenHandler();

            var claims = new ClaimsIdentity();

            claims.AddClaims(new[]
            {
                new Claim(LoginUserIdClaimType, loginUserId),
                new Claim(RoleClaimType, AuthorizationRole)
            });

            // The key is the configured security key plus the salt, encoded with the system
            // default encoding; it must be built the same way in TryRetrieveTokenAsync or every
            // signature check fails.
            var key = new SymmetricSecurityKey(System.Text.Encoding.Default.GetBytes(DataAccess.AppSettings.SecurityKey + SecKeySalt));
            var credentials = new SigningCredentials(key, "http://www.w3.org/2001/04/xmldsig-more#hmac-sha256");

            // Issuer and audience are null, which is why validation turns both checks off.
            var securityToken = handler.CreateJwtSecurityToken(null, null, claims, now, expires, now, credentials);
            return handler.WriteToken(securityToken);
        }

        /// <summary>
        /// Tries the bearer token first, then Windows authentication; whichever succeeds, or if
        /// neither does, the request continues down the pipeline and authorization is left to later
        /// stages.
        /// </summary>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (await TryRetrieveTokenAsync(request))
                return await base.SendAsync(request, cancellationToken);

            if (await TryRetrieveWindowsAuthenticationAsync(request))
                return await base.SendAsync(request, cancellationToken);

            return await base.SendAsync(request, cancellationToken);
        }

        private static async Task<bool> TryRetrieveTokenAsync(HttpRequestMessage request)
        {
            AuthenticationHeaderValue authz = request.Headers.Authorization;
            if (authz != null && authz.Scheme.Equals("Bearer", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    var key = new SymmetricSecurityKey(System.Text.Encoding.Default.GetBytes(DataAccess.AppSettings.SecurityKey + SecKeySalt));
                    var handler = new JwtSecurityTokenHandler();
                    var validations = new TokenValidationParameters
                    {
                        AuthenticationType = "JWT",
                        IssuerSigningKey = key,
                        LifetimeValidator = delegate (DateTime? notBefore, DateTime? expires, SecurityToken securityToken, TokenValidationParameters validationParameters)
                        {
                            bool valid = true;

                            if (notBefore.HasValue && notBefore.Value >= DateTime.UtcNow)
                                valid = false;

                            if (expires.HasValue && expires.Value <= DateTime.UtcNow)
                                valid = false;

                            return valid;
                        },
                        ValidateIssuerSigningKey = true,
                        ValidateLifetime = true,
                        ValidateAudience = false,
                        ValidateIssuer = false
                    };

                    // Throws when the signature or lifetime check fails, which the catch blocks
                    // turn into a logged warning and a false result.
                    var principal = handler.ValidateToken(authz.Parameter, validations, out var token);
                    
                    if (principal.Identity is ClaimsIdentity identity)
                    {
                        var loginUserId = identity.Claims.FirstOrDefault(c => c.Type == LoginUserIdClaimType);

                        if (loginUserId != null)
                        {
                            var role = identity.Claims.FirstOrDefault(c => c.Type == RoleClaimType);

                            // Copying the values into the standard name and role claim types lets
                            // role checks based on ClaimTypes.Role see the app role.
                            if (role != null)
                                identity.AddClaims(new[] { new Claim(ClaimTypes.Name, loginUserId.Value), new Claim(ClaimTypes.Role, role.Value) });
                        }
                    }

                    // HttpContext.Current.User must be set before the return, because LoginUserId
                    // reads it; a valid token whose Role claim differs from AuthorizationRole
                    // still returns false.
                    Thread.CurrentPrincipal = principal;
                    HttpContext.Current.User = principal;

                    return !string.IsNullOrWhiteSpace(LoginUserId);
                }
                catch (SecurityTokenValidationException exception)
                {
                    await Log.WarnAsync("Authentication Exception", LoginUserId, exception);
                }
                catch (Exception exception)
                {
                    await Log.WarnAsync("Authentication Exception", LoginUserId, exception);
                }
            }

            return false;
        }

        private static async Task<bool> TryRetrieveWindowsAuthenticationAsync(HttpRequestMessage requestMessage)
        {
            try
            {
                // Only an authenticated, non-anonymous, non-guest Windows identity from the
                // request context is considered.
                if (requestMessage.GetRequestContext()?.Principal?.Identity is WindowsIdentity identity && identity.IsAuthenticated == true && identity.IsAnonymous == false && identity.IsGuest == false)
                {
                    var loginUserId = await DataAccess.GetLoginUserIdAsync(identity).ConfigureAwait(false);

                    if (!string.IsNullOrWhiteSpace(loginUserId))
                    {
                        // Adds the custom claims read by LoginUserId and IsWindowsIdentity, plus a
                        // claim of the identity's own role claim type so IsInRole on it recognises
                        // the app role.
                        identity.AddClaims(new[] { new Claim(LoginUserIdClaimType, loginUserId), new Claim(RoleClaimType, AuthorizationRole), new Claim(identity.RoleClaimType, AuthorizationRole) });

                        return true;
                    }
                }
            }
            catch (Exception exception)
            {
                await Log.WarnAsync("Authentication Exception", exception: exception).ConfigureAwait(false);
            }

            return false;
        }
    }
}
