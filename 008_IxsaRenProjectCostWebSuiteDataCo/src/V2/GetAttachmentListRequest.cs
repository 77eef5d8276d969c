/*
 * Asks for the attachments of one transaction in a company on behalf of a user. A missing
 * transactionNumber deserializes as 0.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetAttachmentListRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
