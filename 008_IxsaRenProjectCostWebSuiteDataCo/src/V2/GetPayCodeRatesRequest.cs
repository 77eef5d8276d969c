/*
 * Asks for the rates of one pay code on a task, at a transaction date and transaction type, for a
 * company and user.
 */
using System;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetPayCodeRatesRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        [JsonProperty("payCodeId")]
        public string PayCodeId { get; set; }

        /// <summary>
        /// This is an int key, so a missing taskNumber deserializes as 0 rather than null.
        /// </summary>
        [JsonProperty("taskNumber")]
        public int TaskNumber { get; set; }

        [JsonProperty("transactionDate")]
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime TransactionDate { get; set; }

        [JsonProperty("transactionType")]
        public TransactionType TransactionType { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
