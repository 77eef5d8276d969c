/*
 * Request for detailed transactions, keyed by a company id, a selector and a parent number.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval
{
    public class GetTransactionsRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        /// <summary>
        /// The selector enum comes from the unversioned DataContracts.Approval namespace, which is
        /// why it is written with its full name.
        /// </summary>
        [JsonProperty("getTransactionsBy")]
        public IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.GetTransactionsBy GetTransactionsBy { get; set; }

        [JsonProperty("parentNumber")]
        public int ParentNumber { get; set; }
    }
}
