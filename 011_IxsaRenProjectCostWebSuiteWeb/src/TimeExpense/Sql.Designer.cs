#pragma warning disable 1591

namespace IxsaRen.ProjectCost.WebSuite.Web.TimeExpense {
    
    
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
					embeddedResourcesTable.Add("GetDaySummary_SecurityFunction", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetDaySummary_SecurityFunction.sql|string");
					embeddedResourcesTable.Add("GetDaySummary_SecurityView", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetDaySummary_SecurityView.sql|string");
					embeddedResourcesTable.Add("GetDayRecentSummary_SecurityFunction", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetDayRecentSummary_SecurityFunction.sql|string");
					embeddedResourcesTable.Add("GetDayRecentSummary_SecurityView", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetDayRecentSummary_SecurityView.sql|string");
					embeddedResourcesTable.Add("GetWeekSummary_SecurityFunction", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetWeekSummary_SecurityFunction.sql|string");
					embeddedResourcesTable.Add("GetWeekSummary_SecurityView", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetWeekSummary_SecurityView.sql|string");
					embeddedResourcesTable.Add("GetWeekRecentSummary_SecurityFunction", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetWeekRecentSummary_SecurityFunction.sql|string");
					embeddedResourcesTable.Add("GetWeekRecentSummary_SecurityView", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetWeekRecentSummary_SecurityView.sql|string");
					embeddedResourcesTable.Add("GetSubmissionTransactionsNoVoucherInfo", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetSubmissionTransactionsNoVoucherInfo.sql|string");
					embeddedResourcesTable.Add("GetReportList", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetReportList.sql|string");
					embeddedResourcesTable.Add("ConvertXmlToStatementTransactions", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.ConvertXmlToStatementTransa" +
							"ctions.sql|string");
					embeddedResourcesTable.Add("DeleteTransaction", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.DeleteTransaction.sql|str" +
							"ing");
					embeddedResourcesTable.Add("GetDayRecentSummary", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetDayRecentSummary.sql|" +
							"string");
					embeddedResourcesTable.Add("GetDaySummary", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetDaySummary.sql|string");
					embeddedResourcesTable.Add("GetEmulateUsers", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetEmulateUsers.sql|strin" +
							"g");
					embeddedResourcesTable.Add("GetMonthlySummary", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetMonthlySummary.sql|s" +
							"tring");
					embeddedResourcesTable.Add("GetRejectedTransactions", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetRejectedTransa" +
							"ctions.sql|string");
					embeddedResourcesTable.Add("GetStatementTransactions", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetStatementTrans" +
							"actions.sql|string");
					embeddedResourcesTable.Add("GetSubmissionList", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetSubmissionList.sql|" +
							"string");
					embeddedResourcesTable.Add("GetSubmissionTransactions", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetSubmissionTran" +
							"sactions.sql|string");
					embeddedResourcesTable.Add("GetTransaction", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetTransaction.sql|string" +
							"");
					embeddedResourcesTable.Add("GetWeekRecentSummary", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetWeekRecentSummary.sq" +
							"l|string");
					embeddedResourcesTable.Add("GetWeekSummary", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.GetWeekSummary.sql|string" +
							"");
					embeddedResourcesTable.Add("ImportStatementTransaction", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.ImportStatementTran" +
							"saction.sql|string");
					embeddedResourcesTable.Add("SaveExpenseTransaction", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.SaveExpenseTransa" +
							"ction.sql|string");
					embeddedResourcesTable.Add("SaveSubmissionTransaction", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.SaveSubmissionTrans" +
							"action.sql|string");
					embeddedResourcesTable.Add("SaveTimeTransaction", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.SaveTimeTransaction" +
							".sql|string");
					embeddedResourcesTable.Add("SaveTimeTransactionUsingDefaults", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.SaveTimeTransa" +
							"ctionUsingDefaults.sql|string");
					embeddedResourcesTable.Add("UpdateExpenseTransaction", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.UpdateExpenseTra" +
							"nsaction.sql|string");
					embeddedResourcesTable.Add("UpdateStatementTransaction", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.UpdateStatementTr" +
							"ansaction.sql|string");
					embeddedResourcesTable.Add("UpdateTimeTransaction", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.UpdateTimeTransac" +
							"tion.sql|string");
					embeddedResourcesTable.Add("UpdateTimeTransactionUsingDefaults", "IxsaRen.ProjectCost.WebSuite.Web.TimeExpense.Sql.UpdateTimeTr" +
							"ansactionUsingDefaults.sql|string");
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

        internal static string GetDaySummary_SecurityFunction {
            get {
                return GetString("GetDaySummary_SecurityFunction");
            }
        }

        internal static string GetDaySummary_SecurityView {
            get {
                return GetString("GetDaySummary_SecurityView");
            }
        }

        internal static string GetDayRecentSummary_SecurityFunction {
            get {
                return GetString("GetDayRecentSummary_SecurityFunction");
            }
        }

        internal static string GetDayRecentSummary_SecurityView {
            get {
                return GetString("GetDayRecentSummary_SecurityView");
            }
        }

        internal static string GetWeekSummary_SecurityFunction {
            get {
                return GetString("GetWeekSummary_SecurityFunction");
            }
        }

        internal static string GetWeekSummary_SecurityView {
            get {
                return GetString("GetWeekSummary_SecurityView");
            }
        }

        internal static string GetWeekRecentSummary_SecurityFunction {
            get {
                return GetString("GetWeekRecentSummary_SecurityFunction");
            }
        }

        internal static string GetWeekRecentSummary_SecurityView {
            get {
                return GetString("GetWeekRecentSummary_SecurityView");
            }
        }

        internal static string GetSubmissionTransactionsNoVoucherInfo {
            get {
                return GetString("GetSubmissionTransactionsNoVoucherInfo");
            }
        }

        internal static string GetReportList {
            get {
                return GetString("GetReportList");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string ConvertXmlToStatementTransactions {
            get {
                return GetString("ConvertXmlToStatementTransactions");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string DeleteTransaction {
            get {
                return GetString("DeleteTransaction");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetDayRecentSummary {
            get {
                return GetString("GetDayRecentSummary");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetDaySummary {
            get {
                return GetString("GetDaySummary");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetEmulateUsers {
            get {
                return GetString("GetEmulateUsers");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetMonthlySummary {
            get {
                return GetString("GetMonthlySummary");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetRejectedTransactions {
            get {
                return GetString("GetRejectedTransactions");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetStatementTransactions {
            get {
                return GetString("GetStatementTransactions");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetSubmissionList {
            get {
                return GetString("GetSubmissionList");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetSubmissionTransactions {
            get {
                return GetString("GetSubmissionTransactions");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetTransaction {
            get {
                return GetString("GetTransaction");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetWeekRecentSummary {
            get {
                return GetString("GetWeekRecentSummary");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string GetWeekSummary {
            get {
                return GetString("GetWeekSummary");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string ImportStatementTransaction {
            get {
                return GetString("ImportStatementTransaction");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string SaveExpenseTransaction {
            get {
                return GetString("SaveExpenseTransaction");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string SaveSubmissionTransaction {
            get {
                return GetString("SaveSubmissionTransaction");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string SaveTimeTransaction {
            get {
                return GetString("SaveTimeTransaction");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string SaveTimeTransactionUsingDefaults {
            get {
                return GetString("SaveTimeTransactionUsingDefaults");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string UpdateExpenseTransaction {
            get {
                return GetString("UpdateExpenseTransaction");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string UpdateStatementTransaction {
            get {
                return GetString("UpdateStatementTransaction");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string UpdateTimeTransaction {
            get {
                return GetString("UpdateTimeTransaction");
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type String.
        /// </summary>
        internal static string UpdateTimeTransactionUsingDefaults {
            get {
                return GetString("UpdateTimeTransactionUsingDefaults");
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
