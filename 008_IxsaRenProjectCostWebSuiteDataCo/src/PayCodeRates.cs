/*
 * Carries one pay code's rates for a task over a date span, and compares instances only by task
 * number, pay code, transaction type and the two validity dates, ignoring rates and flags. The
 * operators, both Equals overloads and GetHashCode all go through that key. IsValidForDate and
 * Markup apply the span and the markup percent.
 */
#region Using

using System;
using System.Runtime.Serialization;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class PayCodeRates : IEquatable<PayCodeRates>
	{
		public PayCodeRates()
		{
			PayCodeId = string.Empty;
		}

		[DataMember]
		public decimal BillingRate { get; set; }

		[DataMember]
		public decimal CostRate { get; set; }

		[DataMember]
		public bool Editable { get; set; }

		[DataMember]
		public decimal MarkupPercent { get; set; }

		[DataMember]
		public string PayCodeId { get; set; }

		[DataMember]
		public bool RateFound { get; set; }

		[DataMember]
		public int TaskNumber { get; set; }

		[DataMember]
		public TransactionType TransactionType { get; set; }

		[DataMember]
		public bool UseMarkup { get; set; }

		[DataMember]
		public DateTime ValidFromDate { get; set; }

		[DataMember]
		public DateTime ValidToDate { get; set; }

		#region Operator Overloads

		public static bool operator ==(PayCodeRates payCodeRates1, PayCodeRates payCodeRates2)
		{
			// Static object.Equals gives true for two nulls and false for one null, and otherwise
			// calls the overridden Equals, so neither side is dereferenced when null.
			return Equals(payCodeRates1, payCodeRates2);
		}

		public static bool operator !=(PayCodeRates payCodeRates1, PayCodeRates payCodeRates2)
		{
			return !(payCodeRates1 == payCodeRates2);
		}

		#endregion

		#region IEquatable<PayCodeRates> Members

		public bool Equals(PayCodeRates other)
		{
			if (ReferenceEquals(other, null))
				return false;

			if (ReferenceEquals(other, this))
				return true;

			return Key == other.Key;
		}

		public sealed override bool Equals(object obj)
		{
			return Equals(obj as PayCodeRates);
		}

		public override int GetHashCode()
		{
			return Key.GetHashCode();
		}

		#endregion

		/// <summary>
		/// Hash codes come from this GetKey string, so changing any of the five fields of an
		/// instance held in a HashSet or used as a dictionary key makes it unfindable.
		/// </summary>
		private string Key { get { return this.GetKey(TaskNumber, PayCodeId, TransactionType, ValidFromDate, ValidToDate); } }

		public bool IsValidForDate(DateTime date)
		{
			// Both bounds are inclusive, with time of day compared too.
			return date >= ValidFromDate && date <= ValidToDate;
		}

		public decimal Markup(decimal rateToMarkup)
		{
			if (RateFound && Editable && UseMarkup)
			{
				// Example: rate 50 with MarkupPercent 10 gives 50 × 1.10 = 55, rounded to 3 places
				// for expenses and 2 otherwise.
				return (rateToMarkup * (1 + (MarkupPercent / 100))).RoundTo(TransactionType == TransactionType.Expense ? 3 : 2);
			}

			// Thrown when any one of the three flags is false, so callers check them first.
			throw new InvalidOperationException("Cannot markup when RateFound, Editable or UseMarkup is false");
		}
	}
}
