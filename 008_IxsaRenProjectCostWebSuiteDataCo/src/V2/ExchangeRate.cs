/*
 * Carries one rate for a currency, exchange table and rate type. ExchangeDateTime uses the default
 * DateTime handling, while TransactionDate goes through DateOnlyConverter.
 */
using System;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class ExchangeRate
    {
        [JsonProperty("currencyId")]
        public string CurrencyId { get; set; }

        [JsonProperty("exchangeDateTime")]
        public DateTime ExchangeDateTime { get; set; }

        [JsonProperty("exchangeTableId")]
        public string ExchangeTableId { get; set; }

        /// <summary>
        /// A decimal keeps the rate's base-ten digits exactly: 1.3725 stays 1.3725 instead of
        /// becoming a nearby binary fraction.
        /// </summary>
        [JsonProperty("rate")]
        public decimal Rate { get; set; }

        [JsonProperty("rateTypeId")]
        public string RateTypeId { get; set; }

        [JsonProperty("transactionDate")]
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime TransactionDate { get; set; }
    }
}
