/*
 * Customer record in approval data. SummaryTransaction and Transaction refer to a customer by the
 * integer CustomerNumber, not by the string id.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval
{
    public class Customer
    {
        [JsonProperty("customerId")]
        public string CustomerId { get; set; }

        [JsonProperty("customerName")]
        public string CustomerName { get; set; }

        [JsonProperty("customerNumber")]
        public int CustomerNumber { get; set; }
    }
}
