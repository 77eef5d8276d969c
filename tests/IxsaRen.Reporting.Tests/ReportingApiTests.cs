/*
 * Runs one reporting API in memory with TestServer and checks its HTTP answers. The constructor
 * makes the given app the entry assembly and builds the host from the app's own builder, with the
 * repository folder as content root and two overriding settings. Each test then sends requests
 * through the shared client. Subclasses supply the app's signing credentials, its claim names and
 * access to its SQL service. Every token is minted here with the same claims, so the apps differ
 * only in how tokens are signed and named. With no database present, a request that reached the
 * database shows up as a 500 whose body mentions SQL Server.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;
using Xunit;

// Each app keeps its JWT settings in a static and reads its SQL scripts from the entry assembly:
// one app at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxsaRen.Reporting.Tests
{
    /// <summary>
    /// The jobs of one reporting API, run through its own Program, Startup, controllers and services
    /// with the shipped appsettings.json. No SQL Server runs here, so the jobs that need it are
    /// followed up to the database call and its error answer.
    /// </summary>
    public abstract class ReportingApiTests : IDisposable
    {
        private readonly TestServer server;
        protected readonly HttpClient client;

        protected ReportingApiTests(Assembly app, Func<IWebHostBuilder> createBuilder, string folder)
        {
            // This is set before createBuilder runs, so anything the host reads from the entry
            // assembly during startup finds this app and not the test runner.
            Assembly.SetEntryAssembly(app);
            server = new TestServer(createBuilder()
                .UseContentRoot(Path.Combine(RepositoryRoot(), folder))
                .ConfigureAppConfiguration((context, config) => config.AddInMemoryCollection(new Dictionary<string, string>
                {
                    ["App:Title"] = "Reports of Test",
                    ["App:UseWindowsAuthentication"] = "true",
                })));
            // The client's base address is the test server's, so relative URIs such as
            // "api/config" go to the app in memory.
            client = server.CreateClient();
        }

        /// <summary>
        /// xUnit makes a new instance for each test, so every test builds and disposes its own
        /// server and client.
        /// </summary>
        public void Dispose()
        {
            client.Dispose();
            server.Dispose();
        }

        protected IServiceProvider Services => server.Services;
        protected abstract SigningCredentials SigningCredentials { get; }
        protected abstract string UserKey { get; }
        protected abstract string CompanyKey { get; }
        protected abstract string GetSql(string file);
        protected abstract IEnumerable<string> ParameterNames();

        [Fact]
        public void ConfigAnswersTheConfiguredSettings()
        {
            var config = Json(client.GetAsync("api/config").Result, HttpStatusCode.OK);
            Assert.Equal("Reports of Test", config.GetProperty("appTitle").GetString());
            Assert.True(config.GetProperty("useWindowsAuthentication").GetBoolean());
        }

        [Fact]
        public void LoginReachesTheDatabaseAndAnswersItsError()
        {
            // A non-blank password goes on to the database call, and the failure comes back as a
            // 500 carrying the SQL Server error text. A password of only a space is answered with
            // 400 instead.
            var response = Post("api/user/login", new { username = "USER1", password = "secret" });
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Contains("SQL Server", response.Content.ReadAsStringAsync().Result);

            Assert.Equal(HttpStatusCode.BadRequest, Post("api/user/login", new { username = "USER1", password = " " }).StatusCode);
        }

        [Fact]
        public void TokenSignedByTheAppIsValidatedAndRefreshedUpToTheStoredRefreshToken()
        {
            // The token carries the claims id USER1 and cmp TWO. The auth answer must return them
            // under this app's UserKey and CompanyKey names.
            var token = Token(SigningCredentials, DateTime.UtcNow.AddMinutes(5));
            var claims = Json(Get("api/user/auth", token), HttpStatusCode.OK);
            Assert.Equal("USER1", claims.GetProperty(UserKey).GetString());
            Assert.Equal("TWO", claims.GetProperty(CompanyKey).GetString());

            // An expired token still refreshes: signature and algorithm pass, and the stored refresh
            // token is then read from the database.
            var expired = Token(SigningCredentials, DateTime.UtcNow.AddSeconds(-1));
            var refresh = Post("api/user/token/refresh", new { token = expired, refreshToken = "stored" });
            Assert.Equal(HttpStatusCode.InternalServerError, refresh.StatusCode);
            Assert.Contains("SQL Server", refresh.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void TokensThatAreExpiredForeignOrMissingAreRefused()
        {
            // Three requests to auth must each get 401: an expired token signed with the app's own
            // credentials, a live token signed with another key, and a request with no token.
            Assert.Equal(HttpStatusCode.Unauthorized, Get("api/user/auth", Token(SigningCredentials, DateTime.UtcNow.AddSeconds(-1))).StatusCode);
            // Sixty-four ASCII 'k' characters make a 64-byte HMAC key, enough for HMAC-SHA256
            // signing.
            var foreign = Token(new SigningCredentials(new SymmetricSecurityKey(Encoding.UTF8.GetBytes(new string('k', 64))), SecurityAlgorithms.HmacSha256Signature), DateTime.UtcNow.AddMinutes(5));
            Assert.Equal(HttpStatusCode.Unauthorized, Get("api/user/auth", foreign).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, Get("api/user/auth", null).StatusCode);

            var refresh = Post("api/user/token/refresh", new { token = foreign, refreshToken = "stored" });
            Assert.Equal(HttpStatusCode.InternalServerError, refresh.StatusCode);
            // The foreign token also gets a 500 on refresh, but its body has no SQL Server text.
            // That separates it from the database error a correctly signed token produces.
            Assert.DoesNotContain("SQL Server", refresh.Content.ReadAsStringAsync().Result);
            // An empty refresh token is answered with 400.
            Assert.Equal(HttpStatusCode.BadRequest, Post("api/user/token/refresh", new { token = foreign, refreshToken = "" }).StatusCode);
        }

        [Fact]
        public void CompanySwitchNeedsACompanyAndChecksItAgainstTheUsersCompanies()
        {
            var token = Token(SigningCredentials, DateTime.UtcNow.AddMinutes(5));
            // With a valid token, a PUT with no newCompany query value is answered with 400.
            // Without a token the same change is answered with 401.
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Put, "api/user/company", token, null).StatusCode);
            // The user's companies are read from the database before any token is issued.
            var response = Send(HttpMethod.Put, "api/user/company?newCompany=ONE", token, null);
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Contains("SQL Server", response.Content.ReadAsStringAsync().Result);
            Assert.Equal(HttpStatusCode.Unauthorized, Send(HttpMethod.Put, "api/user/company?newCompany=ONE", null, null).StatusCode);
        }

        [Theory]
        [InlineData("Sql\\GetProjectCostUser.sql")]
        [InlineData("Sql\\GetWindowsLoginUser.sql")]
        [InlineData("Sql\\GetUserCompanies.sql")]
        [InlineData("Sql\\GetUserReports.sql")]
        [InlineData("Sql\\GetUserDefault.sql")]
        [InlineData("Sql\\UpdateUserDefault.sql")]
        [InlineData("Sql\\LogError.sql")]
        public void ScriptsAreServedAndTakeOnlyTheParametersTheServicesName(string file)
        {
            // Names are compared ignoring case, and a script may use fewer names than the service
            // offers. For example, a script using @UserId passes only if "@UserId" (in any case)
            // is among ParameterNames.
            var sql = GetSql(file);
            var used = Regex.Matches(sql, @"@\w+").Select(m => m.Value).Distinct().ToList();
            Assert.False(string.IsNullOrWhiteSpace(sql));
            // Except yields each distinct "@name" in the script that is not among ParameterNames.
            // The assertion therefore fails, and lists them, if the script uses any name the
            // service never creates.
            Assert.Empty(used.Except(ParameterNames(), StringComparer.OrdinalIgnoreCase));
        }

        private static string Token(SigningCredentials credentials, DateTime expires)
        {
            var claims = new[] { new Claim("id", "USER1", "string"), new Claim("cmp", "TWO", "string") };
            // The token is valid from ten minutes before it expires. For expires = now − 1 s,
            // notBefore is now − 10 min 1 s, so only the expiry is wrong. For expires = now + 5
            // min, notBefore is now − 5 min. No issuer or audience is set.
            return new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(claims: claims, notBefore: expires.AddMinutes(-10), expires: expires, signingCredentials: credentials));
        }

        private HttpResponseMessage Get(string uri, string token) => Send(HttpMethod.Get, uri, token, null);

        private HttpResponseMessage Post(string uri, object body) => Send(HttpMethod.Post, uri, null, body);

        /// <summary>
        /// A bearer header is added only when a token is given, and a JSON body only when a body is
        /// given. .Result blocks, which keeps every test synchronous.
        /// </summary>
        private HttpResponseMessage Send(HttpMethod method, string uri, string token, object body)
        {
            var request = new HttpRequestMessage(method, uri);
            if (token != null) request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            if (body != null) request.Content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
            return client.SendAsync(request).Result;
        }

        private static JsonElement Json(HttpResponseMessage response, HttpStatusCode status)
        {
            // The status is checked before parsing, so a wrong status fails as a status mismatch
            // and not as a JSON parse error.
            Assert.Equal(status, response.StatusCode);
            return JsonDocument.Parse(response.Content.ReadAsStringAsync().Result).RootElement;
        }

        /// <summary>
        /// CallerFilePath fills in this source file's path at compile time. Two levels up from the
        /// test project's folder is the repository root, where the app folders named in the
        /// subclasses sit.
        /// </summary>
        private static string RepositoryRoot([CallerFilePath] string path = null) => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(path), "..", ".."));
    }
}
