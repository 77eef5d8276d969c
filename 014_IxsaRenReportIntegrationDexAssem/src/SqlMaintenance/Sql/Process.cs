namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql {
    using IxsaRen.Common;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    
    
    // Generated class to provide the template for the static class Process
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal static class Process {
        
        /// <summary>
        /// Cached on first use; every process script is read from this class's own assembly.
        /// </summary>
        private static System.Reflection.Assembly embeddedResourcesAssembly;
        
        /// <summary>
        /// Built once; a new script is reachable only after its key and manifest name are added to
        /// the initializer.
        /// </summary>
        private static System.Collections.Hashtable embeddedResourcesTable;
        
        /// <summary>
        ///  Gets an enumeration of all resource names.
        /// </summary>
        internal static string[] ResourceNames {
            get {
                // Hashtable enumeration order, unrelated to the alphabetical order of the
                // declarations.
                return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<string>(EmbeddedResourcesTable.Keys));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification BackupTable.sql.
        /// </summary>
        internal static string BackupTable {
            // Returns null, without throwing, if the resource is missing from the build.
            get {
                return GetString("BackupTable");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification BindTableDefaults.sql.
        /// </summary>
        internal static string BindTableDefaults {
            // Like the other accessors, this reads and decodes the stream again on every call;
            // nothing is cached.
            get {
                return GetString("BindTableDefaults");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification DropScalarFunction.sql.
        /// </summary>
        internal static string DropScalarFunction {
            get {
                return GetString("DropScalarFunction");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification DropStoredProcedure.sql.
        /// </summary>
        internal static string DropStoredProcedure {
            get {
                return GetString("DropStoredProcedure");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification DropTableValuedFunction.sql.
        /// </summary>
        internal static string DropTableValuedFunction {
            get {
                return GetString("DropTableValuedFunction");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification DropTrigger.sql.
        /// </summary>
        internal static string DropTrigger {
            get {
                return GetString("DropTrigger");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification DropView.sql.
        /// </summary>
        internal static string DropView {
            get {
                return GetString("DropView");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification DropViewProcs.sql.
        /// </summary>
        internal static string DropViewProcs {
            get {
                return GetString("DropViewProcs");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification GetDatabases.sql.
        /// </summary>
        internal static string GetDatabases {
            // Null if absent, so a missing script shows up only where the text is used.
            get {
                return GetString("GetDatabases");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification GetObjectInfo.sql.
        /// </summary>
        internal static string GetObjectInfo {
            get {
                return GetString("GetObjectInfo");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification GetOkToLock.sql.
        /// </summary>
        internal static string GetOkToLock {
            get {
                return GetString("GetOkToLock");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification GetTableDiagnosticInfo.sql.
        /// </summary>
        internal static string GetTableDiagnosticInfo {
            get {
                return GetString("GetTableDiagnosticInfo");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification GetTableInfo.sql.
        /// </summary>
        internal static string GetTableInfo {
            get {
                return GetString("GetTableInfo");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification GetTableProperty.sql.
        /// </summary>
        internal static string GetTableProperty {
            get {
                return GetString("GetTableProperty");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification GrantScalarFunctionPermissions.sql.
        /// </summary>
        internal static string GrantScalarFunctionPermissions {
            get {
                return GetString("GrantScalarFunctionPermissions");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification GrantStoredProcedurePermissions.sql.
        /// </summary>
        internal static string GrantStoredProcedurePermissions {
            get {
                return GetString("GrantStoredProcedurePermissions");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification GrantTablePermissions.sql.
        /// </summary>
        internal static string GrantTablePermissions {
            get {
                return GetString("GrantTablePermissions");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification GrantTableProcPermissions.sql.
        /// </summary>
        internal static string GrantTableProcPermissions {
            get {
                return GetString("GrantTableProcPermissions");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification GrantTableValuedFunctionPermissions.sql.
        /// </summary>
        internal static string GrantTableValuedFunctionPermissions {
            get {
                return GetString("GrantTableValuedFunctionPermissions");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification GrantViewPermissions.sql.
        /// </summary>
        internal static string GrantViewPermissions {
            get {
                return GetString("GrantViewPermissions");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification ListBackupTablesForDrop.sql.
        /// </summary>
        internal static string ListBackupTablesForDrop {
            get {
                return GetString("ListBackupTablesForDrop");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification LockDatabase.sql.
        /// </summary>
        internal static string LockDatabase {
            // The script text is returned as is; the accessor gives no guarantee that a later
            // UnlockDatabase call will run.
            get {
                return GetString("LockDatabase");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification RemoveTableProperty.sql.
        /// </summary>
        internal static string RemoveTableProperty {
            get {
                return GetString("RemoveTableProperty");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification SetObjectProperty.sql.
        /// </summary>
        internal static string SetObjectProperty {
            get {
                return GetString("SetObjectProperty");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification SetTableProperty.sql.
        /// </summary>
        internal static string SetTableProperty {
            get {
                return GetString("SetTableProperty");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification UnlockDatabase.sql.
        /// </summary>
        internal static string UnlockDatabase {
            // Null when absent; a caller that holds a lock should check this before relying on it.
            get {
                return GetString("UnlockDatabase");
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type String with file specification UpdateDatabaseVersion.sql.
        /// </summary>
        internal static string UpdateDatabaseVersion {
            // Reads the embedded file again on every access.
            get {
                return GetString("UpdateDatabaseVersion");
            }
        }
        
        /// <summary>
        ///   Should be used for values of any type, will return the raw
        ///   content bytes for general resource content.
        /// </summary>
        internal static object GetObject(string resourceName) {
            // An unknown key gives null from the indexer and ends in the final return null.
            ResourceInfo resourceInfo = EmbeddedResourcesTable[resourceName] as ResourceInfo;
            if ((resourceInfo != null)) {
                if ((resourceInfo.Type == "string")) {
                    return GetString(resourceName);
                }
                // Only non-string entries reach here; all entries in this table are "string".
                using ( Stream data = EmbeddedResourcesAssembly.GetManifestResourceStream(resourceInfo.Name)) {
                    // Empty streams return null, and the upper limit keeps the int cast from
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
        /// Null for an unknown name or a missing manifest stream; throws only when the entry's type
        /// is not "string".
        /// </summary>
        internal static string GetString(string resourceName) {
            ResourceInfo resourceInfo = EmbeddedResourcesTable[resourceName] as ResourceInfo;
            if ((resourceInfo != null)) {
                if ((resourceInfo.Type == "string")) {
                    using ( Stream data = EmbeddedResourcesAssembly.GetManifestResourceStream(resourceInfo.Name)) {
                        if ((data != null)) {
                            // UTF-8 unless a byte-order mark says otherwise.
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
        /// Checks every entry and reports all missing ones together in Data; the message points to
        /// Data even in this class.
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
            // With every resource present, no exception is thrown and the full map is returned.
            if ((errors.Data.Count > 0)) {
                throw errors;
            }
            return resourceSet;
        }
        
        private static System.Reflection.Assembly EmbeddedResourcesAssembly {
            get {
                if ((embeddedResourcesAssembly == null)) {
                    // Resolved once and shared by all lookups.
                    embeddedResourcesAssembly = Assembly.GetExecutingAssembly();
                }
                return embeddedResourcesAssembly;
            }
        }
        
        private static System.Collections.Hashtable EmbeddedResourcesTable {
            get {
                if ((embeddedResourcesTable == null)) {
                    // Each manifest name must match the namespace plus folder plus file of the
                    // embedded script, or the accessor yields null.
                    embeddedResourcesTable = new System.Collections.Hashtable {
                        { "BackupTable", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.BackupTable.sql", "string") },
                        { "BindTableDefaults", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.BindTableDefaults.sql", "string") },
                        { "DropScalarFunction", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.DropScalarFunction.sql", "string") },
                        { "DropStoredProcedure", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.DropStoredProcedure.sql", "string") },
                        { "DropTableValuedFunction", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.DropTableValuedFunction.sql", "string") },
                        { "DropTrigger", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.DropTrigger.sql", "string") },
                        { "DropView", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.DropView.sql", "string") },
                        { "DropViewProcs", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.DropViewProcs.sql", "string") },
                        { "GetDatabases", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.GetDatabases.sql", "string") },
                        { "GetObjectInfo", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.GetObjectInfo.sql", "string") },
                        { "GetOkToLock", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.GetOkToLock.sql", "string") },
                        { "GetTableDiagnosticInfo", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.GetTableDiagnosticInfo.sql", "string") },
                        { "GetTableInfo", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.GetTableInfo.sql", "string") },
                        { "GetTableProperty", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.GetTableProperty.sql", "string") },
                        { "GrantScalarFunctionPermissions", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.GrantScalarFunctionPermissions.sql", "string") },
                        { "GrantStoredProcedurePermissions", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.GrantStoredProcedurePermissions.sql", "string") },
                        { "GrantTablePermissions", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.GrantTablePermissions.sql", "string") },
                        { "GrantTableProcPermissions", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.GrantTableProcPermissions.sql", "string") },
                        { "GrantTableValuedFunctionPermissions", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.GrantTableValuedFunctionPermissions.sql", "string") },
                        { "GrantViewPermissions", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.GrantViewPermissions.sql", "string") },
                        { "ListBackupTablesForDrop", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.ListBackupTablesForDrop.sql", "string") },
                        { "LockDatabase", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.LockDatabase.sql", "string") },
                        { "RemoveTableProperty", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.RemoveTableProperty.sql", "string") },
                        { "SetObjectProperty", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.SetObjectProperty.sql", "string") },
                        { "SetTableProperty", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.SetTableProperty.sql", "string") },
                        { "UnlockDatabase", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.UnlockDatabase.sql", "string") },
                        { "UpdateDatabaseVersion", new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.Sql.Process.UpdateDatabaseVersion.sql", "string") }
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
