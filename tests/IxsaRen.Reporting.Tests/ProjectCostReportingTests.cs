/*
 * Connects the shared reporting API tests to the ProjectCost reporting app. The base class builds
 * a test server from this app's Program, using the 009 site folder as content root. The overrides
 * supply the app's signing credentials, the JSON names its auth answer gives the user and company
 * claims, and this app's SQL service for the script checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using IxsaRen.ProjectCost.WebSuite.Reporting;
using IxsaRen.ProjectCost.WebSuite.Reporting.Services;
using IxsaRen.ProjectCost.WebSuite.Reporting.Shared;

namespace IxsaRen.Reporting.Tests
{
    /// <summary>009 with 010: the ProjectCost reporting API, an older version of the same app (served under /reporting).</summary>
    public class ProjectCostReportingTests : ReportingApiTests
    {
        public ProjectCostReportingTests()
            : base(typeof(Startup).Assembly, () => Program.CreateWebHostBuilder(new string[0]), "009_IxsaRenProjectCostWebSuiteReport")
        {
        }

        protected override SigningCredentials SigningCredentials => Startup.JwtConfiguration.SigningCredentials;
        protected override string UserKey => "username";
        protected override string CompanyKey => "activeCompany";

        protected override string GetSql(string file) => Services.GetRequiredService<ISqlService>().GetSql(file);

        protected override IEnumerable<string> ParameterNames()
        {
            var parameters = new DynamicParameters();
            // Each SqlParam value is added with a null value to one DynamicParameters, so the
            // names collected are exactly those the service creates. Dapper keeps these names
            // without their prefix, so "@" is added back to compare them with the "@name" tokens
            // found in the scripts.
            foreach (SqlParam param in Enum.GetValues(typeof(SqlParam))) Services.GetRequiredService<ISqlService>().CreateSqlParameter(parameters, param, null);
            return parameters.ParameterNames.Select(name => "@" + name);
        }
    }
}
