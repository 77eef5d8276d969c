/*
 * Rejections payload that holds only pay groups and summary transactions, without the hierarchies
 * or the customer list of the other approval responses.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval
{
    public class GetRejectionsDataResponse
    {
        [JsonProperty("payGroups")]
        public PayGroupCollection PayGroups { get; set; }

        [JsonProperty("summaryTransactions")]
        public SummaryTransactionCollection SummaryTransactions { get; set; }
    }
}
