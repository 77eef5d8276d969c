/*
 * Has the same embedded-resource reader as the other resource classes, but its key table is
 * created empty. As a result, ResourceNames is an empty array, GetString and GetObject return null
 * for every key, and GetResourceSet returns an empty dictionary without throwing. Both the
 * assembly and the table are built lazily into static fields on first use.
 */
namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql {
    using IxsaRen.Common;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    
    
    // Generated class to provide the template for the static class Tables
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal static class Tables {
        
        /// <summary>
        /// Set on the first read of EmbeddedResourcesAssembly and then reused.
        /// </summary>
        private static System.Reflection.Assembly embeddedResourcesAssembly;
        
        /// <summary>
        /// Created on the first read of EmbeddedResourcesTable; it holds no entries.
        /// </summary>
        private static System.Collections.Hashtable embeddedResourcesTable;
        
        /// <summary>
        ///  Gets an enumeration of all resource names.
        /// </summary>
        internal static string[] ResourceNames {
            get {
                // With the empty table this always returns a zero-length array.
                return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<string>(EmbeddedResourcesTable.Keys));
            }
        }
        
        /// <summary>
        ///   Should be used for values of any type, will return the raw
        ///   content bytes for general resource content.
        /// </summary>
        internal static object GetObject(string resourceName) {
            // Any key misses the empty table, so resourceInfo is null and the method ends at the
            // final return null; a null key throws ArgumentNullException from the Hashtable
            // indexer.
            ResourceInfo resourceInfo = EmbeddedResourcesTable[resourceName] as ResourceInfo;
            if ((resourceInfo != null)) {
                if ((resourceInfo.Type == "string")) {
                    return GetString(resourceName);
                }
                using ( Stream data = EmbeddedResourcesAssembly.GetManifestResourceStream(resourceInfo.Name)) {
                    // If an entry were added, a stream of length 0 or of int.MaxValue bytes or
                    // more would yield null rather than a byte array.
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
            // Unknown keys return null; only entries tagged something other than "string" reach
            // the throw below.
            ResourceInfo resourceInfo = EmbeddedResourcesTable[resourceName] as ResourceInfo;
            if ((resourceInfo != null)) {
                if ((resourceInfo.Type == "string")) {
                    using ( Stream data = EmbeddedResourcesAssembly.GetManifestResourceStream(resourceInfo.Name)) {
                        if ((data != null)) {
                            using ( StreamReader reader = new StreamReader(data)) {
                                return reader.ReadToEnd();
                            }
                        }
                    }
                }
                else {
                    // GetObject never reaches this throw, because it only calls GetString for
                    // "string"-tagged entries.
                    throw new InvalidOperationException(("Resource was of type \'" 
                                    + (resourceInfo.Type + "\' instead of String - call GetObject instead.")));
                }
            }
            return null;
        }
        
        internal static Dictionary<string, object> GetResourceSet() {
            Dictionary<string, object> resourceSet = new Dictionary<string, object>();
            // Thrown only when Data holds at least one failed key; with no keys, the loop does not
            // run and nothing is thrown.
            InvalidOperationException errors = new InvalidOperationException(@"One or more embedded resources do not exist.  See Data for more information.");
            foreach (string resourceName in ResourceNames) {
                object resource = GetObject(resourceName);
                if ((resource != null)) {
                    resourceSet.Add(resourceName, resource);
                }
                else {
                    // Separates a key with a table entry but no manifest stream from a key with no
                    // valid entry.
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
                // Throwing here means the caller gets no partial dictionary, even if some keys
                // loaded.
                throw errors;
            }
            return resourceSet;
        }
        
        private static System.Reflection.Assembly EmbeddedResourcesAssembly {
            get {
                if ((embeddedResourcesAssembly == null)) {
                    // GetExecutingAssembly resolves to the assembly that contains this class.
                    embeddedResourcesAssembly = Assembly.GetExecutingAssembly();
                }
                return embeddedResourcesAssembly;
            }
        }
        
        private static System.Collections.Hashtable EmbeddedResourcesTable {
            get {
                if ((embeddedResourcesTable == null)) {
                    // Unlike the other resource classes, no initializer entries are supplied here.
                    embeddedResourcesTable = new System.Collections.Hashtable();
                }
                return embeddedResourcesTable;
            }
        }
        
        /// <summary>
        ///   provides simple struct with info about an embedded resource.
        /// </summary>
        private class ResourceInfo {
            
            /// <summary>
            /// Name is the full manifest resource name; Type is the tag compared with "string" in
            /// GetObject and GetString.
            /// </summary>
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
