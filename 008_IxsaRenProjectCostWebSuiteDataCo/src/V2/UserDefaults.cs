/*
 * Groups a user's defaults: approval settings, default company id, display mode, starting module,
 * and time-and-expense defaults.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class UserDefaults
    {
        /// <summary>
        /// Nested objects stay null when their keys are absent, so check them before reading their
        /// members.
        /// </summary>
        [JsonProperty("approvalDefaults")]
        public UserApprovalDefaults ApprovalDefaults { get; set; }

        [JsonProperty("defaultCompany")]
        public string DefaultCompany { get; set; }

        [JsonProperty("defaultDisplayBy")]
        public DefaultDisplayBy DefaultDisplayBy { get; set; }

        [JsonProperty("defaultWebSuiteModule")]
        public WebSuiteModule DefaultWebSuiteModule { get; set; }

        [JsonProperty("timeExpenseDefaults")]
        public UserTimeExpenseDefaults TimeExpenseDefaults { get; set; }
    }
}
