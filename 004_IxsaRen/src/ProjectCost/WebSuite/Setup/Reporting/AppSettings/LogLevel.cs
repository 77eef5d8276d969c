/*
 * Wraps the "LogLevel" object nested in the section passed in, and exposes its "Default" key as a
 * nullable LoggingLevel. A new object gets Warning through the setter, which also writes it to the
 * JSON. An existing object is read by converting the token with ToObject, without a write.
 */
using Newtonsoft.Json.Linq;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Setup.Reporting.AppSettings
{
    class LogLevel
    {
        public LogLevel(JObject logging)
        {
            // Looked up inside the object passed in, which Logging supplies as its own section.
            logLevel = logging.GetOrAddJObject(nameof(LogLevel), out var isNewElement);
            if (isNewElement)
            {
                Defaults.AddDefaults(this);
            }
            else
            {
                UpdateLocals();
            }
        }

        public LoggingLevel? Default
        {
            get => defaultLoggingLevel;
            set
            {
                defaultLoggingLevel = value;
                UpdateElement();
            }
        }

        /// <summary>
        /// The members take the values 0 to 6 in declaration order, so Warning is 3; reordering or
        /// inserting members changes those numbers.
        /// </summary>
        public enum LoggingLevel
        {
            Trace,
            Debug,
            Information,
            Warning,
            Error,
            Critical,
            None
        }

        JObject logLevel;
        LoggingLevel? defaultLoggingLevel;

        void UpdateElement()
        {
            logLevel.Property(Strings.Default)?.Remove();
            logLevel.SetPropertyValue(Strings.Default, defaultLoggingLevel);
        }

        void UpdateLocals()
        {
            // A missing "Default" key makes the indexer return null, which leaves the level unset.
            defaultLoggingLevel = logLevel[Strings.Default]?.ToObject<LoggingLevel?>();
        }

        static internal class Defaults
        {
            static internal void AddDefaults(LogLevel logLevel)
            {
                logLevel.Default = LoggingLevel.Warning;
            }
        }

        static internal class Strings
        {
            internal const string Default = "Default";
            internal const string LogLevel = "LogLevel";
        }
    }
}
