namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql {
    using IxsaRen.Common;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    
    
    // Generated class to provide the template for the static class Objects
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal static class Objects {
        
        /// <summary>
        /// Cached on first use; all scripts come from the assembly that contains this class.
        /// </summary>
        private static System.Reflection.Assembly embeddedResourcesAssembly;
        
        /// <summary>
        /// Built once on first access; a script file added to the project is reachable only after a
        /// matching entry is added to the initializer.
        /// </summary>
        private static System.Collections.Hashtable embeddedResourcesTable;
        
        /// <summary>
        ///  Gets an enumeration of all resource names.
        /// </summary>
        internal static string[] ResourceNames {
            get {
                // Hashtable order, so the array order can differ from the declaration order below
                // and between runs.
                return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<string>(EmbeddedResourcesTable.Keys));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification deCopyNote.sql.
        /// </summary>
        internal static string deCopyNote {
            // Each accessor returns null rather than throwing if its manifest resource is absent,
            // so callers must check before executing the script.
            get {
                return GetString("deCopyNote");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification deGetNextUserNumber.sql.
        /// </summary>
        internal static string deGetNextUserNumber {
            get {
                return GetString("deGetNextUserNumber");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification deLogError.sql.
        /// </summary>
        internal static string deLogError {
            get {
                return GetString("deLogError");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification deRenameUser.sql.
        /// </summary>
        internal static string deRenameUser {
            get {
                return GetString("deRenameUser");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification deSystemUserInUse.sql.
        /// </summary>
        internal static string deSystemUserInUse {
            get {
                return GetString("deSystemUserInUse");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification deSystemUserMaster_FillCompanyAccess.sql.
        /// </summary>
        internal static string deSystemUserMaster_FillCompanyAccess {
            get {
                return GetString("deSystemUserMaster_FillCompanyAccess");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification deSystemUserMaster_SaveCompanyAccess.sql.
        /// </summary>
        internal static string deSystemUserMaster_SaveCompanyAccess {
            get {
                return GetString("deSystemUserMaster_SaveCompanyAccess");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification deUserInUse.sql.
        /// </summary>
        internal static string deUserInUse {
            get {
                return GetString("deUserInUse");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification Misc.sql.
        /// </summary>
        internal static string Misc {
            get {
                return GetString("Misc");
            }
        }
        
        /// <summary>
        ///   Should be used for values of any type, will return the raw
        ///   content bytes for general resource content.
        /// </summary>
        internal static object GetObject(string resourceName) {
            // An unknown name gives null from the Hashtable indexer and ends in the final return
            // null.
            ResourceInfo resourceInfo = EmbeddedResourcesTable[resourceName] as ResourceInfo;
            if ((resourceInfo != null)) {
                if ((resourceInfo.Type == "string")) {
                    return GetString(resourceName);
                }
                // Only non-string entries reach here; all entries in this table are "string".
                using ( Stream data = EmbeddedResourcesAssembly.GetManifestResourceStream(resourceInfo.Name)) {
                    // Empty streams return null; the upper limit keeps the int cast from
                    // overflowing.
                    if (((data != null) 
                                && ((data.Length > 0) 
                                && (data.Length < 2147483647)))) {
                        byte[] value = new byte[((int)(data.Length))];
                        // A single Read call is trusted to fill the whole buffer.
                        data.Read(value, 0, ((int)(data.Length)));
                        return value;
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Null for an unknown name or missing stream; InvalidOperationException only for a
        /// non-string entry.
        /// </summary>
        internal static string GetString(string resourceName) {
            ResourceInfo resourceInfo = EmbeddedResourcesTable[resourceName] as ResourceInfo;
            if ((resourceInfo != null)) {
                if ((resourceInfo.Type == "string")) {
                    using ( Stream data = EmbeddedResourcesAssembly.GetManifestResourceStream(resourceInfo.Name)) {
                        if ((data != null)) {
                            // Decodes as UTF-8 unless the script carries a byte-order mark.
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
            return null;
        }
        
        /// <summary>
        /// Gathers all missing scripts into the exception's Data and throws once at the end, so
        /// every failure is listed together.
        /// </summary>
        internal static Dictionary<string, object> GetResourceSet() {
            Dictionary<string, object> resourceSet = new Dictionary<string, object>();
            InvalidOperationException errors = new InvalidOperationException(@"One or more embedded resources do not exist.  See Data for more information.");
            foreach (string resourceName in ResourceNames) {
                object resource = GetObject(resourceName);
                if ((resource != null)) {
                    resourceSet.Add(resourceName, resource);
                }
                else {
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
            // No entries means an empty dictionary and no exception.
            if ((errors.Data.Count > 0)) {
                throw errors;
            }
            return resourceSet;
        }
        
        private static System.Reflection.Assembly EmbeddedResourcesAssembly {
            get {
                // Assembly.GetExecutingAssembly is resolved once and reused for every lookup.
                if ((embeddedResourcesAssembly == null)) {
                    embeddedResourcesAssembly = Assembly.GetExecutingAssembly();
                }
                return embeddedResourcesAssembly;
            }
        }
        
        private static System.Collections.Hashtable EmbeddedResourcesTable {
            get {
                if ((embeddedResourcesTable == null)) {
                    // Keys are the accessor names; values hold the manifest name, which must equal
                    // the default namespace plus the folder path plus the file name.
                    embeddedResourcesTable = new System.Collections.Hashtable {
                        { "deCopyNote", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Objects.deCopyNote.sql", "string") },
                        { "deGetNextUserNumber", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Objects.deGetNextUserNumber.sql", "string") },
                        { "deLogError", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Objects.deLogError.sql", "string") },
                        { "deRenameUser", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Objects.deRenameUser.sql", "string") },
                        { "deSystemUserInUse", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Objects.deSystemUserInUse.sql", "string") },
                        { "deSystemUserMaster_FillCompanyAccess", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Objects.deSystemUserMaster_FillCompanyAccess.sql", "string") },
                        { "deSystemUserMaster_SaveCompanyAccess", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Objects.deSystemUserMaster_SaveCompanyAccess.sql", "string") },
                        { "deUserInUse", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Objects.deUserInUse.sql", "string") },
                        { "Misc", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Objects.Misc.sql", "string") }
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
