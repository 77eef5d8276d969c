/*
 * Reads text resources embedded in the executing assembly, looking each up by a short key that
 * maps to a full manifest resource name and a type tag. The two named properties and GetObject all
 * go through GetString for entries tagged "string"; GetObject reads raw bytes for any other tag.
 * GetResourceSet loads every key and reports all failures together in one exception. The assembly
 * and the key table are each built on first use and then kept in static fields.
 */
namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance {
    using IxsaRen.Common;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    
    
    // Generated class to provide the template for the static class Data
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal static class Data {
        
        /// <summary>
        /// Holds the executing assembly after the first read of EmbeddedResourcesAssembly.
        /// </summary>
        private static System.Reflection.Assembly embeddedResourcesAssembly;
        
        /// <summary>
        /// Maps each short key to its ResourceInfo; it is filled on the first read of
        /// EmbeddedResourcesTable.
        /// </summary>
        private static System.Collections.Hashtable embeddedResourcesTable;
        
        /// <summary>
        ///  Gets an enumeration of all resource names.
        /// </summary>
        internal static string[] ResourceNames {
            get {
                // A new array is built on each call, and its order follows the Hashtable's hashing
                // rather than the order the keys were added.
                return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<string>(EmbeddedResourcesTable.Keys));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification OlympicSqlObjects.xml.
        /// </summary>
        internal static string OlympicSqlObjects {
            get {
                // Gives null if the manifest resource named in the table is not in the assembly.
                return GetString("OlympicSqlObjects");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification OlympicSqlTables.xml.
        /// </summary>
        internal static string OlympicSqlTables {
            get {
                return GetString("OlympicSqlTables");
            }
        }
        
        /// <summary>
        ///   Should be used for values of any type, will return the raw
        ///   content bytes for general resource content.
        /// </summary>
        internal static object GetObject(string resourceName) {
            // An unknown key makes the Hashtable indexer return null, so the method returns null;
            // a null key makes the indexer throw ArgumentNullException.
            ResourceInfo resourceInfo = EmbeddedResourcesTable[resourceName] as ResourceInfo;
            if ((resourceInfo != null)) {
                // Every entry in this table is tagged "string", so here this branch is always
                // taken and the result is text, not bytes.
                if ((resourceInfo.Type == "string")) {
                    return GetString(resourceName);
                }
                using ( Stream data = EmbeddedResourcesAssembly.GetManifestResourceStream(resourceInfo.Name)) {
                    // An empty stream gives null. The upper bound is int.MaxValue, which keeps the
                    // cast to int below in range.
                    if (((data != null) 
                                && ((data.Length > 0) 
                                && (data.Length < 2147483647)))) {
                        byte[] value = new byte[((int)(data.Length))];
                        data.Read(value, 0, ((int)(data.Length)));
                        return value;
                    }
                }
            }
            return null;
        }
        
        internal static string GetString(string resourceName) {
            // An unknown key returns null, and a known key with a non-"string" tag throws instead.
            ResourceInfo resourceInfo = EmbeddedResourcesTable[resourceName] as ResourceInfo;
            if ((resourceInfo != null)) {
                if ((resourceInfo.Type == "string")) {
                    using ( Stream data = EmbeddedResourcesAssembly.GetManifestResourceStream(resourceInfo.Name)) {
                        if ((data != null)) {
                            // StreamReader with no encoding given reads UTF-8 by default and uses
                            // a byte order mark if one is present.
                            using ( StreamReader reader = new StreamReader(data)) {
                                return reader.ReadToEnd();
                            }
                        }
                    }
                }
                else {
                    throw new InvalidOperationException(("Resource was of type \'" 
                                    + (resourceInfo.Type + "\' instead of String - call GetObject instead.")));
                }
            }
            // Reached for unknown keys, or when the assembly has no stream under the mapped
            // manifest name.
            return null;
        }
        
        internal static Dictionary<string, object> GetResourceSet() {
            Dictionary<string, object> resourceSet = new Dictionary<string, object>();
            // The exception is created before the loop and thrown only if some key failed. Each
            // failed key becomes a key in its Data dictionary. For example, if
            // OlympicSqlTables.xml is missing, Data holds "OlympicSqlTables" with the message
            // naming the full manifest name, and no dictionary is returned.
            InvalidOperationException errors = new InvalidOperationException(@"One or more embedded resources do not exist.  See Data for more information.");
            foreach (string resourceName in ResourceNames) {
                object resource = GetObject(resourceName);
                if ((resource != null)) {
                    resourceSet.Add(resourceName, resource);
                }
                else {
                    // The second lookup tells a key whose manifest stream is missing apart from a
                    // key with no valid table entry.
                    ResourceInfo info = EmbeddedResourcesTable[resourceName] as ResourceInfo;
                    if ((info != null)) {
                        errors.Data.Add(resourceName, ("Embedded resource \'" 
                                        + (info.Name + "\' not found.")));
                    }
                    else {
                        errors.Data.Add(resourceName, "Hashtable entry missing or invalid.");
                    }
                }
            }
            if ((errors.Data.Count > 0)) {
                throw errors;
            }
            return resourceSet;
        }
        
        private static System.Reflection.Assembly EmbeddedResourcesAssembly {
            get {
                if ((embeddedResourcesAssembly == null)) {
                    // This is the assembly that contains this class, so the manifest names below
                    // must match resources compiled into it.
                    embeddedResourcesAssembly = Assembly.GetExecutingAssembly();
                }
                return embeddedResourcesAssembly;
            }
        }
        
        private static System.Collections.Hashtable EmbeddedResourcesTable {
            get {
                if ((embeddedResourcesTable == null)) {
                    // Each manifest name is the namespace followed by the resource's file name.
                    embeddedResourcesTable = new System.Collections.Hashtable {
                        { "OlympicSqlObjects", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Data.OlympicSqlObjects.xml", "string") },
                        { "OlympicSqlTables", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Data.OlympicSqlTables.xml", "string") }
                    };
                }
                return embeddedResourcesTable;
            }
        }
        
        /// <summary>
        ///   provides simple struct with info about an embedded resource.
        /// </summary>
        private class ResourceInfo {
            
            public ResourceInfo(string name, string type) {
                this.Name = name;
                this.Type = type;
            }
            
            public string Name { get; }
            
            /// <summary>
            ///   string, bytes or stream.
            /// </summary>
            public string Type { get; }
        }
    }
}
