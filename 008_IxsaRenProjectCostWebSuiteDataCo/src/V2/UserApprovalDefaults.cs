/*
 * Holds one user's default approval view settings: enum values from the Approval namespace plus
 * two display flags.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts.Approval;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class UserApprovalDefaults
    {
        [JsonProperty("defaultApproveBy")]
        public DefaultApproveBy DefaultApproveBy { get; set; }

        [JsonProperty("defaultIncludeApprovalType")]
        public DefaultIncludeApprovalType DefaultIncludeApprovalType { get; set; }

        [JsonProperty("defaultIncludeRejectionType")]
        public DefaultIncludeRejectionType DefaultIncludeRejectionType { get; set; }

        [JsonProperty("defaultIncludeTransactionType")]
        public DefaultIncludeTransactionType DefaultIncludeTransactionType { get; set; }

        [JsonProperty("defaultView")]
        public DefaultView DefaultView { get; set; }

        /// <summary>
        /// Unlike its sibling properties, this one's type, HierarchyType, does not share the
        /// property's name.
        /// </summary>
        [JsonProperty("defaultViewHierarchyBy")]
        public HierarchyType DefaultViewHierarchyBy { get; set; }

        [JsonProperty("defaultViewRejectionBy")]
        public DefaultViewRejectionBy DefaultViewRejectionBy { get; set; }

        /// <summary>
        /// Both display flags are plain bools and read as false when their keys are absent from the
        /// JSON.
        /// </summary>
        [JsonProperty("displayOriginating")]
        public bool DisplayOriginating { get; set; }

        [JsonProperty("displayVendorInvoiceNumber")]
        public bool DisplayVendorInvoiceNumber { get; set; }
    }
}
