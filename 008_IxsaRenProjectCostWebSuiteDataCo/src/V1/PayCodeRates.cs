/*
 * Carries the cost and billing rates for a pay code, task and transaction type, valid over a date
 * range, and converts them to and from the V2 contract member by member, mapping null to null. It
 * also answers whether a date falls inside the range, and it applies MarkupPercent to a rate.
 */
using Newtonsoft.Json;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	public class PayCodeRates
	{
		[JsonProperty("BillingRate")]
		public decimal BillingRate { get; set; }
		[JsonProperty("CostRate")]
		public decimal CostRate { get; set; }
		[JsonProperty("Editable")]
		public bool Editable { get; set; }
		[JsonProperty("MarkupPercent")]
		public decimal MarkupPercent { get; set; }
		[JsonProperty("PayCodeId")]
		public string PayCodeId { get; set; }
		[JsonProperty("RateFound")]
		public bool RateFound { get; set; }
		[JsonProperty("TaskNumber")]
		public int TaskNumber { get; set; }
		[JsonProperty("TransactionType")]
		public TransactionType TransactionType { get; set; }
		[JsonProperty("UseMarkup")]
		public bool UseMarkup { get; set; }
		[JsonProperty("ValidFromDate"), JsonConverter(typeof(DateOnlyConverter))]
		public DateTime ValidFromDate { get; set; }
		[JsonProperty("ValidToDate"), JsonConverter(typeof(DateOnlyConverter))]
		public DateTime ValidToDate { get; set; }

		#region Conversion Operators
		public static implicit operator V2.PayCodeRates(PayCodeRates v1)
		{
			return v1 == null ? null : new V2.PayCodeRates
			{
				BillingRate = v1.BillingRate,
				CostRate = v1.CostRate,
				Editable = v1.Editable,
				MarkupPercent = v1.MarkupPercent,
				PayCodeId = v1.PayCodeId,
				RateFound = v1.RateFound,
				TaskNumber = v1.TaskNumber,
				TransactionType = v1.TransactionType,
				UseMarkup = v1.UseMarkup,
				ValidFromDate = v1.ValidFromDate,
				ValidToDate = v1.ValidToDate
			};
		}

		public static implicit operator PayCodeRates(V2.PayCodeRates v2)
		{
			return v2 == null ? null : new PayCodeRates
			{
				BillingRate = v2.BillingRate,
				CostRate = v2.CostRate,
				Editable = v2.Editable,
				MarkupPercent = v2.MarkupPercent,
				PayCodeId = v2.PayCodeId,
				RateFound = v2.RateFound,
				TaskNumber = v2.TaskNumber,
				TransactionType = v2.TransactionType,
				UseMarkup = v2.UseMarkup,
				ValidFromDate = v2.ValidFromDate,
				ValidToDate = v2.ValidToDate
			};
		}
		#endregion

		/// <summary>
		/// Both bounds are inclusive, and the time of day is compared too. So when ValidToDate
		/// holds midnight, a later moment on that same day falls outside the range.
		/// </summary>
		public bool IsValidForDate(DateTime date)
		{
			return date >= this.ValidFromDate && date <= this.ValidToDate;
		}

		/// <summary>
		/// Throws InvalidOperationException unless RateFound, Editable and UseMarkup are all true.
		/// Otherwise it multiplies the rate by 1 + MarkupPercent / 100 and rounds with the shared
		/// RoundTo extension, to three places for Expense and two for any other type. For example,
		/// 50 at 12.5% gives 56.25, and an expense of 12.345 at 20% gives 14.814.
		/// </summary>
		public decimal Markup(decimal rateToMarkup)
		{
			if (!this.RateFound || !this.Editable || !this.UseMarkup)
				throw new InvalidOperationException($"Cannot markup when {nameof(RateFound)}, {nameof(Editable)} or {nameof(UseMarkup)} is false");

			return (rateToMarkup * (1 + (this.MarkupPercent / 100m))).RoundTo(this.TransactionType == TransactionType.Expense ? 3 : 2);
		}
	}
}
