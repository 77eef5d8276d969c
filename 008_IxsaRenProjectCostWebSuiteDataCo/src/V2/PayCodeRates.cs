/*
 * Holds the rates found for a pay code and task, with a validity window and an optional markup.
 * IsValidForDate tests the window, and Markup applies the percentage only when the lookup allowed
 * it.
 */
using Newtonsoft.Json;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class PayCodeRates
    {
        [JsonProperty("billingRate")]
        public decimal BillingRate { get; set; }

        [JsonProperty("costRate")]
        public decimal CostRate { get; set; }

        [JsonProperty("editable")]
        public bool Editable { get; set; }

        [JsonProperty("markupPercent")]
        public decimal MarkupPercent { get; set; }

        [JsonProperty("payCodeId")]
        public string PayCodeId { get; set; }

        [JsonProperty("rateFound")]
        public bool RateFound { get; set; }

        [JsonProperty("taskNumber")]
        public int TaskNumber { get; set; }

        [JsonProperty("transactionType")]
        public TransactionType TransactionType { get; set; }

        [JsonProperty("useMarkup")]
        public bool UseMarkup { get; set; }

        [JsonProperty("validFromDate")]
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime ValidFromDate { get; set; }

        [JsonProperty("validToDate")]
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime ValidToDate { get; set; }

        /// <summary>
        /// Inclusive at both ends: a date equal to ValidFromDate or ValidToDate counts as valid.
        /// </summary>
        public bool IsValidForDate(DateTime date)
        {
            return date >= ValidFromDate && date <= ValidToDate;
        }

        /// <summary>
        /// Throws InvalidOperationException unless RateFound, Editable and UseMarkup are all true,
        /// so callers should check those flags first.
        /// </summary>
        public decimal Markup(decimal rateToMarkup)
        {
            if (RateFound && Editable && UseMarkup)
            {
                // Example: a rate of 50 with MarkupPercent 10 gives 50 × 1.10 = 55, rounded to 3
                // places for Expense and to 2 places otherwise.
                return (rateToMarkup * 
                    (decimal.One + (MarkupPercent / 100M)))
                    .RoundTo((TransactionType == TransactionType.Expense) ? 3 : 2);
            }

            throw new InvalidOperationException(
                "Cannot markup when RateFound, Editable or UseMarkup is false");
        }
    }
}
