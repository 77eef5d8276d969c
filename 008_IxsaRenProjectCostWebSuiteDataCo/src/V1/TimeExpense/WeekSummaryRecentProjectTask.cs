/*
 * Identifies a project task with its descriptions, plus flags saying whether labor and subcontract
 * entries are allowed, as a V1 JSON contract. It converts to and from the V2
 * WeekSummaryRecentProjectTask. Each conversion copies the seven properties into a new object and
 * returns null for null input.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
	public class WeekSummaryRecentProjectTask
	{
		/// <summary>
		/// Unlike DaySummaryTransaction, only labor and subcontract flags exist here, and there is
		/// no purchase flag to map.
		/// </summary>
		[JsonProperty("AllowLabor")]
		public bool AllowLabor { get; set; }

		[JsonProperty("AllowSubcontract")]
		public bool AllowSubcontract { get; set; }

		[JsonProperty("ProjectDescription")]
		public string ProjectDescription { get; set; }

		[JsonProperty("ProjectId")]
		public string ProjectId { get; set; }

		[JsonProperty("TaskDescription")]
		public string TaskDescription { get; set; }

		[JsonProperty("TaskId")]
		public string TaskId { get; set; }

		/// <summary>
		/// Carried next to the string TaskId. Both are copied unchanged, and neither is checked
		/// against the other.
		/// </summary>
		[JsonProperty("TaskNumber")]
		public int TaskNumber { get; set; }

		public static implicit operator V2.TimeExpense.WeekSummaryRecentProjectTask(WeekSummaryRecentProjectTask v1) 
		{
			if (v1 == null)
			{
				return null;
			}
			var v2 = new V2.TimeExpense.WeekSummaryRecentProjectTask();
			v2.AllowLabor = v1.AllowLabor;
			v2.AllowSubcontract = v1.AllowSubcontract;
			v2.ProjectDescription = v1.ProjectDescription;
			v2.ProjectId = v1.ProjectId;
			v2.TaskDescription = v1.TaskDescription;
			v2.TaskId = v1.TaskId;
			v2.TaskNumber = v1.TaskNumber;

			return v2;
		}

		public static implicit operator WeekSummaryRecentProjectTask(V2.TimeExpense.WeekSummaryRecentProjectTask v2) 
		{
			if (v2 == null)
			{
				return null;
			}
			var v1 = new WeekSummaryRecentProjectTask();
			v1.AllowLabor = v2.AllowLabor;
			v1.AllowSubcontract = v2.AllowSubcontract;
			v1.ProjectDescription = v2.ProjectDescription;
			v1.ProjectId = v2.ProjectId;
			v1.TaskDescription = v2.TaskDescription;
			v1.TaskId = v2.TaskId;
			v1.TaskNumber = v2.TaskNumber;

			return v1;
		}
	}
}
