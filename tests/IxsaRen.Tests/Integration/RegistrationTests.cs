/*
 * Drives Registration against a FakeSqlServer whose Answer callback returns the site registration,
 * a stored licence XML and the company's system info. It then checks the licence result under the
 * strict and lenient checks, and checks the offline XML verifier. Answer reads isTestCompany when
 * the system-info query comes in, so flipping the field between Registration instances changes
 * what the next query reports.
 */
using System;
using System.Linq;
using System.Reflection;
using IxsaRen.Common.Registration.Version3;
using IxsaRen.ReportIntegration.DexAssembly.Registration;
using Xunit;
using Sql = IxsaRen.ReportIntegration.DexAssembly.Registration.Sql;

namespace IxsaRen.Tests.Integration
{
    [Collection("Dex")]
    public class RegistrationTests
    {
        private bool isTestCompany;

        private FakeSqlResult Answer(FakeSqlCall call)
        {
            if (call.Sql == Sql.GetDynamicsRegistration)
            {
                return FakeSqlResult.Table(new[] { "SiteName", "VersionMajor" }, new object[] { "Fabrikam Site", (short)16 });
            }
            if (call.Sql == Sql.GetOlympicRegistration)
            {
                return FakeSqlResult.Table(new[] { "RegistrationXml" }, new object[] { "<RegistrationRoot Version=\"4.3\"><Registration><ProductName>Report Integration</ProductName><SiteName>Fabrikam Site</SiteName></Registration></RegistrationRoot>" });
            }
            if (call.Sql == Sql.GetCommonSystemInfo)
            {
                return new FakeSqlResult().Out("@ActiveUserCount", 3).Out("@IsTestCompany", isTestCompany).Out("@ServerDate", new DateTime(2019, 4, 3));
            }
            // Any other SQL gets an empty result.
            return new FakeSqlResult();
        }

        [Fact]
        public void StoredLicenceIsRefusedAndOnlyATestCompanyPassesALenientCheck()
        {
            using (var server = new FakeSqlServer(Answer))
            {
                Host.Initialize(server, productFullySetup: true);
                var registration = new Registration();

                // The stored licence is refused, so both the strict (true) and lenient (false)
                // checks fail and RegistrationXml stays empty.
                Assert.False(registration.IsRegistered(true));
                Assert.False(registration.IsRegistered(false));
                Assert.Equal("Fabrikam Site", registration.DynamicsSiteName);
                // Pins the @DictionaryID the licence query sends.
                Assert.Equal(387, server.Calls.Single(c => c.Sql == Sql.GetOlympicRegistration)["@DictionaryID"]);
                Assert.Equal(string.Empty, registration.RegistrationXml);

                isTestCompany = true;
                var testCompany = new Registration();
                // Once the company reports itself as a test company, only the lenient check
                // passes, for the product and for the Reports module alike.
                Assert.True(testCompany.IsRegistered(false));
                Assert.True(testCompany.IsModuleRegistered("Reports", false));
                Assert.False(testCompany.IsRegistered(true));
                Assert.False(testCompany.IsModuleRegistered("Reports", true));
            }
        }

        [Fact]
        public void OfflineLicenceCheckRefusesAndBlanksEveryValue()
        {
            var valid = Registration.VerifyRegistrationXml("<RegistrationRoot Version=\"4.3\" />", out var xml, out var product, out var site, out var major, out var minor,
                out var renewal, out var expiration, out var type, out var rtf, out var reason);

            Assert.False(valid);
            // The concatenation is empty only if each of these out strings is null or empty.
            Assert.Equal(string.Empty, xml + product + site + type);
            Assert.Null(expiration);
            Assert.False(string.IsNullOrEmpty(reason));
        }
    }
}
