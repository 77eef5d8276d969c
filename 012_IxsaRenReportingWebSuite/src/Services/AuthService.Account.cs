/*
 * Signs users in against the system database and issues signed JWT access tokens, each paired with
 * a random refresh token. Both login paths load a LoginUser and turn it into a UserProfile holding
 * the user's companies and reports. They then call BuildToken, which puts the user id and active
 * company into the token claims. BuildToken also writes the last used company and a new refresh
 * token to per-user default rows, so each issued token replaces the stored refresh token.
 * RefreshAuthToken reads the claims back from an expired token and issues a new token only when
 * the presented refresh token matches the stored one. Signing and validation settings come from
 * the static Startup.JwtConfiguration.
 */
using Dapper;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using IxsaRen.Reporting.WebSuite.DTO;
using IxsaRen.Reporting.WebSuite.Models;
using IxsaRen.Reporting.WebSuite.Shared;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace IxsaRen.Reporting.WebSuite.Services
{
    public class AuthService : IAuthService
    {
        /// <summary>
        /// These keys name per-user default rows that GetUserDefault and UpdateUserDefault read and
        /// write; this class writes only the last used company key and the refresh token key.
        /// </summary>
        protected const string BASE_WEBSUITE_USER_DEFAULT_TOKEN = "EvroTro.";
        protected const string USER_DEFAULT_RESET_PASSWORD_TOKEN = BASE_WEBSUITE_USER_DEFAULT_TOKEN + "ResetPasswordToken";
        protected const string USER_DEFAULT_LAST_USED_COMPANY_TOKEN = BASE_WEBSUITE_USER_DEFAULT_TOKEN + "LastUsedCompany";
        protected const string USER_DEFAULT_DEFAULT_COMPANY_TOKEN = BASE_WEBSUITE_USER_DEFAULT_TOKEN + "DefaultCompany";
        protected const string USER_DEFAULT_REFRESH_TOKEN = BASE_WEBSUITE_USER_DEFAULT_TOKEN + "RefreshToken";

        private readonly AppConfig app;
        private readonly ISqlService sqlService;
        private readonly IConnectionService connection;
        private readonly IErrorService error;

        public AuthService(
            IConnectionService connection,
            ISqlService sqlService,
            IOptions<AppConfig> appConfig,
            IErrorService error)
        {
            app = appConfig.Value;
            this.sqlService = sqlService;
            this.connection = connection;
            this.error = error;
        }

        /// <summary>
        /// Password login: finds the user by name, checks the password against the stored encrypted
        /// value, then builds the profile and tokens. It returns a completed task holding null when
        /// the user is unknown, the password fails, or the user has no company to open. Any
        /// exception is logged and rethrown.
        /// </summary>
        public Task<LoginResponse> GetProjectCostLoginUser(string username, string password)
        {
            try
            {
                using (var cn = new SqlConnection(connection.GetConnectionString(DatabaseType.System)))
                {
                    cn.Open();
                    var parameters = new DynamicParameters();
                    sqlService.CreateSqlParameter(parameters, SqlParam.Username, username);
                    // QueryFirstOrDefault gives null when no row matches, which the next line
                    // turns into a refused login.
                    var user = cn.QueryFirstOrDefault<LoginUser>(sqlService.GetSql("Sql\\GetProjectCostUser.sql"), parameters, null, app.SqlCommandTimeout);

                    if (user == null) return Task.FromResult<LoginResponse>(null);

                    if (!Encryption.ValidatePassword(password, user.EncryptedPassword)) return Task.FromResult<LoginResponse>(null);

                    return BuildLoginResponse(BuildUserProfile(user));
                }
            }
            catch (Exception ex)
            {
                // The log entry is named after the method that raised the exception, taken from
                // its TargetSite.
                error.LogToSql(ex.TargetSite.Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Windows login: no password is checked here, because the Windows ID alone selects the
        /// user. Otherwise it follows the same profile and token path as the password login, but
        /// exceptions propagate without being logged.
        /// </summary>
        public Task<LoginResponse> GetWindowsLoginUser(string windowsID)
        {
            using (var cn = new SqlConnection(connection.GetConnectionString(DatabaseType.System)))
            {
                cn.Open();
                var parameters = new DynamicParameters();
                sqlService.CreateSqlParameter(parameters, SqlParam.WindowsID, windowsID);
                var user = cn.QueryFirstOrDefault<LoginUser>(sqlService.GetSql("Sql\\GetWindowsLoginUser.sql"), parameters, null, app.SqlCommandTimeout);

                if (user == null) return Task.FromResult<LoginResponse>(null);

                return BuildLoginResponse(BuildUserProfile(user));
            }
        }

        /// <summary>
        /// Uses the same lookup as the password login, but checks no password and creates no token.
        /// It returns null for an unknown user or for a user with no company to open.
        /// </summary>
        public Task<UserProfile> GetUserProfile(string username)
        {
            using (var cn = new SqlConnection(connection.GetConnectionString(DatabaseType.System)))
            {
                cn.Open();
                var parameters = new DynamicParameters();
                sqlService.CreateSqlParameter(parameters, SqlParam.Username, username);
                var user = cn.QueryFirstOrDefault<LoginUser>(sqlService.GetSql("Sql\\GetProjectCostUser.sql"), parameters, null, app.SqlCommandTimeout);

                if (user == null) return Task.FromResult<UserProfile>(null);

                return Task.FromResult(BuildUserProfile(user));
            }
        }

        /// <summary>
        /// The switch works only for a company in the user's own list, matched without regard to
        /// case. The token carries the stored spelling: a request for "abc" against company "ABC"
        /// gives a cmp claim of "ABC". An unknown company throws SecurityTokenException. Issuing
        /// the token also records the company as last used and replaces the refresh token.
        /// </summary>
        public AuthTokenResponse UpdateUserActiveCompany(string newCompany, string userID)
        {
            var company = GetUserCompanies(userID)?
                .FirstOrDefault(c => c != null && string.Equals(c.CompanyID, newCompany, StringComparison.OrdinalIgnoreCase));

            if (company == null) throw new SecurityTokenException("Invalid company");

            return BuildToken(userID, company.CompanyID);
        }

        private Task<LoginResponse> BuildLoginResponse(UserProfile user)
        {
            if (user == null) return Task.FromResult<LoginResponse>(null);

            // The token's cmp claim comes from the profile's ActiveCompany, so the company chosen
            // while building the profile is the one the token grants.
            var response = BuildToken(user.Id, user.ActiveCompany);

            return Task.FromResult(new LoginResponse()
            {
                Token = response.JWT,
                RefreshToken = response.RefreshToken,
                User = user
            });
        }

        /// <summary>
        /// This also has a side effect on its input: it may set DefaultCompany on the LoginUser it
        /// is given.
        /// </summary>
        private UserProfile BuildUserProfile(LoginUser user)
        {
            var companies = GetUserCompanies(user.UserId);

            // A user with no default company and no companies has no company to open, so no
            // profile is built and the login is refused.
            if (companies == null || (string.IsNullOrEmpty(user.DefaultCompany) && !companies.Any())) return null;

            // With no default set, the first company returned becomes the default. For example,
            // companies [A, B] with no default give A, and reports are then loaded from A's
            // database.
            if (string.IsNullOrEmpty(user.DefaultCompany))
            {
                user.DefaultCompany = companies.FirstOrDefault().CompanyID;
            }

            // Reports are read using the default company, and a null result becomes an empty list,
            // so a profile never carries null reports.
            return new UserProfile(user, companies)
            {
                IsWindowsUser = app.UseWindowsAuthentication,
                Reports = GetReports(user.DefaultCompany, user.UserId) ?? new List<Report>()
            };
        }

        /// <summary>
        /// Reads the user's companies from the system database, passing the user id as the Username
        /// parameter. Dapper's Query buffers results by default, so the list is filled before the
        /// connection is disposed.
        /// </summary>
        private IEnumerable<Models.Company> GetUserCompanies(string userId)
        {
            using (var cn = new SqlConnection(connection.GetConnectionString(DatabaseType.System)))
            {
                cn.Open();
                var parameters = new DynamicParameters();
                sqlService.CreateSqlParameter(parameters, SqlParam.Username, userId);
                return cn.Query<Models.Company>(sqlService.GetSql("Sql\\GetUserCompanies.sql"), parameters);
            }
        }

        /// <summary>
        /// Reads reports from the company's own database, through the ProjectCost connection for
        /// activeCompany, not from the system database. Any failure, including a missing company
        /// database, is logged and gives an empty list, so a login still succeeds without reports.
        /// </summary>
        public IEnumerable<Report> GetReports(string activeCompany, string userID)
        {
            try
            {
                var parameters = new DynamicParameters();
                sqlService.CreateSqlParameter(parameters, SqlParam.Username, userID);
                using (var cn = new SqlConnection(connection.GetConnectionString(DatabaseType.ProjectCost, activeCompany)))
                {
                    cn.Open();
                    return cn.Query<Report>(sqlService.GetSql("Sql\\GetUserReports.sql"), parameters);
                }
            }
            catch (Exception ex)
            {
                error.LogToSql("GetReports()", ex);
                return new List<Report>();
            }
        }


        /// <summary>
        /// The token's lifetime is not checked, but its signature and algorithm are. The id and cmp
        /// claims must be present, or First throws. The presented refresh token must equal the
        /// stored one exactly. Because BuildToken stores a fresh refresh token on every call, a
        /// refresh token that has already been used no longer matches.
        /// </summary>
        public AuthTokenResponse RefreshAuthToken(string token, string refreshToken)
        {
            try
            {
                var principal = GetPrincipalFromExpiredToken(token);
                var id = principal.Claims.First(c => c.Type == "id").Value;
                var activeCompany = principal.Claims.First(c => c.Type == "cmp").Value;

                var storedRefreshToken = GetUserDefault(USER_DEFAULT_REFRESH_TOKEN, id);

                if (storedRefreshToken != refreshToken) throw new SecurityTokenException("Invalid refresh token");

                return BuildToken(id, activeCompany);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Works on a clone of the shared validation parameters, so switching off the lifetime
        /// check here leaves bearer validation of ordinary requests unchanged.
        /// </summary>
        private ClaimsPrincipal GetPrincipalFromExpiredToken(string token)
        {
            var tokenHandler = new JwtSecurityTokenHandler();
            SecurityToken securityToken;

            var validationParams = Startup.JwtConfiguration.TokenValidationParameters.Clone();
            validationParams.ValidateLifetime = false; //Accept expired tokens

            var principal = tokenHandler.ValidateToken(token, validationParams, out securityToken);

            var jwtSecurityToken = securityToken as JwtSecurityToken;

            // Rejects a token whose header names any algorithm other than the HMAC-SHA256 one used
            // for signing, even if it passed validation.
            if (jwtSecurityToken == null || !jwtSecurityToken.Header.Alg.Equals(SecurityAlgorithms.HmacSha256Signature, StringComparison.InvariantCultureIgnoreCase))
            {
                throw new SecurityTokenException("Invalid token");
            }

            return principal;
        }

        /// <summary>
        /// The username argument fills the id claim and is also the key for the per-user default
        /// rows. A token issued at time T expires at T plus JwtExpiryMinutes, and with the zero
        /// ClockSkew set in Startup it is rejected right after that.
        /// </summary>
        private AuthTokenResponse BuildToken(string username, string activeCompany)
        {
            var date = System.DateTime.UtcNow;

            var claims = new[]
             {
                new Claim("id", username, "string"),
                new Claim("cmp", activeCompany, "string"),
                new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString()),
                new Claim(JwtRegisteredClaimNames.Iat, date.ToUniversalTime().ToString(), ClaimValueTypes.Integer64)
            };

            var token = new JwtSecurityToken(
                claims: claims,
                notBefore: date,
                expires: date.Add(System.TimeSpan.FromMinutes(Startup.JwtConfiguration.JwtExpiryMinutes)),
                signingCredentials: Startup.JwtConfiguration.SigningCredentials
                );

            // Runs on every login, refresh and company switch, so the last used company always
            // tracks the most recently issued token.
            UpdateUserDefault(USER_DEFAULT_LAST_USED_COMPANY_TOKEN, activeCompany, username);

            return new AuthTokenResponse()
            {
                JWT = Startup.JwtConfiguration.TokenValidator.WriteToken(token),
                RefreshToken = BuildRefreshToken(username)
            };
        }

        /// <summary>
        /// Turns 32 random bytes from the cryptographic generator into a 44-character Base64
        /// string. It then stores that string as the user's refresh token, overwriting the previous
        /// one.
        /// </summary>
        private string BuildRefreshToken(string id)
        {
            string token = null;
            var tokenBytes = new byte[32];

            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(tokenBytes);
                token = Convert.ToBase64String(tokenBytes);

                if (token != null)
                {
                    UpdateUserDefault(USER_DEFAULT_REFRESH_TOKEN, token, id);
                    return token;
                }

                return token;
            }
        }

        /// <summary>
        /// Writes one value keyed by user id and default type; Dapper opens the closed connection
        /// for the call and closes it afterwards.
        /// </summary>
        private void UpdateUserDefault(string defaultType, string defaultValue, string id)
        {
            using (var cn = new SqlConnection(connection.GetConnectionString(DatabaseType.System)))
            {
                var parameters = new DynamicParameters();
                sqlService.CreateSqlParameter(parameters, SqlParam.Username, id);
                sqlService.CreateSqlParameter(parameters, SqlParam.DefaultType, defaultType);
                sqlService.CreateSqlParameter(parameters, SqlParam.DefaultValue, defaultValue);
                cn.Execute(sqlService.GetSql("Sql\\UpdateUserDefault.sql"), parameters);
            }
        }

        /// <summary>
        /// Returns null when no value is stored for this user and type.
        /// </summary>
        private string GetUserDefault(string defaultType, string id)
        {
            using (var cn = new SqlConnection(connection.GetConnectionString(DatabaseType.System)))
            {
                var parameters = new DynamicParameters();
                sqlService.CreateSqlParameter(parameters, SqlParam.Username, id);
                sqlService.CreateSqlParameter(parameters, SqlParam.DefaultType, defaultType);
                return cn.QueryFirstOrDefault<string>(sqlService.GetSql("Sql\\GetUserDefault.sql"), parameters);
            }
        }
    }
}
