/*
 * Describes one company a user can access. It includes five approval permission flags, a
 * hasEmulateUsers flag, and whether this is the user's default company.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class UserCompany
    {
        [JsonProperty("approvalAllowed")]
        public bool ApprovalAllowed { get; set; }

        [JsonProperty("approvalInvoiceAllowed")]
        public bool ApprovalInvoiceAllowed { get; set; }

        [JsonProperty("approvalTimeAmountsEditable")]
        public bool ApprovalTimeAmountsEditable { get; set; }

        [JsonProperty("approvalTimeBillingAmountsViewable")]
        public bool ApprovalTimeBillingAmountsViewable { get; set; }

        [JsonProperty("approvalTimeCostAmountsViewable")]
        public bool ApprovalTimeCostAmountsViewable { get; set; }

        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        [JsonProperty("companyName")]
        public string CompanyName { get; set; }

        [JsonProperty("hasEmulateUsers")]
        public bool HasEmulateUsers { get; set; }

        /// <summary>
        /// Nothing in this type keeps isDefaultCompany true on only one entry of a
        /// UserCompanyCollection; that rule, if any, lies with whatever fills the list.
        /// </summary>
        [JsonProperty("isDefaultCompany")]
        public bool IsDefaultCompany { get; set; }
    }
}
