/*
 * Authenticates users against the ProjectCost database and issues HMAC-signed JWTs, each paired
 * with a random refresh token. The password login and the Windows-ID login each load a LoginUser
 * row and build a UserProfile from the user's companies and from the reports of the default
 * company. They then pass the profile's Id and ActiveCompany to BuildToken. BuildToken records the
 * active company as a user default and, through BuildRefreshToken, stores a fresh refresh token,
 * so every issued token replaces the refresh token stored before it. RefreshAuthToken reissues a
 * token only when the supplied refresh token equals the stored one. Each database call opens and
 * disposes its own SqlConnection.
 */
using Microsoft.Extensions.Options;
using Dapper;
using IxsaRen.ProjectCost.WebSuite.Reporting.Models;
using System.Data;
using System.Data.SqlClient;
using IxsaRen.ProjectCost.WebSuite.Reporting.DTO;
using System.Threading.Tasks;
using IxsaRen.ProjectCost.WebSuite.Reporting.Shared;
using System.Linq;
using System.Collections.Generic;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System;
using System.Text;
using System.Security.Cryptography;

namespace IxsaRen.ProjectCost.WebSuite.Reporting.Services {

  public class AuthService : IAuthService {
    /// <summary>
    /// The user-default keys below are this prefix plus a suffix; UpdateUserDefault and
    /// GetUserDefault pass them as the DefaultType parameter, so they must match the stored values
    /// exactly.
    /// </summary>
    protected const string BASE_WEBSUITE_USER_DEFAULT_TOKEN = "VelvodorReporting.";
    protected const string USER_DEFAULT_RESET_PASSWORD_TOKEN = BASE_WEBSUITE_USER_DEFAULT_TOKEN + "ResetPasswordToken";
    protected const string USER_DEFAULT_LAST_USED_COMPANY_TOKEN = BASE_WEBSUITE_USER_DEFAULT_TOKEN + "LastUsedCompany";
    protected const string USER_DEFAULT_DEFAULT_COMPANY_TOKEN = BASE_WEBSUITE_USER_DEFAULT_TOKEN + "DefaultCompany";
    protected const string USER_DEFAULT_REFRESH_TOKEN = BASE_WEBSUITE_USER_DEFAULT_TOKEN + "RefreshToken";
    private readonly AppConfig app;
    private readonly ISqlService sqlService;
    private readonly IConnectionService connection;
    private readonly IErrorService error;

    public AuthService(IConnectionService connection,
                       ISqlService sqlService,
                       IOptions<AppConfig> appConfig,
                       IErrorService error)
    {
      this.app = appConfig.Value;
      this.sqlService = sqlService;
      this.connection = connection;
      this.error = error;
    }

    /// <summary>
    /// Runs synchronously and wraps the result in a completed Task. A null result means either an
    /// unknown username or a failed Encryption.ValidatePassword check against the stored encrypted
    /// password, so callers cannot tell the two apart.
    /// </summary>
    public Task<LoginResponse> GetProjectCostLoginUser(string username, string password)
    {

      LoginUser user;
      using(var pcConnection = new SqlConnection(connection.GetConnectionString(DatabaseType.ProjectCost)))
        {
          pcConnection.Open();
          var parameters = new DynamicParameters();
          sqlService.CreateSqlParameter(parameters, SqlParam.UserID, username);
          user = pcConnection.QueryFirstOrDefault<LoginUser>(sqlService.GetSql(@"Sql\GetProjectCostUser.sql"),parameters,commandTimeout: app.SqlCommandTimeout,commandType: CommandType.Text); 
          if(user == null)
          {
            return Task.FromResult<LoginResponse>(null);
          }
          var isPasswordValid = Encryption.ValidatePassword(password, user.EncryptedPassword);
          if(!isPasswordValid)
          {
            return Task.FromResult<LoginResponse>(null);
          }
          // A null profile, which means no company to open, gives a null response as above.
          return BuildLoginResponse(BuildUserProfile(user));
        }
    }

    /// <summary>
    /// Looks the user up by Windows ID alone; no password is checked in this method, and an unknown
    /// ID yields a null response.
    /// </summary>
    public Task<LoginResponse> GetWindowsLoginUser(string windowsID)
    {
      LoginUser user;
      using(var pcConnection = new SqlConnection(connection.GetConnectionString(DatabaseType.ProjectCost)))
      {
        pcConnection.Open();
        var parameters = new DynamicParameters();
        sqlService.CreateSqlParameter(parameters, SqlParam.WindowsID, windowsID);
        user = pcConnection.QueryFirstOrDefault<LoginUser>(sqlService.GetSql(@"Sql\GetWindowsLoginUser.sql"),parameters,commandTimeout: app.SqlCommandTimeout, commandType: CommandType.Text);
        if(user == null)
        {
          return Task.FromResult<LoginResponse>(null);
        }
        return BuildLoginResponse(BuildUserProfile(user));
      }
    }

    /// <summary>
    /// Uses the same lookup as the password login but checks no password and issues no token. The
    /// profile is built after the using block, so this connection is already disposed while
    /// BuildUserProfile opens its own.
    /// </summary>
    public Task<UserProfile> GetUserProfile(string username)
    {
      LoginUser user;
      using(var pcConnection = new SqlConnection(connection.GetConnectionString(DatabaseType.ProjectCost)))
      {
        pcConnection.Open();
        var parameters = new DynamicParameters();
        sqlService.CreateSqlParameter(parameters, SqlParam.UserID, username);
        user = pcConnection.QueryFirstOrDefault<LoginUser>(sqlService.GetSql(@"Sql\GetProjectCostUser.sql"),parameters,commandTimeout: app.SqlCommandTimeout,commandType: CommandType.Text); 
        if(user == null)
        {
          return Task.FromResult<UserProfile>(null);
        }
      } 
      return Task.FromResult(BuildUserProfile(user));
    }

    /// <summary>
    /// Company IDs are compared trimmed and case-insensitively, so " ab1 " matches "AB1". The new
    /// token still carries newCompany exactly as given, untrimmed. Throws SecurityTokenException
    /// when the user has no matching company.
    /// </summary>
    public AuthTokenResponse UpdateUserActiveCompany(string newCompany, string userID)
    {
      var companies = GetUserCompanies(userID);
      if (companies == null || !companies.Any(c => c != null && string.Equals(c.CompanyID?.Trim(), newCompany?.Trim(), StringComparison.OrdinalIgnoreCase)))
      {
        throw new SecurityTokenException("Invalid company");
      }
      return BuildToken(userID, newCompany);
    }

    /// <summary>
    /// Turns a null profile into a null response. Otherwise it issues a token for the profile's Id
    /// and ActiveCompany, which also stores a new refresh token and the last-used company.
    /// </summary>
    private Task<LoginResponse> BuildLoginResponse(UserProfile user)
    {
        if (user == null) return Task.FromResult<LoginResponse>(null);
        var tokenResponse = BuildToken(user.Id, user.ActiveCompany);
        return Task.FromResult(new LoginResponse
        {
          Token = tokenResponse.JWT,
          RefreshToken = tokenResponse.RefreshToken,
          User = user
        });
      
    }

    /// <summary>
    /// When DefaultCompany is empty, it is overwritten on the passed LoginUser with the first
    /// company's ID. A user who has a default company but no company rows still gets a profile.
    /// Reports are loaded for the default company.
    /// </summary>
    private UserProfile BuildUserProfile(LoginUser user)
    {
      var companies = GetUserCompanies(user.UserId);
      // A user with no default company and no companies has no company to open.
      if(companies == null || (string.IsNullOrEmpty(user.DefaultCompany) && !companies.Any())) {
        return null;
      }

      if(string.IsNullOrEmpty(user.DefaultCompany))
      {
        user.DefaultCompany = companies.FirstOrDefault().CompanyID;
      }
      var userProfile = new UserProfile(user, companies);
      userProfile.IsWindowsUser = app.UseWindowsAuthentication; 
      userProfile.Reports = GetReports(user.DefaultCompany, user.UserId);
      return userProfile;
    }

    /// <summary>
    /// buffered: true reads every row into memory before the connection is disposed. Without it,
    /// enumerating the result after return would run against a closed connection.
    /// </summary>
    private IEnumerable<Company> GetUserCompanies(string userId)
    {
      using(var pcConnection = new SqlConnection(connection.GetConnectionString(DatabaseType.ProjectCost)))
      {
        pcConnection.Open();
        var parameters = new DynamicParameters();
        sqlService.CreateSqlParameter(parameters, SqlParam.UserID, userId);
        var companies = pcConnection.Query<Company>(sqlService.GetSql(@"Sql\GetUserCompanies.sql"),parameters,buffered: true);      
        return companies;
      }
    }

    /// <summary>
    /// Connects to the company-specific database chosen by activeCompany. On any failure, including
    /// an unknown company, the error is logged and an empty list is returned, so building a profile
    /// does not fail because of reports.
    /// </summary>
    public IEnumerable<Report> GetReports(string activeCompany, string userID)
    {
      try{
        var parameters = new DynamicParameters();
        sqlService.CreateSqlParameter(parameters, SqlParam.UserID, userID);
        using(var pcConnection = new SqlConnection(connection.GetConnectionString(DatabaseType.ProjectCostUser,activeCompany)))
        {
          pcConnection.Open();
          var report = pcConnection.Query<Report>(sqlService.GetSql(@"Sql\GetUserReports.sql"),parameters,buffered: true);       
          return report;
        }
      }
      catch(Exception e)
      {
        error.LogToSql("GetReports()",e);
        return new List<Report>();
      }
    }

    /// <summary>
    /// Reads the "id" and "cmp" claims from the old token; First throws if either claim is missing.
    /// The stored refresh token must equal the supplied one exactly, and on success a new pair is
    /// issued, so the refresh token just used stops matching.
    /// </summary>
    public AuthTokenResponse RefreshAuthToken(string token, string refreshToken)
    {
      try{
      var principal = GetPrincipalFromExpiredToken(token);
      var userID = principal.Claims.First(c => c.Type == "id").Value;
      var activeCompany = principal.Claims.First(c => c.Type == "cmp").Value;
      
      var refresh = GetUserDefault(USER_DEFAULT_REFRESH_TOKEN,userID);  
      if (refresh != refreshToken)
      {
          throw new SecurityTokenException("Invalid refresh token");
      }
      return BuildToken(userID, activeCompany);
      } 
      catch(Exception e)
      {
        throw e;
      }     
    }

    /// <summary>
    /// The shared validation parameters are cloned so that switching off the lifetime check affects
    /// only this call and not the bearer middleware. The signature is still validated, so an
    /// expired token is accepted here but a tampered one is not.
    /// </summary>
    private ClaimsPrincipal GetPrincipalFromExpiredToken(string token)
    {
      var tokenHandler = new JwtSecurityTokenHandler();
      var validationParameters = Startup.JwtConfiguration.TokenValidationParameters.Clone();
      validationParameters.ValidateLifetime = false;
      var claimsPrincipal = tokenHandler.ValidateToken(token,validationParameters, out var securityToken);
      // Rejects any token whose header algorithm is not the HMAC-SHA256 that BuildToken signs with,
      // so a token signed another way cannot be accepted even when the key validates it.
      if (!(securityToken is JwtSecurityToken jwtSecurityToken) || !jwtSecurityToken.Header.Alg.Equals(SecurityAlgorithms.HmacSha256Signature, StringComparison.InvariantCultureIgnoreCase))
      {
          throw new SecurityTokenException("Invalid token");
      }
      return claimsPrincipal;
    }
    /// <summary>
    /// username carries the user ID and becomes the "id" claim. Expiry is now plus
    /// JwtExpiryMinutes; for example, 30 gives a token valid until 30 minutes after issue. Each
    /// call writes the last-used company and stores a new refresh token as side effects.
    /// </summary>
    private AuthTokenResponse BuildToken(string username, string activeCompany)
    {
        var now = DateTime.UtcNow;
        var claims = new Claim[]
            {
                new Claim("id", username, "string"),
                new Claim("cmp", activeCompany, "string"),
                new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString()),
                new Claim(JwtRegisteredClaimNames.Iat, now.ToUniversalTime().ToString(), ClaimValueTypes.Integer64)
            };
        var token = new JwtSecurityToken(claims: claims, notBefore: now, 
                                          expires: now.Add(TimeSpan.FromMinutes(Startup.JwtConfiguration.JwtExpiryMinutes)),
                                          signingCredentials: Startup.JwtConfiguration.SigningCredentials);
        UpdateUserDefault(USER_DEFAULT_LAST_USED_COMPANY_TOKEN, activeCompany, username);                                  
        return new AuthTokenResponse
        {
            JWT = Startup.JwtConfiguration.TokenValidator.WriteToken(token),
            RefreshToken = BuildRefreshToken(username)
        };
    }

    /// <summary>
    /// 32 random bytes from the cryptographic generator Base64-encode to a 44-character string.
    /// That string is saved as the user's refresh-token default before it is returned.
    /// </summary>
    private string BuildRefreshToken(string id)
    {
      string refreshToken = null;
      var randomNumber = new byte[32];
      using (var rng = RandomNumberGenerator.Create())
      {
          rng.GetBytes(randomNumber);
          refreshToken = Convert.ToBase64String(randomNumber);
      }
      if(refreshToken != null)
      {
        UpdateUserDefault(USER_DEFAULT_REFRESH_TOKEN, refreshToken, id);
      }
      return refreshToken;
    }

    /// <summary>
    /// The connection is never opened here; Dapper opens a closed connection for the Execute call
    /// and closes it afterwards.
    /// </summary>
    private void UpdateUserDefault(string defaultType, string defaultValue, string id)
    {
      using(var pcConnection = new SqlConnection(connection.GetConnectionString(DatabaseType.ProjectCost)))
      {
        var parameters = new DynamicParameters();
        sqlService.CreateSqlParameter(parameters, SqlParam.UserID, id);
        sqlService.CreateSqlParameter(parameters, SqlParam.DefaultType, defaultType);
        sqlService.CreateSqlParameter(parameters, SqlParam.Default, defaultValue);         
        pcConnection.Execute(sqlService.GetSql(@"Sql\UpdateUserDefault.sql"),param: parameters);
      }     
    }

    /// <summary>
    /// Returns the first column of the first row, or null when the user has no stored value of this
    /// type.
    /// </summary>
    private string GetUserDefault(string defaultType, string id)
    {
      using(var pcConnection = new SqlConnection(connection.GetConnectionString(DatabaseType.ProjectCost)))
      {
        var parameters = new DynamicParameters();
        sqlService.CreateSqlParameter(parameters, SqlParam.UserID, id);
        sqlService.CreateSqlParameter(parameters, SqlParam.DefaultType, defaultType);
        return pcConnection.QueryFirstOrDefault<string>(sqlService.GetSql(@"Sql\GetUserDefault.sql"), parameters);
      }     
    }
  }
}
