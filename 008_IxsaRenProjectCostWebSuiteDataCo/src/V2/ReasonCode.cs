/*
 * Pairs a reason code ID and description with an optional free-text note, all passed as plain
 * strings.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class ReasonCode
    {
        [JsonProperty("reasonCodeDescription")]
        public string ReasonCodeDescription { get; set; }

        [JsonProperty("reasonCodeId")]
        public string ReasonCodeId { get; set; }

        [JsonProperty("reasonNote")]
        public string ReasonNote { get; set; }
    }
}
