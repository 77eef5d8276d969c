/*
 * Exposes the SQL texts stored as embedded resources in the executing assembly under short logical
 * names. A lazily built Hashtable maps each logical name to the full manifest resource name plus a
 * type tag. GetString reads a text resource, GetObject returns text or raw bytes depending on the
 * tag, and GetResourceSet loads every entry and reports all missing ones together. The three
 * properties at the end are what Data uses; each access reopens and rereads the resource, with
 * nothing cached.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;

namespace IxsaRen.ReportIntegration.DexAssembly.SystemUserSetup
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    static class Sql
    {
        #region EmbeddedResources
        /// <summary>
        /// Both statics are filled on first access through their properties and reused afterwards.
        /// </summary>
        private static Assembly embeddedResourcesAssembly;
        private static Hashtable embeddedResourcesTable;

        static internal string[] ResourceNames
        {
            // Order follows Hashtable enumeration, not insertion order.
            get { return EmbeddedResourcesTable.Keys.Cast<string>().ToArray(); }
        }

        private static Assembly EmbeddedResourcesAssembly
        {
            get
            {
                if (embeddedResourcesAssembly == null)
                {
                    embeddedResourcesAssembly = Assembly.GetExecutingAssembly();
                }
                return embeddedResourcesAssembly;
            }
        }

        private static Hashtable EmbeddedResourcesTable
        {
            get
            {
                if (embeddedResourcesTable == null)
                {
                    // Values hold the manifest name, which must match the embedded file's
                    // namespace-qualified name exactly or the stream lookup returns null; every
                    // entry here is tagged "string".
                    embeddedResourcesTable = new Hashtable
                    {
                        { @"AllUsersMustChangePassword", new ResourceInfo(@"IxsaRen.ReportIntegration.DexAssembly.SystemUserSetup.Sql.AllUsersMustChangePassword.sql", "string") }
                        , { @"GetPasswordControlSettings", new ResourceInfo(@"IxsaRen.ReportIntegration.DexAssembly.SystemUserSetup.Sql.GetPasswordControlSettings.sql", "string") }
                        , { @"SavePasswordControlSettings", new ResourceInfo(@"IxsaRen.ReportIntegration.DexAssembly.SystemUserSetup.Sql.SavePasswordControlSettings.sql", "string") }
                    };
                }
                return embeddedResourcesTable;
            }
        }

        class ResourceInfo
        {
            public ResourceInfo(string name, string type)
            {
                Name = name;
                Type = type;
            }

            public string Name { get; }

            public string Type { get; }
        }

        /// <summary>
        /// Returns null for a name not in the table, a missing stream, or a non-string resource
        /// that is empty or at least int.MaxValue bytes long; string-tagged entries go through
        /// GetString.
        /// </summary>
        static internal object GetObject(string resourceName)
        {
            ResourceInfo resourceInfo = (ResourceInfo)EmbeddedResourcesTable[resourceName];
            if (resourceInfo != null)
            {
                if (resourceInfo.Type == "string")
                {
                    return GetString(resourceName);
                }
                else
                {
                    using (Stream stream = EmbeddedResourcesAssembly.GetManifestResourceStream(resourceInfo.Name))
                    {
                        if ((stream != null) && (stream.Length > 0) && (stream.Length < int.MaxValue))
                        {
                            byte[] data = new byte[(int)stream.Length];
                            stream.Read(data, 0, (int)stream.Length);
                            // Only the default branch exists, so every non-string type comes back
                            // as the raw byte array.
                            switch (resourceInfo.Type)
                            {
                                default:
                                    return data;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Yields null for an unknown name or missing stream and throws for a non-string tag;
        /// StreamReader honours a byte-order mark and otherwise reads UTF-8.
        /// </summary>
        static internal string GetString(string resourceName)
        {
            ResourceInfo resourceInfo = (ResourceInfo)EmbeddedResourcesTable[resourceName];
            if (resourceInfo != null)
            {
                if (resourceInfo.Type == "string")
                {
                    using (Stream stream = EmbeddedResourcesAssembly.GetManifestResourceStream(resourceInfo.Name))
                    {
                        if (stream != null)
                        {
                            using (StreamReader streamReader = new StreamReader(stream))
                            {
                                return streamReader.ReadToEnd();
                            }
                        }
                    }
                }
                else
                {
                    throw new InvalidOperationException(@"Resource was of type '" + resourceInfo.Type + @"' instead of String - call GetObject instead.");
                }
            }
            return null;
        }

        static internal Dictionary<string, object> GetResourceSet()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            // Built up front and filled with one Data entry per failing name, so a single throw
            // reports every missing resource; it is thrown only if an entry was added.
            InvalidOperationException exception = new InvalidOperationException(@"One or more embedded resources do not exist.  See Data for more information.");
            foreach (string resourceName in ResourceNames)
            {
                object resource = GetObject(resourceName);
                if (resource != null)
                {
                    result.Add(resourceName, resource);
                }
                else
                {
                    // Names come from the table's own keys, so a null here from GetObject is
                    // reported as a missing embedded file.
                    ResourceInfo resourceInfo = (ResourceInfo)EmbeddedResourcesTable[resourceName];
                    if (resourceInfo != null)
                    {
                        exception.Data.Add(resourceName, @"Embedded resource '" + resourceInfo.Name + @"' not found.");
                    }
                    else
                    {
                        exception.Data.Add(resourceName, @"Hashtable entry missing or invalid.");
                    }
                }
            }
            if (exception.Data.Count > 0)
            {
                throw exception;
            }
            return result;
        }
        #endregion

        #region Resource Properties
        /// <summary>
        /// These getters call GetString, so a missing resource yields null SQL text rather than an
        /// exception at this point.
        /// </summary>
        static internal string AllUsersMustChangePassword
        {
            get { return GetString(@"AllUsersMustChangePassword"); }
        }

        static internal string GetPasswordControlSettings
        {
            get { return GetString(@"GetPasswordControlSettings"); }
        }

        static internal string SavePasswordControlSettings
        {
            get { return GetString(@"SavePasswordControlSettings"); }
        }
        #endregion
    }
}
