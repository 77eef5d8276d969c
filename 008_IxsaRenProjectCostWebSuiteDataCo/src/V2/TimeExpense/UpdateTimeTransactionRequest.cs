/*
 * Update for one time transaction that carries the TimeTransaction body, attachment changes, a
 * note, and company and user ids. Apart from the body type, it matches
 * UpdateExpenseTransactionRequest field for field.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class UpdateTimeTransactionRequest
    {
        [JsonProperty("changedAttachments")]
        public ChangedAttachmentCollection ChangedAttachments { get; set; }

        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        [JsonProperty("recordNote")]
        public RecordNote RecordNote { get; set; }

        [JsonProperty("transaction")]
        public TimeTransaction Transaction { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
