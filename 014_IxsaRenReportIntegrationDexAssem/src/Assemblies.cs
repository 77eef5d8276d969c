/*
 * Keeps a lookup table from short keys to assembly files that are built into this library as
 * manifest resources, and returns each file's contents as a byte array on request. The table and
 * the assembly that holds the resources are both created on first use and then reused. GetObject
 * is the main path: it finds the key's entry, sends text entries to GetString, and otherwise reads
 * the whole resource stream into memory. GetResourceSet reads every entry at once and reports all
 * missing resources in a single exception. Dex.Load iterates ResourceNames and GetObject to load
 * each dependency from memory.
 */
namespace IxsaRen.ReportIntegration.DexAssembly {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "15.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal static class Assemblies {
        
        /// <summary>
        /// Filled lazily by EmbeddedResourcesAssembly with the assembly that contains this code,
        /// which is where the manifest resources live.
        /// </summary>
        private static global::System.Reflection.Assembly embeddedResourcesAssembly;
        
        /// <summary>
        /// Maps each short key to a ResourceInfo. It is built once on first access and never
        /// changed after that, so keys stay stable for the life of the process.
        /// </summary>
        private static global::System.Collections.Hashtable embeddedResourcesTable;
        
        internal static string[] ResourceNames {
            get {
                // The keys come from a Hashtable, so their order is not guaranteed. Callers such
                // as Dex.Load must not depend on which resource comes first.
                return global::System.Linq.Enumerable.ToArray(global::System.Linq.Enumerable.Cast<string>(EmbeddedResourcesTable.Keys));
            }
        }
        
        /// <summary>
        /// Each of these typed properties is a cast over GetObject. It returns null when the
        /// resource is absent or empty instead of throwing.
        /// </summary>
        internal static byte[] CsvHelper {
            get {
                return ((byte[])(GetObject("CsvHelper")));
            }
        }
        
        internal static byte[] Newtonsoft_Json {
            get {
                return ((byte[])(GetObject("Newtonsoft_Json")));
            }
        }
        
        internal static byte[] IxsaRen_Common {
            get {
                return ((byte[])(GetObject("IxsaRen_Common")));
            }
        }
        
        internal static byte[] IxsaRen_RegistrationService_DataContracts {
            get {
                return ((byte[])(GetObject("IxsaRen_RegistrationService_DataContracts")));
            }
        }
        
        internal static byte[] System_Web_Http {
            get {
                return ((byte[])(GetObject("System_Web_Http")));
            }
        }
        
        private static global::System.Reflection.Assembly EmbeddedResourcesAssembly {
            get {
                if ((embeddedResourcesAssembly == null)) {
                    embeddedResourcesAssembly = global::System.Reflection.Assembly.GetExecutingAssembly();
                }
                return embeddedResourcesAssembly;
            }
        }
        
        private static global::System.Collections.Hashtable EmbeddedResourcesTable {
            get {
                if ((embeddedResourcesTable == null)) {
                    // Each entry pairs a key with the full manifest resource name, which is the
                    // namespace prefix plus the file name. Each one is typed "byte[]", so none of
                    // them can be read through GetString.
                    embeddedResourcesTable = new global::System.Collections.Hashtable {
                        {
                            "CsvHelper",
                            new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.Assemblies.CsvHelper.dll", "byte[]")},
                        {
                            "Newtonsoft_Json",
                            new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.Assemblies.Newtonsoft.Json.dll" +
                                    "", "byte[]")},
                        {
                            "IxsaRen_Common",
                            new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.Assemblies.IxsaRen.Comm" +
                                    "on.dll", "byte[]")},
                        {
                            "IxsaRen_RegistrationService_DataContracts",
                            new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.Assemblies.IxsaRen.Regis" +
                                    "trationService.DataContracts.dll", "byte[]")},
                        {
                            "System_Web_Http",
                            new ResourceInfo("IxsaRen.ReportIntegration.DexAssembly.Assemblies.System.Web.Http.dll" +
                                    "", "byte[]")}};
                }
                return embeddedResourcesTable;
            }
        }
        
        /// <summary>
        /// Returns null for an unknown key. Text entries are routed to GetString. Any other entry
        /// is read as raw bytes, and the stream is disposed by the using block whether or not the
        /// read succeeds.
        /// </summary>
        internal static object GetObject(string resourceName) {
            ResourceInfo ristruct = EmbeddedResourcesTable[resourceName] as ResourceInfo;
            if ((ristruct != null)) {
                if ((ristruct.Type == "string")) {
                        return GetString(resourceName);
                    }
                using (global::System.IO.Stream rStream = EmbeddedResourcesAssembly.GetManifestResourceStream(ristruct.Name)) {
                    // A missing resource yields a null stream. A zero-length stream, or one too
                    // large to index with an int, falls through to the final null return, so
                    // callers see all three cases as "no data".
                    if (((rStream != null) 
                                && ((rStream.Length > 0) 
                                && (rStream.Length < int.MaxValue)))) {
                        byte[] bytes = new byte[((int)(rStream.Length))];
                        rStream.Read(bytes, 0, ((int)(rStream.Length)));
                        switch (ristruct.Type) {
                        }
                        return bytes;
                        }
                    }
                }
            return null;
            }
        
        /// <summary>
        /// Reads a resource as text with StreamReader's default encoding detection. It returns null
        /// for an unknown key or a missing stream, and it throws InvalidOperationException when the
        /// entry is not typed "string", which is true of each entry in this table.
        /// </summary>
        internal static string GetString(string resourceName) {
            ResourceInfo ristruct = EmbeddedResourcesTable[resourceName] as ResourceInfo;
            if ((ristruct != null)) {
                if ((ristruct.Type == "string")) {
                    using (global::System.IO.Stream rStream = EmbeddedResourcesAssembly.GetManifestResourceStream(ristruct.Name)) {
                        if ((rStream != null)) {
                            using (global::System.IO.StreamReader reader = new global::System.IO.StreamReader(rStream)) {
                                    return reader.ReadToEnd();
                                }
                            }
                        }
                        }
                    else {
                        throw new global::System.InvalidOperationException(("Resource was of type \'" 
                                        + (ristruct.Type + "\' instead of String - call GetObject instead.")));
                    }
                }
                return null;
            }
        
        /// <summary>
        /// Collects every readable resource by key. Instead of stopping at the first failure, it
        /// records each missing one in the exception's Data and throws only after the loop, so a
        /// single exception lists every problem.
        /// </summary>
        internal static global::System.Collections.Generic.Dictionary<string, object> GetResourceSet() {
            global::System.Collections.Generic.Dictionary<string, object> objects = new global::System.Collections.Generic.Dictionary<string, object>();
            // The exception is created before the loop so that entries can be added to its Data
            // dictionary. It is thrown only if at least one entry was added.
            global::System.InvalidOperationException ex = new global::System.InvalidOperationException("One or more embedded resources do not exist.  See Data for more information.");
            foreach (string resName in ResourceNames) {
                object resValue = GetObject(resName);
                if ((resValue != null)) {
                    objects.Add(resName, resValue);
                }
                else {
                    ResourceInfo ristruct = EmbeddedResourcesTable[resName] as ResourceInfo;
                    if ((ristruct != null)) {
                        ex.Data.Add(resName, ("Embedded resource \'" 
                                        + (ristruct.Name + "\' not found.")));
                    }
                    else {
                        ex.Data.Add(resName, "Hashtable entry missing or invalid.");
                    }
                }
            }
            if ((ex.Data.Count > 0)) {
                throw ex;
            }
            return objects;
        }
        
        /// <summary>
        /// Holds the manifest resource name and a type tag. GetObject and GetString compare the tag
        /// against "string" to choose how to read the resource.
        /// </summary>
        private class ResourceInfo {
            
            public ResourceInfo(string name, string type) {
                this.Name = name;
                this.Type = type;
            }
            
            public string Name { get; }
            
            public string Type { get; }
        }
    }
}
