/*
 * Carries the full Transaction records that a GetTransactionsRequest selects.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval
{
    public class GetTransactionsResponse
    {
        [JsonProperty("transactions")]
        public TransactionCollection Transactions { get; set; }
    }
}
