/*
 * Batch save request in which one CompanyId covers every SaveTransaction in the list.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval
{
    public class SaveTransactionsRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        [JsonProperty("transactions")]
        public SaveTransactionCollection Transactions { get; set; }
    }
}
