/*
 * Lighter time update that refers to an existing transaction by number and sends only a quantity
 * and a reason, with no transaction body.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class UpdateTimeTransactionUsingDefaultsRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        /// <summary>
        /// Non-nullable, so an omitted quantity arrives as 0.
        /// </summary>
        [JsonProperty("costQuantity")]
        public decimal CostQuantity { get; set; }

        [JsonProperty("reasonCodeId")]
        public string ReasonCodeId { get; set; }

        [JsonProperty("reasonNote")]
        public string ReasonNote { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
