using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Diagnostics;

namespace IxsaRen.ReportIntegration.DexAssembly.ReportsSetup
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal static class Sql
    {
        private static Assembly embeddedResourcesAssembly;
        private static Hashtable embeddedResourcesTable;

        internal static string[] ResourceNames => EmbeddedResourcesTable.Keys.Cast<string>().ToArray();
        internal static string AddUser => GetString("AddUser");
        internal static string GetInfo => GetString("GetInfo");
        internal static string KillSessions => GetString("KillSessions");
        internal static string RemoveInfo => GetString("RemoveInfo");

        internal static object GetObject(string resourceName)
        {
            if (EmbeddedResourcesTable[resourceName] is ResourceInfo resourceInfo)
            {
                if (resourceInfo.Type == "string")
                {
                    return GetString(resourceName);
                }

                using (var stream = EmbeddedResourcesAssembly.GetManifestResourceStream(resourceInfo.Name))
                {
                    if (stream != null && stream.Length > 0 && stream.Length < int.MaxValue)
                    {
                        var bytes = new byte[(int) stream.Length];
                        stream.Read(bytes, 0, (int) stream.Length);

                        return bytes;
                    }
                }
            }

            // resource not found
            return null;
        }

        internal static string GetString(string resourceName)
        {
            if (EmbeddedResourcesTable[resourceName] is ResourceInfo resourceInfo)
            {
                if (resourceInfo.Type == "string")
                {
                    using (var stream = EmbeddedResourcesAssembly.GetManifestResourceStream(resourceInfo.Name))
                    {
                        if (stream != null)
                        {
                            using (var streamReader = new StreamReader(stream))
                            {
                                return streamReader.ReadToEnd();
                            }
                        }
                    }
                }
                else
                {
                    throw new InvalidOperationException($"Resource was of type '{resourceInfo.Type}' instead of String - call GetObject instead.");
                }
            }

            // resource not found
            return null;
        }

        internal static Dictionary<string, object> GetResourceSet()
        {
            var set = new Dictionary<string, object>();
            var exception = new InvalidOperationException("One or more embedded resources do not exist.  See Data for more information.");

            foreach (var resourceName in ResourceNames)
            {
                var obj = GetObject(resourceName);

                if (obj != null)
                {
                    set.Add(resourceName, obj);
                }
                else if (EmbeddedResourcesTable[resourceName] is ResourceInfo resourceInfo)
                {
                    exception.Data.Add(resourceName, $"Embedded resource '{resourceInfo.Name}' not found.");
                }
                else
                {
                    exception.Data.Add(resourceName, "Hashtable entry missing or invalid.");
                }
            }

            if (exception.Data.Count > 0)
            {
                throw exception;
            }

            return set;
        }

        private static Assembly EmbeddedResourcesAssembly => embeddedResourcesAssembly ?? (embeddedResourcesAssembly = Assembly.GetExecutingAssembly());
        
        private static Hashtable EmbeddedResourcesTable => embeddedResourcesTable ?? (embeddedResourcesTable = new Hashtable
        {
            { "AddUser", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.ReportsSetup.Sql.AddUser.sql", "string") },
            { "GetInfo", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.ReportsSetup.Sql.GetInfo.sql", "string") },
            { "KillSessions", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.ReportsSetup.Sql.KillSessions.sql", "string") },
            { "RemoveInfo", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.ReportsSetup.Sql.RemoveInfo.sql", "string") },
        });

        private class ResourceInfo
        {
            public ResourceInfo(string name, string type)
            {
                Name = name;
                Type = type;
            }

            public string Name { get; }
            public string Type { get; }
        }
    }
}
