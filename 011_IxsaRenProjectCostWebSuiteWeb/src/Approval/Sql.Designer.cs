#pragma warning disable 1591

namespace IxsaRen.ProjectCost.WebSuite.Web.Approval {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "14.0.25420.1")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal static class Sql {
        
        private static global::System.Reflection.Assembly embeddedResourcesAssembly;

        private static global::System.Collections.Hashtable embeddedResourcesTable;
        
        private static global::System.Collections.Hashtable EmbeddedResourcesTable {
            get {
                if ((embeddedResourcesTable == null)) {
                    embeddedResourcesTable = new global::System.Collections.Hashtable();
					embeddedResourcesTable.Add("InitializeDataByProjectFunction", "IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.InitializeDataByProjectFunction.sql|string");
					embeddedResourcesTable.Add("InitializeDataByProjectView", "IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.InitializeDataByProjectView.sql|string");
					embeddedResourcesTable.Add("InitializeDataByUserAndProjectFunction", "IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.InitializeDataByUserAndProjectFunction.sql|string");
					embeddedResourcesTable.Add("InitializeDataByUserAndProjectView", "IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.InitializeDataByUserAndProjectView.sql|string");
					embeddedResourcesTable.Add("InitializeDataByUserFunction", "IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.InitializeDataByUserFunction.sql|string");
					embeddedResourcesTable.Add("InitializeDataByUserView", "IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.InitializeDataByUserView.sql|string");
					embeddedResourcesTable.Add("GetCustomerList", "IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.GetCustomerList.sql|string");
					embeddedResourcesTable.Add("GetDetailTransactionsByCustomerNumber", "IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.GetDetailTransac" +
							"tionsByCustomerNumber.sql|string");
					embeddedResourcesTable.Add("GetDetailTransactionsByRejection", "IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.GetDetailTransac" +
							"tionsByRejection.sql|string");
					embeddedResourcesTable.Add("GetDetailTransactionsByTaskNumber", "IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.GetDetailTransac" +
							"tionsByTaskNumber.sql|string");
					embeddedResourcesTable.Add("GetDetailTransactionsByUserNumber", "IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.GetDetailTransac" +
							"tionsByUserNumber.sql|string");
					embeddedResourcesTable.Add("GetSummaryTransactions", "IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.GetSummaryTransaction" +
							"s.sql|string");
					embeddedResourcesTable.Add("GetTaskHierarchy", "IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.GetTaskHierarchy.sql|stri" +
							"ng");
					embeddedResourcesTable.Add("GetUserHierarchy", "IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.GetUserHierarchy.sql|strin" +
							"g");
					embeddedResourcesTable.Add("InitializeData", "IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.InitializeData.sql|string");
					embeddedResourcesTable.Add("SaveTransaction", "IxsaRen.ProjectCost.WebSuite.Web.Approval.Sql.SaveTransaction.sql|string");
                }
                return embeddedResourcesTable;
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
        
        /// <summary>
        ///   Returns the names of all resources in the collection.
        /// </summary>
        internal static string[] ResourceNames {
            get {
                return ((string[])(global::System.Linq.Enumerable.ToArray<string>(global::System.Linq.Enumerable.Cast<string>(EmbeddedResourcesTable.Keys))));
            }
        }
        
        /// <summary>
        /// Returns a string representation of the embedded resource name for use in calling Assembly.GetManifestResourceStream().
        /// </summary>
        /// <param name="resourceName">The name of the embedded resource.</param>
        /// <returns>The string representation of the embedded resource name.</returns>
        private static string GetEmbeddedName(string resourceName) {
            string entry = ((string)(EmbeddedResourcesTable[resourceName]));
            if ((entry != null)) {
                string[] pieces = entry.Split('|');
                return pieces[0];
            }
            else {
                return null;
            }
        }
        
        /// <summary>
        /// Returns the application resource type as a string representation.
        /// </summary>
        /// <param name="resourceName">The name of the embedded resource.</param>
        /// <returns>The string representation of the resource type.</returns>
        private static string GetResourceType(string resourceName) {
            string entry = ((string)(EmbeddedResourcesTable[resourceName]));
            if ((entry != null)) {
                string[] pieces = entry.Split('|');
                return pieces[1];
            }
            else {
                return null;
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetCustomerList {
            get {
                return GetString("GetCustomerList");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetDetailTransactionsByCustomerNumber {
            get {
                return GetString("GetDetailTransactionsByCustomerNumber");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetDetailTransactionsByRejection {
            get {
                return GetString("GetDetailTransactionsByRejection");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetDetailTransactionsByTaskNumber {
            get {
                return GetString("GetDetailTransactionsByTaskNumber");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetDetailTransactionsByUserNumber {
            get {
                return GetString("GetDetailTransactionsByUserNumber");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetSummaryTransactions {
            get {
                return GetString("GetSummaryTransactions");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetTaskHierarchy {
            get {
                return GetString("GetTaskHierarchy");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetUserHierarchy {
            get {
                return GetString("GetUserHierarchy");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string InitializeData {
            get {
                return GetString("InitializeData");
            }
        }

        internal static string InitializeDataByProjectFunction {
            get {
                return GetString("InitializeDataByProjectFunction");
            }
        }

        internal static string InitializeDataByProjectView {
            get {
                return GetString("InitializeDataByProjectView");
            }
        }

        internal static string InitializeDataByUserAndProjectFunction {
            get {
                return GetString("InitializeDataByUserAndProjectFunction");
            }
        }

        internal static string InitializeDataByUserAndProjectView {
            get {
                return GetString("InitializeDataByUserAndProjectView");
            }
        }

        internal static string InitializeDataByUserFunction {
            get {
                return GetString("InitializeDataByUserFunction");
            }
        }

        internal static string InitializeDataByUserView {
            get {
                return GetString("InitializeDataByUserView");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string SaveTransaction {
            get {
                return GetString("SaveTransaction");
            }
        }
        
        /// <summary>
        ///   Returns the value associated with <paramref name="resourceName"/> of type String.  An InvalidOperationException is thrown if identified resource is not String.
        /// </summary>
        /// <returns>A string representation of the embedded resource found at the designated path.</returns>
        internal static string GetString(string resourceName) {
            string embeddedName = GetEmbeddedName(resourceName);
            string typeName = GetResourceType(resourceName);
            
            string value = null;
            if ((embeddedName != null)) {
                if ((typeName == "string")) {
                    using (global::System.IO.Stream stream = EmbeddedResourcesAssembly.GetManifestResourceStream(embeddedName))
                    {
                        if ((stream != null)) {
                            using (global::System.IO.StreamReader streamReader = new global::System.IO.StreamReader(stream))
                            {
                                value = streamReader.ReadToEnd();
                            }
                        }
                    }
                }
                else {
                    throw new global::System.InvalidOperationException(string.Format("Resource was of type \'{0}\' instead of String - call GetObject instead.", typeName));
                }
            }
            return value;
        }
        
        ///<summary>
        /// Retrieves the entire resource dictionary as a generic Dictionary.
        ///</summary>
        ///<returns>A generic Dictionary with all resource names and their values.</returns>
        internal static global::System.Collections.Generic.Dictionary<string, object> GetResourceSet() {
            global::System.Collections.Generic.Dictionary<string, object> resourceSet = new global::System.Collections.Generic.Dictionary<string, object>();
            
            global::System.InvalidOperationException exceptionWrapper = new global::System.InvalidOperationException("One or more embedded resources do not exist.  See Data for more information.");
            foreach (string resourceName in ResourceNames) {
                object value = GetObject(resourceName);
                if ((value != null)) {
                    resourceSet.Add(resourceName, value);
                }
                else {
                    exceptionWrapper.Data.Add(resourceName, string.Format("Embedded resource \'{0}\' not found.", GetEmbeddedName(resourceName)));
                }
            }
            
            if ((exceptionWrapper.Data.Count > 0)) {
                throw exceptionWrapper;
            }
            return resourceSet;
        }

        /// <summary>
        ///   Returns the value associated with <paramref name="resourceName"/>.  This method can return any resource type that has been embedded in the designated path (including Strings).
        /// </summary>
        /// <returns>An object representation of the embedded resource found at the designated path.</returns>
        internal static object GetObject(string resourceName) {
            string embeddedName = GetEmbeddedName(resourceName);
            string typeName = GetResourceType(resourceName);
            
            if ((embeddedName != null)) {
                if ((typeName == "string")) {
                    return GetString(resourceName);
                }
                else {
                    using (global::System.IO.Stream stream = EmbeddedResourcesAssembly.GetManifestResourceStream(embeddedName))
                    {
                        if (((stream != null) 
                                    && ((stream.Length > 0) 
                                    && (stream.Length < int.MaxValue)))) {
                            byte[] buffer = new byte[((int)(stream.Length))];
                            stream.Read(buffer, 0, ((int)(stream.Length)));
                            return buffer;
                        }
                    }
                }
            }
            return null;
        }
    }
}

#pragma warning restore 1591
