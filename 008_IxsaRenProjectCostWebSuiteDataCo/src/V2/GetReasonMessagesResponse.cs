/*
 * Returns a transaction's reason messages as a ReasonMessageCollection under the key
 * reasonMessages.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetReasonMessagesResponse
    {
        [JsonProperty("reasonMessages")]
        public ReasonMessageCollection ReasonMessages { get; set; }
    }
}
