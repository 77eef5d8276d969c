/*
 * Describes one pay code: its id and description, its decimal places, its source enum, and whether
 * it is the default.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class PayCode
    {
        [JsonProperty("defaultPayCode")]
        public bool DefaultPayCode { get; set; }

        /// <summary>
        /// This is a short, like Currency.DecimalPlaces, so values outside the short range fail
        /// deserialization.
        /// </summary>
        [JsonProperty("decimalPlaces")]
        public short DecimalPlaces { get; set; }

        [JsonProperty("payCodeDescription")]
        public string PayCodeDescription { get; set; }

        [JsonProperty("payCodeId")]
        public string PayCodeId { get; set; }

        [JsonProperty("source")]
        public PayCodeSource Source { get; set; }
    }
}
