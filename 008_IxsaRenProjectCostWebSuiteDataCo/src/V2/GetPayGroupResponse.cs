/*
 * Wraps a single PayGroup under the JSON key payGroup.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetPayGroupResponse
    {
        [JsonProperty("payGroup")]
        public PayGroup PayGroup { get; set; }
    }
}
