/*
 * Represents one project task row of a week summary, with its per-day breakdown, as a V1 JSON
 * contract, and converts it to and from the V2 WeekSummaryProjectTask. Scalar and string
 * properties are assigned directly. DaySummary goes through the collection conversion, which in
 * turn converts each day and its Expense and Time parts, so the result holds no V1 objects.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
	public class WeekSummaryProjectTask
	{
		[JsonProperty("AllowNewTransaction")]
		public bool AllowNewTransaction { get; set; }

		/// <summary>
		/// A null value here stays null after conversion, because the collection operator returns
		/// null for null input.
		/// </summary>
		[JsonProperty("DaySummary")]
		public WeekSummaryProjectTaskDayCollection DaySummary { get; set; }

		[JsonProperty("ProjectDescription")]
		public string ProjectDescription { get; set; }

		[JsonProperty("ProjectId")]
		public string ProjectId { get; set; }

		[JsonProperty("TaskDescription")]
		public string TaskDescription { get; set; }

		[JsonProperty("TaskId")]
		public string TaskId { get; set; }

		[JsonProperty("TaskNumber")]
		public int TaskNumber { get; set; }

		public static implicit operator V2.TimeExpense.WeekSummaryProjectTask(WeekSummaryProjectTask v1) 
		{
			if (v1 == null)
			{
				return null;
			}
			var v2 = new V2.TimeExpense.WeekSummaryProjectTask();
			v2.AllowNewTransaction = v1.AllowNewTransaction;
			var DaySummaryValue = v1.DaySummary;
			// The cast selects WeekSummaryProjectTaskDayCollection's implicit operator, which
			// creates a new V2 list instead of sharing this one.
			var v2DaySummary = (V2.TimeExpense.WeekSummaryProjectTaskDayCollection)(DaySummaryValue);
			v2.DaySummary = v2DaySummary;
			v2.ProjectDescription = v1.ProjectDescription;
			v2.ProjectId = v1.ProjectId;
			v2.TaskDescription = v1.TaskDescription;
			v2.TaskId = v1.TaskId;
			v2.TaskNumber = v1.TaskNumber;

			return v2;
		}

		public static implicit operator WeekSummaryProjectTask(V2.TimeExpense.WeekSummaryProjectTask v2) 
		{
			if (v2 == null)
			{
				return null;
			}
			var v1 = new WeekSummaryProjectTask();
			v1.AllowNewTransaction = v2.AllowNewTransaction;
			var DaySummaryValue = v2.DaySummary;
			var v1DaySummary = (WeekSummaryProjectTaskDayCollection)(DaySummaryValue);
			v1.DaySummary = v1DaySummary;
			v1.ProjectDescription = v2.ProjectDescription;
			v1.ProjectId = v2.ProjectId;
			v1.TaskDescription = v2.TaskDescription;
			v1.TaskId = v2.TaskId;
			v1.TaskNumber = v2.TaskNumber;

			return v1;
		}
	}
}
