/*
 * Asks to delete one transaction for a company and user, optionally giving a reason code, a note
 * and the message being answered.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class DeleteTransactionRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        [JsonProperty("reasonCodeId")]
        public string ReasonCodeId { get; set; }

        [JsonProperty("reasonNote")]
        public string ReasonNote { get; set; }

        /// <summary>
        /// An int, so it is 0 when the key is absent from the JSON.
        /// </summary>
        [JsonProperty("respondToMessageNumber")]
        public int RespondToMessageNumber { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
