/*
 * Wraps the "ConnectionStrings" section of the reporting settings and exposes its
 * ProjectCostWebSuite key as a property. A newly created section gets an empty string through the
 * setter, while an existing one is read into the field without a write. Each later assignment
 * removes the key and sets it again from the field.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

namespace IxsaRen.ProjectCost.WebSuite.Setup.Reporting.AppSettings
{
    class ConnectionStrings
    {
        public ConnectionStrings(JObject appSettings)
        {
            connectionStrings = appSettings.GetOrAddJObject(Strings.ConnectionStrings, out var isNewElement);
            if (isNewElement)
            {
                Defaults.AddDefaults(this);
            }
            else
            {
                UpdateLocals();
            }
        }

        public string ProjectCostWebSuite
        {
            get => projectCostWebSuite;
            set
            {
                projectCostWebSuite = value;
                UpdateElement();
            }
        }

        JObject connectionStrings;
        string projectCostWebSuite;

        void UpdateElement()
        {
            connectionStrings.Property(Strings.ProjectCostWebSuite)?.Remove();
            connectionStrings.SetPropertyValue(Strings.ProjectCostWebSuite, projectCostWebSuite);
        }

        void UpdateLocals()
        {
            // A section that exists but lacks this key loads null here, not the empty default,
            // because defaults apply only to a new section.
            projectCostWebSuite = (string)connectionStrings[Strings.ProjectCostWebSuite];
        }

        static internal class Defaults
        {
            static internal void AddDefaults(ConnectionStrings connectionStrings)
            {
                connectionStrings.ProjectCostWebSuite = String.Empty;
            }
        }

        static internal class Strings
        {
            internal const string ConnectionStrings = "ConnectionStrings";
            internal const string ProjectCostWebSuite = "ProjectCostWebSuite";
        }
    }
}
