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
    internal static class Sql {

        private static Assembly embeddedResourcesAssembly;

        private static Hashtable embeddedResourcesTable;

        internal static string[] ResourceNames {
            get {
                return EmbeddedResourcesTable.Keys.Cast<string>().ToArray();
            }
        }

        internal static string ChangePassword {
            get {
                return GetString("ChangePassword");
            }
        }

        internal static string DeleteAllAttachments {
            get {
                return GetString("DeleteAllAttachments");
            }
        }

        internal static string DeleteAttachment {
            get {
                return GetString("DeleteAttachment");
            }
        }

        internal static string GetAttachmentList {
            get {
                return GetString("GetAttachmentList");
            }
        }

        internal static string GetAttachmentPart {
            get {
                return GetString("GetAttachmentPart");
            }
        }

        internal static string GetCommonRegistrationInfo {
            get {
                return GetString("GetCommonRegistrationInfo");
            }
        }

        internal static string GetCompany {
            get {
                return GetString("GetCompany");
            }
        }

        internal static string GetDynamicsRegistration {
            get {
                return GetString("GetDynamicsRegistration");
            }
        }

        internal static string GetLoginUser {
            get {
                return GetString("GetLoginUser");
            }
        }

        internal static string GetOlympicRegistration {
            get {
                return GetString("GetOlympicRegistration");
            }
        }

        internal static string GetPasswordControlSettings {
            get {
                return GetString("GetPasswordControlSettings");
            }
        }

        internal static string GetPayCodeRates {
            get {
                return GetString("GetPayCodeRates");
            }
        }

        internal static string GetPayPeriods {
            get {
                return GetString("GetPayPeriods");
            }
        }

        internal static string GetProjects {
            get {
                return GetString("GetProjects");
            }
        }

        internal static string GetPurchaseTaxDetail {
            get {
                return GetString("GetPurchaseTaxDetail");
            }
        }

        internal static string GetReasonCodes {
            get {
                return GetString("GetReasonCodes");
            }
        }

        internal static string GetReasonMessages {
            get {
                return GetString("GetReasonMessages");
            }
        }

        internal static string GetRecordNote {
            get {
                return GetString("GetRecordNote");
            }
        }

        internal static string GetCurrencies {
            get {
                return GetString("GetCurrencies");
            }
        }

        internal static string GetExchangeRate {
            get {
                return GetString("GetExchangeRate");
            }
        }

        internal static string GetExtendedInfo {
            get {
                return GetString("GetExtendedInfo");
            }
        }

        internal static string GetPayGroup {
            get {
                return GetString("GetPayGroup");
            }
        }

        internal static string GetProjects_SecurityFunction {
            get {
                return GetString("GetProjects_SecurityFunction");
            }
        }

        internal static string GetProjects_SecurityView {
            get {
                return GetString("GetProjects_SecurityView");
            }
        }

        internal static string GetSubCostCategories {
            get {
                return GetString("GetSubCostCategories");
            }
        }

        internal static string GetTasks_SecurityFunction {
            get {
                return GetString("GetTasks_SecurityFunction");
            }
        }

        internal static string GetTasks_SecurityView {
            get {
                return GetString("GetTasks_SecurityView");
            }
        }

        internal static string GetSystemSettings {
            get {
                return GetString("GetSystemSettings");
            }
        }

        internal static string GetTasks {
            get {
                return GetString("GetTasks");
            }
        }

        internal static string GetTasksByHierarchy {
            get {
                return GetString("GetTasksByHierarchy");
            }
        }

        internal static string GetUser {
            get {
                return GetString("GetUser");
            }
        }

        internal static string GetUserCompanies {
            get {
                return GetString("GetUserCompanies");
            }
        }

        internal static string GetUserCreditCards {
            get {
                return GetString("GetUserCreditCards");
            }
        }

        internal static string GetUserDefaults {
            get {
                return GetString("GetUserDefaults");
            }
        }

        internal static string SaveAlertLog {
            get {
                return GetString("SaveAlertLog");
            }
        }

        internal static string SaveAttachment {
            get {
                return GetString("SaveAttachment");
            }
        }

        internal static string SaveAttachmentPart {
            get {
                return GetString("SaveAttachmentPart");
            }
        }

        internal static string SaveErrorLog {
            get {
                return GetString("SaveErrorLog");
            }
        }

        internal static string SaveLastUsedCompany {
            get {
                return GetString("SaveLastUsedCompany");
            }
        }

        internal static string SaveUserDefault {
            get {
                return GetString("SaveUserDefault");
            }
        }

        internal static string UpdateAttachment {
            get {
                return GetString("UpdateAttachment");
            }
        }

        internal static string UpdateLastLoginDate {
            get {
                return GetString("UpdateLastLoginDate");
            }
        }

        internal static string UpdateUserDefaults {
            get {
                return GetString("UpdateUserDefaults");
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
                        { "ChangePassword", "IxsaRen.ProjectCost.WebSuite.Web.Sql.ChangePassword.sql|string" },
                        { "DeleteAllAttachments", "IxsaRen.ProjectCost.WebSuite.Web.Sql.DeleteAllAttachments.sql|string" },
                        { "DeleteAttachment", "IxsaRen.ProjectCost.WebSuite.Web.Sql.DeleteAttachment.sql|string" },
                        { "GetAttachmentList", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetAttachmentList.sql|string" },
                        { "GetAttachmentPart", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetAttachmentPart.sql|string" },
                        { "GetCommonRegistrationInfo", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetCommonRegistrationInfo.sql|string" },
                        { "GetCompany", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetCompany.sql|string" },
                        { "GetDynamicsRegistration", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetDynamicsRegistration.sql|string" },
                        { "GetLoginUser", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetLoginUser.sql|string" },
                        { "GetOlympicRegistration", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetOlympicRegistration.sql|string" },
                        { "GetPasswordControlSettings", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetPasswordControlSettings.sql|string" },
                        { "GetPayCodeRates", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetPayCodeRates.sql|string" },
                        { "GetPayPeriods", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetPayPeriods.sql|string" },
                        { "GetProjects", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetProjects.sql|string" },
                        { "GetPurchaseTaxDetail", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetPurchaseTaxDetail.sql|string" },
                        { "GetReasonCodes", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetReasonCodes.sql|string" },
                        { "GetReasonMessages", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetReasonMessages.sql|string" },
                        { "GetRecordNote", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetRecordNote.sql|string" },
                        { "GetCurrencies", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetCurrencies.sql|string" },
                        { "GetExchangeRate", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetExchangeRate.sql|string" },
                        { "GetExtendedInfo", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetExtendedInfo.sql|string" },
                        { "GetPayGroup", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetPayGroup.sql|string" },
                        { "GetProjects_SecurityFunction", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetProjects_SecurityFunction.sql|string" },
                        { "GetProjects_SecurityView", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetProjects_SecurityView.sql|string" },
                        { "GetSubCostCategories", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetSubCostCategories.sql|string" },
                        { "GetTasks_SecurityFunction", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetTasks_SecurityFunction.sql|string" },
                        { "GetTasks_SecurityView", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetTasks_SecurityView.sql|string" },
                        { "GetSystemSettings", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetSystemSettings.sql|string" },
                        { "GetTasks", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetTasks.sql|string" },
                        { "GetTasksByHierarchy", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetTasksByHierarchy.sql|string" },
                        { "GetUser", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetUser.sql|string" },
                        { "GetUserCompanies", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetUserCompanies.sql|string" },
                        { "GetUserCreditCards", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetUserCreditCards.sql|string" },
                        { "GetUserDefaults", "IxsaRen.ProjectCost.WebSuite.Web.Sql.GetUserDefaults.sql|string" },
                        { "SaveAlertLog", "IxsaRen.ProjectCost.WebSuite.Web.Sql.SaveAlertLog.sql|string" },
                        { "SaveAttachment", "IxsaRen.ProjectCost.WebSuite.Web.Sql.SaveAttachment.sql|string" },
                        { "SaveAttachmentPart", "IxsaRen.ProjectCost.WebSuite.Web.Sql.SaveAttachmentPart.sql|string" },
                        { "SaveErrorLog", "IxsaRen.ProjectCost.WebSuite.Web.Sql.SaveErrorLog.sql|string" },
                        { "SaveLastUsedCompany", "IxsaRen.ProjectCost.WebSuite.Web.Sql.SaveLastUsedCompany.sql|string" },
                        { "SaveUserDefault", "IxsaRen.ProjectCost.WebSuite.Web.Sql.SaveUserDefault.sql|string" },
                        { "UpdateAttachment", "IxsaRen.ProjectCost.WebSuite.Web.Sql.UpdateAttachment.sql|string" },
                        { "UpdateLastLoginDate", "IxsaRen.ProjectCost.WebSuite.Web.Sql.UpdateLastLoginDate.sql|string" },
                        { "UpdateUserDefaults", "IxsaRen.ProjectCost.WebSuite.Web.Sql.UpdateUserDefaults.sql|string" },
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
