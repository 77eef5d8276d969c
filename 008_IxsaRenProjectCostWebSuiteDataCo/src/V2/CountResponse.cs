/*
 * Wraps a single integer under the JSON key count; it reads as 0 when the key is absent.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class CountResponse
    {
        [JsonProperty("count")]
        public int Count { get; set; }
    }
}
