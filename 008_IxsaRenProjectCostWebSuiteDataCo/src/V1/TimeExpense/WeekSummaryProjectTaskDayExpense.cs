/*
 * Holds a day's expense count, amount, transaction number and rejected and open flags as a V1 JSON
 * contract. It converts to and from the V2 WeekSummaryProjectTaskDayExpense by copying all five
 * properties into a new object, and null stays null.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
	public class WeekSummaryProjectTaskDayExpense
	{
		[JsonProperty("Count")]
		public int Count { get; set; }

		[JsonProperty("ExpenseAmount")]
		public decimal ExpenseAmount { get; set; }

		[JsonProperty("RejectedTransaction")]
		public bool RejectedTransaction { get; set; }

		/// <summary>
		/// A plain int, so a value missing from the JSON deserializes to 0.
		/// </summary>
		[JsonProperty("TransactionNumber")]
		public int TransactionNumber { get; set; }

		/// <summary>
		/// Separate from RejectedTransaction. Both flags are copied independently, so any
		/// combination of the two survives conversion.
		/// </summary>
		[JsonProperty("TransactionOpen")]
		public bool TransactionOpen { get; set; }

		public static implicit operator V2.TimeExpense.WeekSummaryProjectTaskDayExpense(WeekSummaryProjectTaskDayExpense v1) 
		{
			if (v1 == null)
			{
				return null;
			}
			var v2 = new V2.TimeExpense.WeekSummaryProjectTaskDayExpense();
			v2.Count = v1.Count;
			v2.ExpenseAmount = v1.ExpenseAmount;
			v2.RejectedTransaction = v1.RejectedTransaction;
			v2.TransactionNumber = v1.TransactionNumber;
			v2.TransactionOpen = v1.TransactionOpen;

			return v2;
		}

		public static implicit operator WeekSummaryProjectTaskDayExpense(V2.TimeExpense.WeekSummaryProjectTaskDayExpense v2) 
		{
			if (v2 == null)
			{
				return null;
			}
			var v1 = new WeekSummaryProjectTaskDayExpense();
			v1.Count = v2.Count;
			v1.ExpenseAmount = v2.ExpenseAmount;
			v1.RejectedTransaction = v2.RejectedTransaction;
			v1.TransactionNumber = v2.TransactionNumber;
			v1.TransactionOpen = v2.TransactionOpen;

			return v1;
		}
	}
}
