/*
 * Holds one date of a project task's week summary, with separate Expense and Time parts, as a V1
 * JSON contract. It converts to and from the V2 WeekSummaryProjectTaskDay. The date is assigned
 * directly, and both parts pass through their own implicit operators, so a day with no expense
 * keeps Expense null after conversion while Time is still converted.
 */
using System;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
	public class WeekSummaryProjectTaskDay
	{
		/// <summary>
		/// Serialized through DateOnlyConverter, like the other date fields of these contracts.
		/// </summary>
		[JsonConverter(typeof(DateOnlyConverter))]
		[JsonProperty("Date")]
		public DateTime Date { get; set; }

		[JsonProperty("Expense")]
		public WeekSummaryProjectTaskDayExpense Expense { get; set; }

		[JsonProperty("Time")]
		public WeekSummaryProjectTaskDayTime Time { get; set; }

		public static implicit operator V2.TimeExpense.WeekSummaryProjectTaskDay(WeekSummaryProjectTaskDay v1) 
		{
			if (v1 == null)
			{
				return null;
			}
			var v2 = new V2.TimeExpense.WeekSummaryProjectTaskDay();
			v2.Date = v1.Date;
			var ExpenseValue = v1.Expense;
			var v2Expense = (V2.TimeExpense.WeekSummaryProjectTaskDayExpense)(ExpenseValue);
			v2.Expense = v2Expense;
			var TimeValue = v1.Time;
			var v2Time = (V2.TimeExpense.WeekSummaryProjectTaskDayTime)(TimeValue);
			v2.Time = v2Time;

			return v2;
		}

		public static implicit operator WeekSummaryProjectTaskDay(V2.TimeExpense.WeekSummaryProjectTaskDay v2) 
		{
			if (v2 == null)
			{
				return null;
			}
			var v1 = new WeekSummaryProjectTaskDay();
			v1.Date = v2.Date;
			var ExpenseValue = v2.Expense;
			var v1Expense = (WeekSummaryProjectTaskDayExpense)(ExpenseValue);
			v1.Expense = v1Expense;
			var TimeValue = v2.Time;
			var v1Time = (WeekSummaryProjectTaskDayTime)(TimeValue);
			v1.Time = v1Time;

			return v1;
		}
	}
}
