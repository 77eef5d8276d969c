/*
 * Reads Reporting\appsettings.json under the current directory into one JObject and builds the
 * App, ConnectionStrings and Logging wrappers over it, in that order. If opening, parsing or
 * casting fails, for instance on a missing file or a top-level array, the object is left empty.
 * Every section then takes its defaults.
 */
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IxsaRen.ProjectCost.WebSuite.Setup.Reporting.AppSettings
{
    class AppSettings
    {
        public AppSettings()
        {
            var path = Path.Combine(Directory.GetCurrentDirectory(), "Reporting\\appsettings.json");
            try
            {
                using (StreamReader sr = File.OpenText(path))
                using (JsonTextReader jsonTextReader = new JsonTextReader(sr))
                    appSettings = (JObject)JToken.ReadFrom(jsonTextReader);
            }
            catch
            {
                appSettings = new JObject();
            }

            if (appSettings == null)
                appSettings = new JObject();

            App = new App(appSettings);
            ConnectionStrings = new ConnectionStrings(appSettings);
            Logging = new Logging(appSettings);
        }

        public App App { get; }
        public ConnectionStrings ConnectionStrings { get; }
        public Logging Logging { get; }

        public bool Save()
        {
            return false;
        }

        readonly JObject appSettings;
    }
}
