/*
 * Holds the time counterpart of the expense part: a day's count, hours, transaction number and
 * rejected and open flags, as a V1 JSON contract. It converts to and from the V2
 * WeekSummaryProjectTaskDayTime by copying the five properties into a new object, and null stays
 * null.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
	public class WeekSummaryProjectTaskDayTime
	{
		[JsonProperty("Count")]
		public int Count { get; set; }

		/// <summary>
		/// A decimal, so fractional hours such as 7.5 keep their exact value through JSON and
		/// conversion.
		/// </summary>
		[JsonProperty("Hours")]
		public decimal Hours { get; set; }

		[JsonProperty("RejectedTransaction")]
		public bool RejectedTransaction { get; set; }

		[JsonProperty("TransactionNumber")]
		public int TransactionNumber { get; set; }

		[JsonProperty("TransactionOpen")]
		public bool TransactionOpen { get; set; }

		public static implicit operator V2.TimeExpense.WeekSummaryProjectTaskDayTime(WeekSummaryProjectTaskDayTime v1) 
		{
			if (v1 == null)
			{
				return null;
			}
			var v2 = new V2.TimeExpense.WeekSummaryProjectTaskDayTime();
			v2.Count = v1.Count;
			v2.Hours = v1.Hours;
			v2.RejectedTransaction = v1.RejectedTransaction;
			v2.TransactionNumber = v1.TransactionNumber;
			v2.TransactionOpen = v1.TransactionOpen;

			return v2;
		}

		public static implicit operator WeekSummaryProjectTaskDayTime(V2.TimeExpense.WeekSummaryProjectTaskDayTime v2) 
		{
			if (v2 == null)
			{
				return null;
			}
			var v1 = new WeekSummaryProjectTaskDayTime();
			v1.Count = v2.Count;
			v1.Hours = v2.Hours;
			v1.RejectedTransaction = v2.RejectedTransaction;
			v1.TransactionNumber = v2.TransactionNumber;
			v1.TransactionOpen = v2.TransactionOpen;

			return v1;
		}
	}
}
