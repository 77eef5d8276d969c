/*
 * Asks for the rate of one currency and rate type on a transaction date, for a given company and
 * user.
 */
using System;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetExchangeRateRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        [JsonProperty("currencyId")]
        public string CurrencyId { get; set; }

        [JsonProperty("rateTypeId")]
        public string RateTypeId { get; set; }

        /// <summary>
        /// The date passes through DateOnlyConverter, the same as ExchangeRate.TransactionDate.
        /// </summary>
        [JsonProperty("transactionDate")]
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime TransactionDate { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
