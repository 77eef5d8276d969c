/*
 * Tests for two setup programs, loaded under separate extern aliases, with their windows left out.
 * Each test instance makes a fresh temp folder with a bin subfolder and makes it the current
 * directory, because the setup types read and write files relative to it. Dispose restores the
 * directory and deletes the folder. The tests write web.config, xap, appsettings.json or
 * applicationHost.config files, let the setup types read and save them, then reload the files or
 * build new instances to check what was stored. Some tests reach private members by reflection and
 * change process-wide state (AppDomain data, an environment variable, Console.Error, a dispatcher
 * field), restoring it in finally blocks.
 */
extern alias PCSetup;
extern alias RSSetup;

using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using PC = PCSetup::IxsaRen.ProjectCost.WebSuite.Setup;
using RS = RSSetup::IxsaRen.Reporting.WebSuite.Setup;

namespace IxsaRen.Tests.Setup
{
    /// <summary>The tests change the process's current directory, so they run alone, after the parallel ones.</summary>
    [CollectionDefinition("Setup working folder", DisableParallelization = true)]
    public class SetupWorkingFolder
    {
    }

    /// <summary>
    /// The setup programs' jobs without their windows. The setups work on the current directory (the site folder),
    /// so each test runs in a folder of its own made current for the test.
    /// </summary>
    [Collection("Setup working folder")]
    public class SetupTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so every test instance gets a folder
        /// name of its own.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "setup-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so this records the directory from
        /// before the test changed it.
        /// </summary>
        private readonly string previousDirectory = Directory.GetCurrentDirectory();

        public SetupTests()
        {
            // CreateDirectory also makes the folder itself; bin is where SessionKey.Save writes
            // its key file.
            Directory.CreateDirectory(Path.Combine(folder, "bin"));
            Directory.SetCurrentDirectory(folder);
        }

        public void Dispose()
        {
            // The previous directory is restored first so the folder is no longer the process's
            // current directory when it is deleted recursively, along with everything the test
            // wrote.
            Directory.SetCurrentDirectory(previousDirectory);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The body goes inside an unnamespaced configuration root; the default gives an empty
        /// configuration element.
        /// </summary>
        private void WriteWebConfig(string body = "") =>
            File.WriteAllText(Path.Combine(folder, "web.config"), "<?xml version=\"1.0\"?><configuration>" + body + "</configuration>");

        /// <summary>
        /// The '+' in the type name picks the nested AppSettings type inside DataAccess, and
        /// passing true makes GetType throw if it is not found. Its private static D is invoked to
        /// decode a stored value the way the web suite does.
        /// </summary>
        private static string WebSuiteDecrypts(string stored) =>
            (string)typeof(IxsaRen.ProjectCost.WebSuite.Web.IProjectCostService).Assembly.GetType("IxsaRen.ProjectCost.WebSuite.Web.DataAccess+AppSettings", true)
                .GetMethod("D", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { stored });

        [Fact]
        public void WebConfigSavesSettingsAttachmentTypesAndSecret()
        {
            // The stored list "Deny: exe, .bat" must come back as DenyListed with "exe" and "bat",
            // so the spaces after the prefix and commas and the leading dot are dropped on
            // reading.
            WriteWebConfig("<appSettings><add key=\"AttachmentTypes\" value=\"Deny: exe, .bat\" /><add key=\"Other\" value=\"kept\" /></appSettings>");
            var webConfig = new PC.WebConfig.WebConfig();
            Assert.Equal(IxsaRen.ProjectCost.WebSuite.DataContracts.AttachmentTypes.DenyListed, webConfig.AttachmentTypesOption);
            Assert.Equal(new[] { "exe", "bat" }, webConfig.AttachmentTypes);
            // The file has no lockout setting, so 30 is the value reported without one.
            Assert.Equal(30, webConfig.LockoutWindowMinutes);

            webConfig.AttachmentTypesOption = IxsaRen.ProjectCost.WebSuite.DataContracts.AttachmentTypes.AllowListed;
            webConfig.SqlServer = "127.0.0.1";
            webConfig.ConnectionString = "s3cret";
            // Save must return true, and it writes the option, the server and the encoded
            // connection string into the same web.config.
            Assert.True(webConfig.Save());

            var saved = XDocument.Load(Path.Combine(folder, "web.config"));
            string Setting(string key) => (string)saved.Descendants("add").Single(e => (string)e.Attribute("key") == key).Attribute("value");
            // The names the server (011 DataAccess) reads: "Allow:" or "Deny:" and the list.
            Assert.Equal("Allow:exe,bat", Setting("AttachmentTypes"));
            Assert.Equal("127.0.0.1", Setting("SqlServer"));
            // A key the setup does not manage must survive the save unchanged.
            Assert.Equal("kept", Setting("Other"));
            // The secret is stored in the connectionString attribute of the entry named
            // ProjectCostWebSuite, not in appSettings, and only D turns it back into the plain
            // value.
            var stored = (string)saved.Descendants("add").Single(e => (string)e.Attribute("name") == "ProjectCostWebSuite").Attribute("connectionString");
            Assert.Equal("s3cret", WebSuiteDecrypts(stored));
            // A new WebConfig reads the file again, which proves the server name was saved rather
            // than only kept in memory.
            Assert.Equal("127.0.0.1", new PC.WebConfig.WebConfig().SqlServer);
        }

        [Fact]
        public void WebConfigWithADefaultNamespaceIsReadAndSavedInIt()
        {
            // A web.config whose root is in a default namespace has its add elements in that
            // namespace too, so reading and saving must look them up there.
            const string ns = "http://schemas.microsoft.com/.NetConfiguration/v2.0";
            File.WriteAllText(Path.Combine(folder, "web.config"),
                "<?xml version=\"1.0\"?><configuration xmlns=\"" + ns + "\"><appSettings><add key=\"SqlServer\" value=\"old\" /></appSettings></configuration>");
            var webConfig = new PC.WebConfig.WebConfig();
            Assert.Equal("old", webConfig.SqlServer);

            webConfig.SqlServer = "127.0.0.1";
            Assert.True(webConfig.Save());

            // The saved root must still carry the namespace; a root written without it would put
            // new elements outside it.
            Assert.Equal(XName.Get("configuration", ns), XDocument.Load(Path.Combine(folder, "web.config")).Root.Name);
            Assert.Equal("127.0.0.1", new PC.WebConfig.WebConfig().SqlServer);
        }

        [Fact]
        public void WebConfigFileReadsAndSavesTheServiceBindings()
        {
            // Mono's web configuration host opens the parent "/" of the constructor's "/WebSuite" map ("Invalid virtual
            // directory: /") unless "/WebSuite" is the application's virtual path, finds web.config by name only in a
            // hosted application, and saves only with the application's folder known: the test declares all three, as an
            // ASP.NET host does.
            const string hostedKey = ".:!MonoAspNetHostedApp!:.";
            // The three AppDomain values are saved so the finally block can put back whatever was
            // there, including null.
            object previousPath = AppDomain.CurrentDomain.GetData(".appVPath"), previousHosted = AppDomain.CurrentDomain.GetData(hostedKey);
            object previousFolder = AppDomain.CurrentDomain.GetData(".appPath");
            AppDomain.CurrentDomain.SetData(".appVPath", "/WebSuite");
            AppDomain.CurrentDomain.SetData(hostedKey, "yes");
            AppDomain.CurrentDomain.SetData(".appPath", folder);
            try
            {
                string Binding(string name, string security) => "<configuration><system.serviceModel><bindings><basicHttpBinding><binding name=\"" + name +
                    "\"><security " + security + "</security></binding></basicHttpBinding></bindings></system.serviceModel></configuration>";
                // Each case holds the config text and the expected HTTP binding, HTTPS binding and
                // Windows authentication flags read from it.
                var cases = new[]
                {
                    // The web suite's own web.config (011): the HTTP endpoint, anonymous.
                    (File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Setup", "WebSuite.Web.config")), true, false, false),
                    (Binding("customSecureBinding", "mode=\"Transport\">"), false, true, false),
                    (Binding("customBinding", "mode=\"TransportCredentialOnly\"><transport clientCredentialType=\"Windows\" />"), true, false, true),
                };
                // Every case overwrites the same web.config, so each read sees only that case's
                // bindings.
                foreach (var (config, http, https, windows) in cases)
                {
                    File.WriteAllText(Path.Combine(folder, "web.config"), config);
                    var webConfigFile = new PC.WebConfigFile();
                    Assert.Equal(Path.Combine(folder, "web.config"), webConfigFile.FilePath);
                    Assert.Equal((http, https, windows), (webConfigFile.HttpBinding, webConfigFile.HttpsBinding, webConfigFile.WindowsAuthentication));
                    // Saved with the choices turned round, the file reads back with them.
                    (webConfigFile.HttpBinding, webConfigFile.HttpsBinding, webConfigFile.WindowsAuthentication) = (!http, !https, !windows);
                    // Each flag is saved turned round, and a fresh WebConfigFile must read the
                    // inverted values back, which checks both writing and reading for all three
                    // flags.
                    Assert.True(webConfigFile.Save());
                    var saved = new PC.WebConfigFile();
                    Assert.Equal((!http, !https, !windows), (saved.HttpBinding, saved.HttpsBinding, saved.WindowsAuthentication));
                }
            }
            finally
            {
                AppDomain.CurrentDomain.SetData(".appPath", previousFolder);
                AppDomain.CurrentDomain.SetData(".appVPath", previousPath);
                AppDomain.CurrentDomain.SetData(hostedKey, previousHosted);
            }
        }

        [Fact]
        public void ConnectionSecretIsReadBackByTheWebSuite()
        {
            // WebConfigFile.ConnectionString stores E(secret); the web suite reads it with D.
            var encrypt = typeof(PC.WebConfigFile).GetMethod("E", BindingFlags.NonPublic | BindingFlags.Static);
            // The stored form must not contain the plain secret, yet the web suite's D must
            // recover it exactly.
            var stored = (string)encrypt.Invoke(null, new object[] { "s3cret" });
            Assert.DoesNotContain("s3cret", stored);
            Assert.Equal("s3cret", WebSuiteDecrypts(stored));
            // The login the setup creates answers to the password the web suite derives from the secret.
            Assert.Equal(IxsaRen.Reporting.WebSuite.Shared.Encryption.DecryptPassword("s3cret"), PC.DataAccess.LoginPassword("s3cret"));
        }

        [Fact]
        public void SessionKeyIsANewKeyPair()
        {
            // Save writes bin/SessionKey.xml under the current folder, which the constructor
            // created.
            Assert.True(PC.SessionKey.Save());
            string first = File.ReadAllText(Path.Combine(folder, "bin", "SessionKey.xml"));
            using (var rsa = new RSACryptoServiceProvider())
            {
                // FromXmlString loads the written key so its size and private parts can be
                // checked.
                rsa.FromXmlString(first);
                // The key must be 3072 bits and must include the private part, not just the public
                // key.
                Assert.Equal(3072, rsa.KeySize);
                Assert.False(rsa.PublicOnly);
            }

        }

        [Fact]
        public void XapGetsTitleAndLogo()
        {
            Directory.CreateDirectory(Path.Combine(folder, "ClientBin"));
            string xap = Path.Combine(folder, "ClientBin", "WebSuiteClient.xap");
            // The test builds a minimal xap archive: Title.txt holding one line and an empty
            // Logo.jpg entry.
            using (var archive = ZipFile.Open(xap, ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(archive.CreateEntry("Title.txt").Open()))
                {
                    writer.WriteLine("Old title");
                }

                archive.CreateEntry("Logo.jpg");
            }

            // The using block disposes the XapFile before the archive is opened again for reading
            // below.
            using (var xapFile = new PC.XapFile())
            {
                Assert.Equal("Old title", xapFile.Title);
                xapFile.Title = "New title";
                // The three logo bytes must replace the empty Logo.jpg entry and be read back
                // exactly.
                xapFile.SetLogo(new MemoryStream(new byte[] { 1, 2, 3 }));
                Assert.True(xapFile.Save());
            }

            using (var archive = ZipFile.OpenRead(xap))
            {
                Assert.Equal("New title", new StreamReader(archive.GetEntry("Title.txt").Open()).ReadLine());
                var logo = new MemoryStream();
                archive.GetEntry("Logo.jpg").Open().CopyTo(logo);
                Assert.Equal(new byte[] { 1, 2, 3 }, logo.ToArray());
            }
        }

        [Fact]
        public void AppSettingsJsonIsReadAndSavedWithTheViewerConfig()
        {
            // "Other" sits outside the App section, so it checks that the save keeps sections it
            // does not manage.
            File.WriteAllText(Path.Combine(folder, "appsettings.json"),
                "{ \"App\": { \"Title\": \"Reports\", \"SqlServer\": \"old\", \"AllowedOrigins\": [ \"http://old\" ] }, \"Other\": 1 }");
            Directory.CreateDirectory(Path.Combine(folder, "Viewer"));
            File.WriteAllText(Path.Combine(folder, "Viewer", "Web.config"), "<configuration />");

            var settings = new RS.Models.AppConfigurations();
            Assert.Equal("Reports", settings.Title);
            // The file has no SystemDatabase, so "DYNAMICS" is the value reported without one.
            Assert.Equal("DYNAMICS", settings.SystemDatabase);
            Assert.Equal(new[] { "http://old" }, settings.AllowedOrigins);
            settings.SqlServer = "127.0.0.1";
            settings.AllowedOrigins = new System.Collections.Generic.List<string> { "http://localhost:8080" };
            settings.ConnectionString = "s3cret";
            settings.TraceEnabled = true;
            // One Save updates appsettings.json and also the Viewer/Web.config created above.
            Assert.True(settings.Save());

            var json = JObject.Parse(File.ReadAllText(Path.Combine(folder, "appsettings.json")));
            Assert.Equal(1, (int)json["Other"]);
            Assert.Equal("127.0.0.1", (string)json["App"]["SqlServer"]);
            Assert.Equal(new[] { "http://localhost:8080" }, json["App"]["AllowedOrigins"].Values<string>());
            // The connection string is stored encrypted under ConnectionStrings, and
            // Encryption.DecryptString must recover it.
            Assert.Equal("s3cret", IxsaRen.Reporting.WebSuite.Shared.Encryption.DecryptString((string)json["ConnectionStrings"]["ProjectCostWebSuite"]));
            Assert.Equal("s3cret", new RS.Models.AppConfigurations().ConnectionString);

            var viewer = XDocument.Load(Path.Combine(folder, "Viewer", "Web.config"));
            Assert.Equal("127.0.0.1", (string)viewer.Descendants("add").Single(e => (string)e.Attribute("key") == "SqlServer").Attribute("value"));
            // TraceEnabled lands in the viewer's trace element as "enabled" set to "true".
            Assert.Equal("true", (string)viewer.Descendants("trace").Single().Attribute("enabled"));

            // The setup window shows the stored sign-in mode, and HTTPS alone chosen over both protocols is an edit.
            json["App"]["UseWindowsAuthentication"] = true;
            json["App"]["HttpsEnabled"] = true;
            File.WriteAllText(Path.Combine(folder, "appsettings.json"), json.ToString());
            // The window is made on the UI thread, which here is this test's: the client tests may have run on another.
            var deployment = Type.GetType("System.Windows.Deployment, System.Windows.Controls", true);
            var uiThread = deployment.GetField("dispatcher", BindingFlags.NonPublic | BindingFlags.Instance);
            var current = deployment.GetProperty("Current").GetValue(null);
            var dispatcher = uiThread.GetValue(current);
            // The test swaps the dispatcher field for this thread's dispatcher so the view model
            // is made on this thread; the finally block puts the earlier value back.
            uiThread.SetValue(current, System.Windows.Threading.Dispatcher.CurrentDispatcher);
            try
            {
                var viewModel = new RS.ViewModels.SetupViewModel();
                // The edited json sets UseWindowsAuthentication and HttpsEnabled, and a new view
                // model must show Windows sign-in from it.
                Assert.True(viewModel.WindowsAuthentication);
                viewModel.BindingTypeHttps = true;
                // Choosing HTTPS must mark the view model as changed.
                Assert.True(viewModel.IsChanged);
            }
            finally
            {
                uiThread.SetValue(current, dispatcher);
            }

            // A save that fails tells the user why.
            File.Delete(Path.Combine(folder, "Viewer", "Web.config"));
            // Console.Error is redirected into this writer so the message from the failed save can
            // be checked, then set back in finally.
            var shown = new StringWriter();
            var error = Console.Error;
            Console.SetError(shown);
            try
            {
                // Save must return false once Viewer/Web.config is gone, and the error written
                // must name that file.
                Assert.False(settings.Save());
            }
            finally
            {
                Console.SetError(error);
            }
            Assert.Contains("Web.config", shown.ToString());
        }

        [Fact]
        public void AllowedOriginsComeFromEachSiteBinding()
        {
            // The fake site's physical path is given in applicationHost.config below, with a
            // Viewer folder under it.
            string site = Path.Combine(folder, "site");
            Directory.CreateDirectory(Path.Combine(site, "Viewer"));
            string applicationHost = Path.Combine(folder, "applicationHost.config");
            File.WriteAllText(applicationHost,
                "<configuration><system.applicationHost><sites><site name=\"Reports\">" +
                "<application path=\"/\"><virtualDirectory path=\"/\" physicalPath=\"" + site + "\" /></application>" +
                "<bindings><binding protocol=\"http\" bindingInformation=\"*:8080:\" />" +
                "<binding protocol=\"http\" bindingInformation=\"*:80:reports.local\" />" +
                "<binding protocol=\"https\" bindingInformation=\"*:443:reports.local\" /></bindings>" +
                "</site></sites></system.applicationHost></configuration>");

            // The environment variable points the code at this applicationHost.config and is
            // cleared in the finally block.
            Environment.SetEnvironmentVariable("APPLICATIONHOST_CONFIG", applicationHost);
            try
            {
                // GetUninitializedObject skips the constructor, so the only state filled in is the
                // appConfigFile field set through reflection below.
                var viewModel = (RS.ViewModels.SetupViewModel)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(RS.ViewModels.SetupViewModel));
                var getAllowedOrigins = typeof(RS.ViewModels.SetupViewModel).GetMethod("GetAllowedOrigins", BindingFlags.NonPublic | BindingFlags.Instance);
                typeof(RS.ViewModels.SetupViewModel).GetField("appConfigFile", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(viewModel, new RS.Models.AppConfigurations());

                var origins = (System.Collections.Generic.List<string>)getAllowedOrigins.Invoke(viewModel, new object[] { Path.Combine(site, "Viewer", "Web.config") });
                Assert.Equal(new[] { "http://localhost:8080", "http://reports.local:80", "https://reports.local:443" }, origins);
            }
            finally
            {
                Environment.SetEnvironmentVariable("APPLICATIONHOST_CONFIG", null);
            }
        }
    }
}
