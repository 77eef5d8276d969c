/*
 * Reads and rewrites the web.config found under Reporting\WebViewer below the current working
 * directory. The constructor loads the SqlServer and SystemDatabase app settings into properties.
 * Callers change the properties and call Save, which first writes the properties back into the
 * in-memory XML and then lets the base class sort and write the file. The trace flags are not read
 * from the file, so they start false unless set before Save.
 */
namespace IxsaRen.ProjectCost.WebSuite.Setup.Reporting.WebViewer.WebConfig
{
    using System;
    using System.IO;
    using System.Xml.Linq;
    using System.Xml.XPath;

    using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

    internal class WebConfig : WebConfigBase
    {
        internal WebConfig()
            : base(Path.Combine(Directory.GetCurrentDirectory(), @"Reporting\WebViewer\web.config"))
        {
            GetConfiguration();
        }

        public String SqlServer { get; set; }

        public String SystemDatabase { get; set; }

        public Boolean TraceEnabled { get; set; }

        public Boolean TraceRemoteEnabled { get; set; }

        public Boolean Save()
        {
            SetConfiguration();
            return SaveFile();
        }

        private void GetConfiguration()
        {
            SqlServer = GetStringAppSetting("SqlServer", String.Empty);
            SystemDatabase = GetStringAppSetting("SystemDatabase", String.Empty);
        }

        private void SetConfiguration()
        {
            SetConfiguration_AppSettingsSection();
            SetConfiguration_SystemWebSection();
        }

        private void SetConfiguration_AppSettingsSection()
        {
            // Any existing clear elements are removed, and a single clear is then put first, so
            // the adds below follow it. A clear placed after the adds would drop them along with
            // the inherited settings.
            var appSettingsElement = Configuration.GetOrAddElement("appSettings");
            appSettingsElement.XPathSelectElements("clear").Remove();
            appSettingsElement.AddFirst(new XElement("clear"));

            RemoveAppSetting("SqlServer");
            RemoveAppSetting("SystemDatabase");

            // SetAppSetting skips null values, so a null property leaves its key out of the file.
            SetAppSetting("SqlServer", SqlServer);
            SetAppSetting("SystemDatabase", SystemDatabase);
        }

        private void SetConfiguration_SystemWebSection()
        {
            var systemWebElement = Configuration.GetOrAddElement("system.web");
            systemWebElement.GetOrAddElement("compilation").GetOrAddAttribute("debug").SetValue(false);
            var traceElement = systemWebElement.GetOrAddElement("trace");
            traceElement.GetOrAddAttribute("enabled").SetValue(TraceEnabled);
            // localOnly is the inverse of TraceRemoteEnabled: allowing remote trace viewing writes
            // localOnly="false".
            traceElement.GetOrAddAttribute("localOnly").SetValue(!TraceRemoteEnabled);
            traceElement.GetOrAddAttribute("requestLimit").SetValue(200);
        }
    }
}
