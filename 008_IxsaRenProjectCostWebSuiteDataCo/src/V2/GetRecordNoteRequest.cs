/*
 * Asks for the note of one transaction, keyed by transactionNumber within companyId, on behalf of
 * userId.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetRecordNoteRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
