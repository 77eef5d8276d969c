/*
 * Describes one currency and how its amounts are formatted: symbol, decimal places, and the
 * decimal and thousands separator enums.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class Currency
    {
        [JsonProperty("currencyId")]
        public string CurrencyId { get; set; }

        [JsonProperty("isoCurrencyCode")]
        public string IsoCurrencyCode { get; set; }

        [JsonProperty("currencyDescription")]
        public string CurrencyDescription { get; set; }

        [JsonProperty("functionalCurrency")]
        public bool FunctionalCurrency { get; set; }

        [JsonProperty("currencySymbol")]
        public string CurrencySymbol { get; set; }

        /// <summary>
        /// This is a short, so a JSON value outside -32768 to 32767 fails deserialization instead
        /// of wrapping around.
        /// </summary>
        [JsonProperty("decimalPlaces")]
        public short DecimalPlaces { get; set; }

        [JsonProperty("decimalSymbol")]
        public DecimalSymbol DecimalSymbol { get; set; }

        [JsonProperty("thousandsSymbol")]
        public ThousandsSymbol ThousandsSymbol { get; set; }
    }
}
