/*
 * Update for one expense transaction: the transaction body plus attachment changes and a note,
 * scoped by company and user ids. Its fields match UpdateTimeTransactionRequest one for one,
 * except for the type of the transaction.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class UpdateExpenseTransactionRequest
    {
        [JsonProperty("changedAttachments")]
        public ChangedAttachmentCollection ChangedAttachments { get; set; }

        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        [JsonProperty("recordNote")]
        public RecordNote RecordNote { get; set; }

        [JsonProperty("transaction")]
        public ExpenseTransaction Transaction { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
