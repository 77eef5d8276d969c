/*
 * Loads appsettings.json from the current working directory into a JObject, fills a typed
 * AppSettings from it, and exposes those values through properties the setup edits. Save merges
 * the typed settings back over the loaded JObject, so keys that AppSettings does not model keep
 * their values. It then writes the file indented and copies the SQL server, the system database
 * and the trace flags into the viewer's Web.config. Any failure during saving is shown in a
 * message box and returned as false rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using IxsaRen.Reporting.WebSuite.Shared;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IxsaRen.Reporting.WebSuite.Setup.Models
{
    /// <summary>
    /// The Reporting Web Suite's settings as the setup edits them: appsettings.json (the AppSettings shape, read by
    /// the reporting API) and the viewer's Viewer\Web.config, both in the working folder. Save writes both; keys
    /// the setup does not know are kept as they are.
    /// </summary>
    internal class AppConfigurations
    {
        // The names App.ValidateLocation checks; repeated here so that the settings do not load the WPF application class.
        private const string AppSettingsPath = "appsettings.json";
        private const string WebConfigPath = @"Viewer\Web.config";

        private readonly string appSettingsFilePath;
        private readonly JObject document;
        private readonly AppSettings settings;

        public AppConfigurations()
        {
            // Both paths come from the current directory at construction, so changing the working
            // directory later does not move them.
            appSettingsFilePath = Path.Combine(Directory.GetCurrentDirectory(), AppSettingsPath);
            WebConfigFilePath = Path.Combine(Directory.GetCurrentDirectory(), WebConfigPath);

            // A missing appsettings.json starts from an empty object, so every setting keeps
            // AppSettings' defaults and Save then creates the file.
            document = File.Exists(appSettingsFilePath) ? JObject.Parse(File.ReadAllText(appSettingsFilePath)) : new JObject();
            settings = new AppSettings();
            using (var reader = document.CreateReader())
            {
                // Populate fills the existing instance and leaves properties whose JSON keys are
                // absent at their initial values.
                JsonSerializer.CreateDefault().Populate(reader, settings);
            }

            // AllowedOrigins is never null after loading, and the setter below keeps that rule by
            // replacing null with an empty list.
            settings.App.AllowedOrigins = settings.App.AllowedOrigins ?? new List<string>();
        }

        public List<string> AllowedOrigins
        {
            get => settings.App.AllowedOrigins;
            set => settings.App.AllowedOrigins = value ?? new List<string>();
        }

        /// <summary>The connection secret; stored encrypted as the reporting API decrypts it.</summary>
        public string ConnectionString
        {
            // Reading decrypts on every access, and writing keeps only the encrypted form in the
            // settings that Save serializes.
            get => Encryption.DecryptString(settings.ConnectionStrings.ProjectCostWebSuite);
            set => settings.ConnectionStrings.ProjectCostWebSuite = Encryption.EncryptString(value);
        }

        public bool HttpsEnabled { get => settings.App.HttpsEnabled; set => settings.App.HttpsEnabled = value; }

        public bool LockoutFeaturesEnabled { get => settings.App.LockoutFeaturesEnabled; set => settings.App.LockoutFeaturesEnabled = value; }

        public int LockoutWindowMinutes { get => settings.App.LockoutWindowTimespanMinutes; set => settings.App.LockoutWindowTimespanMinutes = value; }

        public bool RemoteTraceEnabled { get => settings.App.RemoteTraceEnabled; set => settings.App.RemoteTraceEnabled = value; }

        public bool SecureHttpOnly { get => settings.App.SecureHttpOnly; set => settings.App.SecureHttpOnly = value; }

        public int SqlCommandTimeout { get => settings.App.SqlCommandTimeout; set => settings.App.SqlCommandTimeout = value; }

        public string SqlServer { get => settings.App.SqlServer; set => settings.App.SqlServer = value; }

        public string SystemDatabase { get => settings.App.SystemDatabase; set => settings.App.SystemDatabase = value; }

        public string Title { get => settings.App.Title; set => settings.App.Title = value; }

        public bool TraceEnabled { get => settings.App.TraceEnabled; set => settings.App.TraceEnabled = value; }

        public string WebConfigFilePath { get; }

        public string WebSuiteDomain { get => settings.App.WebSuiteDomain; set => settings.App.WebSuiteDomain = value; }

        public bool WindowsAuthentication { get => settings.App.UseWindowsAuthentication; set => settings.App.UseWindowsAuthentication = value; }

        public bool Save()
        {
            try
            {
                // Arrays from the settings replace the file's arrays entirely instead of being
                // combined by index, and null values overwrite existing ones.
                document.Merge(JObject.FromObject(settings), new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace, MergeNullValueHandling = MergeNullValueHandling.Merge });
                File.WriteAllText(appSettingsFilePath, document.ToString(Formatting.Indented));
                // appsettings.json is already written by this point, so a Web.config failure
                // leaves the JSON change on disk while Save returns false.
                SaveWebConfig();
                return true;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString());
                return false;
            }
        }

        /// <summary>The viewer reads the same SQL server and system database, and its trace follows the API's.</summary>
        private void SaveWebConfig()
        {
            // Unlike appsettings.json, a missing Web.config is not created here; the load throws
            // and Save reports the failure.
            var webConfig = XDocument.Load(WebConfigFilePath);
            var configuration = webConfig.Root;
            var appSettings = configuration.GetOrAddElement("appSettings");
            SetAppSetting(appSettings, "SqlServer", SqlServer);
            SetAppSetting(appSettings, "SystemDatabase", SystemDatabase);

            var trace = configuration.GetOrAddElement("system.web").GetOrAddElement("trace");
            trace.SetAttributeValue("enabled", TraceEnabled);
            // localOnly is the inverse of remote tracing, so enabling remote trace writes
            // localOnly as false.
            trace.SetAttributeValue("localOnly", !RemoteTraceEnabled);
            webConfig.Save(WebConfigFilePath);
        }

        private static void SetAppSetting(XElement appSettings, string key, string value)
        {
            // Only the first add element with a matching key is updated, and a new one is appended
            // when none matches.
            var add = appSettings.Elements("add").FirstOrDefault(e => (string)e.Attribute("key") == key);
            if (add == null)
            {
                appSettings.Add(add = new XElement("add", new XAttribute("key", key)));
            }

            // Null is written as an empty value attribute, so the attribute is kept rather than
            // removed.
            add.SetAttributeValue("value", value ?? string.Empty);
        }
    }
}
