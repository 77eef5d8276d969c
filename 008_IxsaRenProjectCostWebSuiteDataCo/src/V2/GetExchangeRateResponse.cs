/*
 * Wraps a single ExchangeRate under the JSON key exchangeRate.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetExchangeRateResponse
    {
        [JsonProperty("exchangeRate")]
        public ExchangeRate ExchangeRate { get; set; }
    }
}
