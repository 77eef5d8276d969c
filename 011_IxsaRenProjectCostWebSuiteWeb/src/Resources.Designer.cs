namespace IxsaRen.ProjectCost.WebSuite.Web
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "14.0.25420.1")]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal static class Resources {

        private static Assembly embeddedResourcesAssembly;

        private static Hashtable embeddedResourcesTable;

        internal static string[] ResourceNames {
            get {
                return EmbeddedResourcesTable.Keys.Cast<string>().ToArray();
            }
        }

        internal static string EmailAlert {
            get {
                return GetString("EmailAlert");
            }
        }

        internal static string OFX160 {
            get {
                return GetString("OFX160");
            }
        }

        internal static object GetObject(string resourceName) {
            var embeddedName = GetEmbeddedName(resourceName);
            var resourceType = GetResourceType(resourceName);

            if (embeddedName == null) {
                return null;
            }

            if (resourceType == "string") {
                return GetString(resourceName);
            }

            using (var stream = EmbeddedResourcesAssembly.GetManifestResourceStream(embeddedName)) {
                if (stream != null && stream.Length > 0 && stream.Length < int.MaxValue) {
                    var buffer = new byte[(int)stream.Length];
                    stream.Read(buffer, 0, (int)stream.Length);
                    return buffer;
                }
            }

            return null;
        }

        internal static string GetString(string resourceName) {
            var embeddedName = GetEmbeddedName(resourceName);
            var resourceType = GetResourceType(resourceName);

            if (embeddedName == null) {
                return null;
            }

            if (resourceType != "string") {
                throw new InvalidOperationException(string.Format("Resource was of type '{0}' instead of String - call GetObject instead.", resourceType));
            }

            using (var stream = EmbeddedResourcesAssembly.GetManifestResourceStream(embeddedName)) {
                if (stream != null) {
                    using (var reader = new StreamReader(stream)) {
                        return reader.ReadToEnd();
                    }
                }
            }

            return null;
        }

        internal static Dictionary<string, object> GetResourceSet() {
            var resourceSet = new Dictionary<string, object>();
            var missing = new InvalidOperationException("One or more embedded resources do not exist.  See Data for more information.");

            foreach (var name in ResourceNames) {
                var value = GetObject(name);
                if (value != null) {
                    resourceSet.Add(name, value);
                } else {
                    missing.Data.Add(name, string.Format("Embedded resource '{0}' not found.", GetEmbeddedName(name)));
                }
            }

            if (missing.Data.Count > 0) {
                throw missing;
            }

            return resourceSet;
        }

        private static Assembly EmbeddedResourcesAssembly {
            get {
                if (embeddedResourcesAssembly == null) {
                    embeddedResourcesAssembly = Assembly.GetExecutingAssembly();
                }
                return embeddedResourcesAssembly;
            }
        }

        private static Hashtable EmbeddedResourcesTable {
            get {
                if (embeddedResourcesTable == null) {
                    embeddedResourcesTable = new Hashtable {
                        { "EmailAlert", "IxsaRen.ProjectCost.WebSuite.Web.Resources.EmailAlert.xslt|string" },
                        { "OFX160", "IxsaRen.ProjectCost.WebSuite.Web.Resources.OFX160.dtd|string" },
                    };
                }
                return embeddedResourcesTable;
            }
        }

        private static string GetEmbeddedName(string resourceName) {
            return ((string)EmbeddedResourcesTable[resourceName])?.Split('|')[0];
        }

        private static string GetResourceType(string resourceName) {
            return ((string)EmbeddedResourcesTable[resourceName])?.Split('|')[1];
        }
    }
}
