/*
 * Wraps the "Logging" section and exposes IncludeScopes along with a nested LogLevel. The
 * section's own key is defaulted or loaded first, and LogLevel is then built over the same section
 * object in either case. A new section gets IncludeScopes false, and each later assignment
 * rewrites that key.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Setup.Reporting.AppSettings
{
    class Logging
    {
        public Logging(JObject appSettings)
        {
            logging = appSettings.GetOrAddJObject(nameof(Logging), out var isNewElement);
            if (isNewElement)
            {
                Defaults.AddDefaults(this);
            }
            else
            {
                UpdateLocals();
            }

            // Built after this section's own setup and handed the section object, so "LogLevel" is
            // looked up or added inside "Logging" rather than at the top level.
            LogLevel = new LogLevel(logging);
        }

        public LogLevel LogLevel { get; }

        public bool? IncludeScopes
        {
            get => includeScopes;
            set
            {
                includeScopes = value;
                UpdateElement();
            }
        }

        JObject logging;
        bool? includeScopes;

        void UpdateElement()
        {
            logging.Property(Strings.IncludeScopes)?.Remove();

            logging.SetPropertyValue(Strings.IncludeScopes, includeScopes);
        }

        void UpdateLocals()
        {
            includeScopes = (bool?)logging[Strings.IncludeScopes];
        }

        static internal class Defaults
        {
            static internal void AddDefaults(Logging logging)
            {
                logging.IncludeScopes = false;
            }
        }

        static internal class Strings
        {
            internal const string IncludeScopes = "IncludeScopes";
            internal const string Logging = "Logging";
        }
    }
}
