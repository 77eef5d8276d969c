/*
 * Describes a currency and its number formatting for the V1 JSON contract, with implicit operators
 * that copy its eight properties to and from the V2 Currency. The operators list the properties
 * alphabetically and the declarations follow another order, but both cover the same eight, so none
 * is dropped.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class Currency
    {
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Currency(Currency v1)
        {
            if (v1 == null) return null;

            var v2 = new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Currency();
            v2.CurrencyDescription = v1.CurrencyDescription;
            v2.CurrencyId = v1.CurrencyId;
            v2.CurrencySymbol = v1.CurrencySymbol;
            v2.DecimalPlaces = v1.DecimalPlaces;
            v2.DecimalSymbol = v1.DecimalSymbol;
            v2.FunctionalCurrency = v1.FunctionalCurrency;
            v2.IsoCurrencyCode = v1.IsoCurrencyCode;
            v2.ThousandsSymbol = v1.ThousandsSymbol;
            return v2;
        }

        public static implicit operator Currency(IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Currency v2)
        {
            if (v2 == null) return null;

            var v1 = new Currency();
            v1.CurrencyDescription = v2.CurrencyDescription;
            v1.CurrencyId = v2.CurrencyId;
            v1.CurrencySymbol = v2.CurrencySymbol;
            v1.DecimalPlaces = v2.DecimalPlaces;
            v1.DecimalSymbol = v2.DecimalSymbol;
            v1.FunctionalCurrency = v2.FunctionalCurrency;
            v1.IsoCurrencyCode = v2.IsoCurrencyCode;
            v1.ThousandsSymbol = v2.ThousandsSymbol;
            return v1;
        }

        [JsonProperty("CurrencyId")]
        public string CurrencyId { get; set; }

        [JsonProperty("IsoCurrencyCode")]
        public string IsoCurrencyCode { get; set; }

        [JsonProperty("CurrencyDescription")]
        public string CurrencyDescription { get; set; }

        /// <summary>
        /// A missing FunctionalCurrency key reads as false.
        /// </summary>
        [JsonProperty("FunctionalCurrency")]
        public bool FunctionalCurrency { get; set; }

        [JsonProperty("CurrencySymbol")]
        public string CurrencySymbol { get; set; }

        /// <summary>
        /// As a short, DecimalPlaces accepts JSON integers from -32768 to 32767; Json.NET fails to
        /// deserialize a value outside that range.
        /// </summary>
        [JsonProperty("DecimalPlaces")]
        public short DecimalPlaces { get; set; }

        /// <summary>
        /// DecimalSymbol and ThousandsSymbol have their own types, and both operators copy them by
        /// plain assignment.
        /// </summary>
        [JsonProperty("DecimalSymbol")]
        public DecimalSymbol DecimalSymbol { get; set; }

        [JsonProperty("ThousandsSymbol")]
        public ThousandsSymbol ThousandsSymbol { get; set; }
    }
}
