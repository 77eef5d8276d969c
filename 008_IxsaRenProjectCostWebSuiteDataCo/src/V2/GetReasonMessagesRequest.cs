/*
 * Asks for the reason messages of one transaction in a company for a user; its fields match
 * GetRecordNoteRequest.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetReasonMessagesRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
