/*
 * Connects the shared reporting API tests to the Reporting Web Suite app, using the 012 site
 * folder and the claim names userID and company. It adds one check of the app's connection
 * service.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using IxsaRen.Reporting.WebSuite;
using IxsaRen.Reporting.WebSuite.Services;
using IxsaRen.Reporting.WebSuite.Shared;
using Xunit;

namespace IxsaRen.Reporting.Tests
{
    /// <summary>012 with 013: the Reporting Web Suite API.</summary>
    public class ReportingWebSuiteTests : ReportingApiTests
    {
        public ReportingWebSuiteTests()
            : base(typeof(Startup).Assembly, () => Program.CreateWebHostBuilder(new string[0]), "012_IxsaRenReportingWebSuite")
        {
        }

        protected override SigningCredentials SigningCredentials => Startup.JwtConfiguration.SigningCredentials;
        protected override string UserKey => "userID";
        protected override string CompanyKey => "company";

        protected override string GetSql(string file) => Services.GetRequiredService<ISqlService>().GetSql(file);

        protected override IEnumerable<string> ParameterNames()
        {
            var parameters = new DynamicParameters();
            // This is the same collection as for the ProjectCost app, but over this app's own
            // SqlParam enum and ISqlService.
            foreach (SqlParam param in Enum.GetValues(typeof(SqlParam))) Services.GetRequiredService<ISqlService>().CreateSqlParameter(parameters, param, null);
            return parameters.ParameterNames.Select(name => "@" + name);
        }

        [Fact]
        public void ProjectCostConnectionWithoutACompanyLeavesTheCatalogEmpty()
        {
            // The connection service is asked for the ProjectCost database with no company in any
            // request. The string is parsed by SqlConnectionStringBuilder, so a malformed string
            // throws here, and the catalog must come back empty.
            var connectionString = Services.GetRequiredService<IConnectionService>().GetConnectionString(DatabaseType.ProjectCost);
            Assert.Equal(string.Empty, new SqlConnectionStringBuilder(connectionString).InitialCatalog);
        }
    }
}
