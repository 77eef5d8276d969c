/*
 * Returns the matching rates as a PayCodeRatesCollection under the key payCodeRates.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetPayCodeRatesResponse
    {
        [JsonProperty("payCodeRates")]
        public PayCodeRatesCollection PayCodeRates { get; set; }
    }
}
