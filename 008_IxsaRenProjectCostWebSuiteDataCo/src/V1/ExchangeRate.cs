/*
 * Holds one exchange rate for the V1 JSON contract and converts it both ways to the V2
 * ExchangeRate by copying its six properties. Only TransactionDate is serialized through
 * DateOnlyConverter; ExchangeDateTime uses Json.NET's default DateTime handling.
 */
using System;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class ExchangeRate
    {
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ExchangeRate(ExchangeRate v1)
        {
            if (v1 == null) return null;

            var v2 = new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ExchangeRate();
            v2.CurrencyId = v1.CurrencyId;
            v2.ExchangeDateTime = v1.ExchangeDateTime;
            v2.ExchangeTableId = v1.ExchangeTableId;
            v2.Rate = v1.Rate;
            v2.RateTypeId = v1.RateTypeId;
            v2.TransactionDate = v1.TransactionDate;
            return v2;
        }

        public static implicit operator ExchangeRate(IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ExchangeRate v2)
        {
            if (v2 == null) return null;

            var v1 = new ExchangeRate();
            v1.CurrencyId = v2.CurrencyId;
            v1.ExchangeDateTime = v2.ExchangeDateTime;
            v1.ExchangeTableId = v2.ExchangeTableId;
            v1.Rate = v2.Rate;
            v1.RateTypeId = v2.RateTypeId;
            v1.TransactionDate = v2.TransactionDate;
            return v1;
        }

        [JsonProperty("CurrencyId")]
        public string CurrencyId { get; set; }

        /// <summary>
        /// DateTime is a value type, so a missing key leaves DateTime.MinValue rather than null.
        /// </summary>
        [JsonProperty("ExchangeDateTime")]
        public DateTime ExchangeDateTime { get; set; }

        [JsonProperty("ExchangeTableId")]
        public string ExchangeTableId { get; set; }

        /// <summary>
        /// Rate is a decimal, so a value such as 1.2345 keeps its exact digits instead of being
        /// rounded to a binary fraction.
        /// </summary>
        [JsonProperty("Rate")]
        public decimal Rate { get; set; }

        [JsonProperty("RateTypeId")]
        public string RateTypeId { get; set; }

        /// <summary>
        /// The converter applies only to this property, both when reading and when writing.
        /// </summary>
        [JsonConverter(typeof(DateOnlyConverter))]
        [JsonProperty("TransactionDate")]
        public DateTime TransactionDate { get; set; }
    }
}
