/*
 * Carries one day's expense and time totals as a V1 JSON contract. It converts to and from the V2
 * DaySummary in either direction by copying each of the five properties into a newly created
 * object. A null input converts to null, so either conversion can be applied to an optional value
 * without a check.
 */
using System;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
	public class DaySummary
	{
		/// <summary>
		/// Read and written through DateOnlyConverter instead of the default DateTime handling.
		/// </summary>
		[JsonConverter(typeof(DateOnlyConverter))]
		[JsonProperty("Date")]
		public DateTime Date { get; set; }

		[JsonProperty("ExpenseAmount")]
		public decimal ExpenseAmount { get; set; }

		[JsonProperty("ExpenseCount")]
		public int ExpenseCount { get; set; }

		[JsonProperty("TimeAmount")]
		public decimal TimeAmount { get; set; }

		[JsonProperty("TimeCount")]
		public int TimeCount { get; set; }

		public static implicit operator V2.TimeExpense.DaySummary(DaySummary v1) 
		{
			if (v1 == null)
			{
				return null;
			}
			var v2 = new V2.TimeExpense.DaySummary();
			v2.Date = v1.Date;
			v2.ExpenseAmount = v1.ExpenseAmount;
			v2.ExpenseCount = v1.ExpenseCount;
			v2.TimeAmount = v1.TimeAmount;
			v2.TimeCount = v1.TimeCount;

			return v2;
		}

		public static implicit operator DaySummary(V2.TimeExpense.DaySummary v2) 
		{
			if (v2 == null)
			{
				return null;
			}
			var v1 = new DaySummary();
			v1.Date = v2.Date;
			v1.ExpenseAmount = v2.ExpenseAmount;
			v1.ExpenseCount = v2.ExpenseCount;
			v1.TimeAmount = v2.TimeAmount;
			v1.TimeCount = v2.TimeCount;

			return v1;
		}
	}
}
