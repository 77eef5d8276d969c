/*
 * Invoice payload with the same pay groups and summary transactions as the approval response, plus
 * the customers that those summaries reference by CustomerNumber.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval
{
    public class GetInvoiceDataResponse
    {
        [JsonProperty("customerList")]
        public CustomerCollection CustomerList { get; set; }

        [JsonProperty("payGroups")]
        public PayGroupCollection PayGroups { get; set; }

        [JsonProperty("summaryTransactions")]
        public SummaryTransactionCollection SummaryTransactions { get; set; }
    }
}
