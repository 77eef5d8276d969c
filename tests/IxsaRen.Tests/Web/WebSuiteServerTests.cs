/*
 * Runs parts of the web suite in the test's own domain against a temporary site folder: the
 * session key, session context encryption, bearer tokens, login lockout, licence grace, OFX import
 * and the Web API routes. SiteFolder is an xUnit class fixture that writes an RSA key pair to
 * bin/SessionKey.xml and points the domain's application path at its folder. Tests that need a
 * request context call NewRequest first. Private statics of ProjectCostService and fields of
 * Registration are reached by reflection. The API tests send their requests in memory through an
 * HttpServer configured by WebApiConfig.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using System.Xml;
using IxsaRen.Common.Registration;
using IxsaRen.Common.Registration.Version3;
using IxsaRen.ProjectCost.WebSuite.Web;
using Xunit;

namespace IxsaRen.Tests.Web
{
    /// <summary>
    /// A site folder as the setup (004, SessionKey.Save) leaves it: bin/SessionKey.xml holds a
    /// 3072-bit RSA key pair; the application path points at it.
    /// </summary>
    public sealed class SiteFolder
    {
        public SiteFolder()
        {
            // A new Guid-named folder each time the fixture is built, so separate runs do not
            // write into the same folder.
            Root = Path.Combine(Path.GetTempPath(), "websuite-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Root, "bin"));
            // ToXmlString(true) exports the private parameters as well as the public ones; the
            // text is written as ASCII bytes, and KeyXml keeps it for later comparison.
            using (var provider = new RSACryptoServiceProvider(3072))
            {
                KeyXml = provider.ToXmlString(true);
                File.WriteAllBytes(Path.Combine(Root, "bin", "SessionKey.xml"), Encoding.ASCII.GetBytes(KeyXml));
            }

            // Points the domain's application path at the folder, with a trailing separator, and
            // the virtual path at the root. Any value set earlier in the domain is replaced.
            AppDomain.CurrentDomain.SetData(".appPath", Root + Path.DirectorySeparatorChar);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        public string Root { get; }

        public string KeyXml { get; }
    }

    public class WebSuiteServerTests : IClassFixture<SiteFolder>
    {
        private readonly SiteFolder site;

        public WebSuiteServerTests(SiteFolder site)
        {
            this.site = site;
        }

        /// <summary>
        /// Gives HttpContext.Current a fresh loopback request, so application state and request
        /// lookups work without a web server.
        /// </summary>
        private static void NewRequest()
        {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null));
        }

        [Fact]
        public void GetSessionKey_GivesOnlyThePublicHalfOfTheSiteKey()
        {
            var blob = DataAccess.GetSessionKey(false);

            Assert.NotNull(blob);
            using (var served = new RSACryptoServiceProvider())
            using (var site = new RSACryptoServiceProvider())
            {
                served.ImportCspBlob(blob);
                site.FromXmlString(this.site.KeyXml);
                // The served key has no private part but the same modulus as the file's key, so it
                // is the public half of that pair.
                Assert.True(served.PublicOnly);
                Assert.Equal(site.ExportParameters(false).Modulus, served.ExportParameters(false).Modulus);
            }
        }

        [Fact]
        public void SessionContext_EncryptedWithTheServedKey_DecryptsWithTheSiteKey()
        {
            var sent = new IxsaRen.ProjectCost.WebSuite.DataContracts.SessionContext { CompanyId = "TWO", LoginPassword = "secret", LoginUserId = "USER1", UserId = "USER2" };

            // The context is encrypted with the served public key only, and Decrypt is given no
            // key, so it has to find the private half itself.
            var encrypted = IxsaRen.ProjectCost.WebSuite.Shared.Encryption.Encrypt(sent, DataAccess.GetSessionKey(false));
            var received = IxsaRen.ProjectCost.WebSuite.Shared.Encryption.Decrypt<IxsaRen.ProjectCost.WebSuite.DataContracts.SessionContext>(encrypted);

            Assert.Equal(new[] { "TWO", "secret", "USER1", "USER2" }, new[] { received.CompanyId, received.LoginPassword, received.LoginUserId, received.UserId });
            // Cutting 16 bytes off the end must make decryption throw a CryptographicException
            // rather than return a damaged context.
            Assert.ThrowsAny<CryptographicException>(() => IxsaRen.ProjectCost.WebSuite.Shared.Encryption.Decrypt<IxsaRen.ProjectCost.WebSuite.DataContracts.SessionContext>(encrypted.Take(encrypted.Length - 16).ToArray()));
        }

        [Fact]
        public async Task Token_IsAcceptedAsIssued_AndRefusedWhenAltered()
        {
            var token = Authentication.CreateToken("USER1");

            Assert.Equal("USER1", await SignedInUserAsync(token));
            // The last two characters become AA, or BB when they already are AA, so the altered
            // token differs from the issued one; it must give no signed-in user.
            Assert.Null(await SignedInUserAsync(token.Substring(0, token.Length - 2) + (token.EndsWith("AA") ? "BB" : "AA")));
        }

        private static async Task<string> SignedInUserAsync(string token)
        {
            // Each call gets its own request context, so a user signed in by one call does not
            // carry over into the next.
            NewRequest();
            var context = HttpContext.Current;
            using (var invoker = new HttpMessageInvoker(new Authentication { InnerHandler = new AnswerOk() }))
            {
                var request = new HttpRequestMessage(HttpMethod.Post, "http://127.0.0.1/api/v2/get-user");
                request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
                await invoker.SendAsync(request, CancellationToken.None);
            }

            // The await may resume without the context, so it is restored before the signed-in
            // user is read.
            HttpContext.Current = context;
            return Authentication.LoginUserId;
        }

        /// <summary>
        /// Inner handler that ends the pipeline with 200 OK; the tests read only what
        /// Authentication recorded.
        /// </summary>
        private class AnswerOk : HttpMessageHandler
        {
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
                Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK));
        }

        [Fact]
        public void Lockout_StartsAfterTheFourthFailure_AndEndsAfterItsWait()
        {
            NewRequest();
            var attempt = new FailedLoginAttempt { IPAddress = IPAddress.Parse("127.0.0.9"), NumberOfAttempts = 3, LastAttempt = DateTime.Now };
            // The list holds the single entry whose count and time the asserts below change in
            // place.
            HttpContext.Current.Application["FailedLoginAttempts"] = new List<FailedLoginAttempt> { attempt };

            // Three failures just now: not locked. Four: locked. Four with the last one 17 seconds
            // ago: no longer locked, so the wait after four failures is shorter than 17 seconds.
            Assert.False(Lockout.LockedOut("127.0.0.9"));
            attempt.NumberOfAttempts = 4;
            Assert.True(Lockout.LockedOut("127.0.0.9"));
            attempt.LastAttempt = DateTime.Now.AddSeconds(-17);
            Assert.False(Lockout.LockedOut("127.0.0.9"));
        }

        [Fact]
        public void Licence_RefusedKeyLeavesOnlyTheTestCompanyGrace()
        {
            // The licence check refuses the key, so the product registration stays unset.
            var refused = new VerifyRegistration("<RegistrationRoot Version=\"3\" />", typeof(RegistrationNode));
            Assert.False(refused.IsValid);

            // Outside a test company nothing is registered. A test company is registered, with the
            // Enterprise Suite module, at 4999 transactions, and refused at 5000.
            Assert.False(RegistrationOf(isTestCompany: false, transactions: 0).IsRegistered);
            Assert.True(RegistrationOf(isTestCompany: true, transactions: 4999).IsRegistered);
            Assert.True(RegistrationOf(isTestCompany: true, transactions: 4999).EnterpriseSuiteModuleRegistered);
            Assert.False(RegistrationOf(isTestCompany: true, transactions: 5000).IsRegistered);
        }

        private static Registration RegistrationOf(bool isTestCompany, int transactions)
        {
            // GetUninitializedObject runs no constructor, so only the two fields set below hold
            // values and every other field keeps its default (null, false or zero).
            var registration = (Registration)FormatterServices.GetUninitializedObject(typeof(Registration));
            typeof(Registration).GetField("isTestCompany", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(registration, isTestCompany);
            typeof(Registration).GetField("transactionCount", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(registration, transactions);
            return registration;
        }

        [Fact]
        public void Ofx1Statement_BecomesTheXmlThatTheStatementImportReads()
        {
            // A version 1 OFX statement: a plain-text header, a blank line, then SGML whose leaf
            // elements, such as CODE and TRNAMT, have no end tags.
            const string ofx = "OFXHEADER:100\r\nDATA:OFXSGML\r\nVERSION:160\r\n\r\n<OFX><SIGNONMSGSRSV1><SONRS><STATUS><CODE>0<SEVERITY>INFO</STATUS><DTSERVER>20180410<LANGUAGE>ENG</SONRS></SIGNONMSGSRSV1>" +
                "<CREDITCARDMSGSRSV1><CCSTMTTRNRS><TRNUID>1<STATUS><CODE>0<SEVERITY>INFO</STATUS><CCSTMTRS><CURDEF>USD<CCACCTFROM><ACCTID>4111222233334444</CCACCTFROM>" +
                "<BANKTRANLIST><DTSTART>20180401<DTEND>20180410<STMTTRN><TRNTYPE>DEBIT<DTPOSTED>20180402<TRNAMT>-42.50<FITID>T1<NAME>Hotel &amp; Spa</STMTTRN></BANKTRANLIST>" +
                "<LEDGERBAL><BALAMT>-42.50<DTASOF>20180410</LEDGERBAL></CCSTMTRS></CCSTMTTRNRS></CREDITCARDMSGSRSV1></OFX>";
            var service = typeof(ProjectCostService);
            var flags = BindingFlags.Static | BindingFlags.NonPublic;

            // The major version comes from the VERSION line of the header.
            Assert.Equal(1, service.GetMethod("GetOfxVersionMajor", flags).Invoke(null, new object[] { ofx }));
            XmlDocument xml;
            using (var reader = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(ofx))))
            {
                // Both calls share one reader, so order matters: FindStartOfSgml must run first to
                // move past the header, and ConvertSgmlToXml reads on from there.
                service.GetMethod("FindStartOfSgml", flags).Invoke(null, new object[] { reader });
                xml = (XmlDocument)service.GetMethod("ConvertSgmlToXml", flags).Invoke(null, new object[] { reader });
            }

            var transaction = xml.SelectSingleNode("/OFX/CREDITCARDMSGSRSV1/CCSTMTTRNRS/CCSTMTRS/BANKTRANLIST/STMTTRN");
            // Unclosed leaves become elements holding their text, and the &amp; entity in NAME is
            // decoded to &.
            Assert.Equal("-42.50", transaction.SelectSingleNode("TRNAMT").InnerText);
            Assert.Equal("Hotel & Spa", transaction.SelectSingleNode("NAME").InnerText);
            Assert.Equal("4111222233334444", xml.SelectSingleNode("//CCACCTFROM/ACCTID").InnerText);
        }

        [Fact]
        public async Task UnversionedGetInfo_IsAnsweredByTheV1Controller()
        {
            using (var client = SiteApiClient())
            {
                // The route without a version prefix is answered by the V1 controller.
                var reply = await client.GetAsync("http://127.0.0.1/api/GetInfo");

                Assert.Equal(HttpStatusCode.OK, reply.StatusCode);
                // V1's Info names its members in Pascal case (V2's in camel case).
                Assert.Contains("\"Product\": \"Project Cost\"", await reply.Content.ReadAsStringAsync());
                // The server's settings are for signed-in users only.
                Assert.DoesNotContain("\"DebugControllerEnabled\"", await client.GetStringAsync("http://127.0.0.1/api/GetInfo?settings=true"));
            }
        }

        [Fact]
        public async Task GetInfo_IsAnsweredByTheObsoleteController_WithoutExtendedUnlessAsked()
        {
            using (var client = SiteApiClient())
            {
                // Asking for Info without includeExtended leaves the Extended part out of the
                // reply.
                var reply = await client.GetAsync("http://127.0.0.1/api/Info");
                var text = await reply.Content.ReadAsStringAsync();

                Assert.Equal(HttpStatusCode.OK, reply.StatusCode);
                Assert.Contains("\"Product\": \"Project Cost\"", text);
                Assert.DoesNotContain("\"Extended\"", text);
                // No SQL Server here: the extended part carries the failure in its state.
                Assert.Contains("\"State\": \"Exception: ", await client.GetStringAsync("http://127.0.0.1/api/Info?includeExtended=true"));
            }
        }

        private static HttpClient SiteApiClient()
        {
            var config = new HttpConfiguration();
            // Routes and formatters come from the site's own registration, so the routes under
            // test are the ones the site uses.
            WebApiConfig.Register(config);
            // Controllers are looked up in the site's assembly, as in the site's bin; this test domain also
            // holds the other parts' WPF assemblies, whose types Mono cannot load.
            config.Services.Replace(typeof(IAssembliesResolver), new SiteAssemblies());
            // HttpServer handles each request in memory, so no port is opened.
            return new HttpClient(new HttpServer(config));
        }

        private class SiteAssemblies : IAssembliesResolver
        {
            /// <summary>
            /// Only the site assembly is searched for controllers.
            /// </summary>
            public ICollection<Assembly> GetAssemblies() => new[] { typeof(WebApiConfig).Assembly };
        }
    }
}
