/*
 * Save result that holds only errors; it has no field for per-item success.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval
{
    public class SaveTransactionsResponse
    {
        [JsonProperty("errors")]
        public SaveTransactionErrorCollection Errors { get; set; }
    }
}
