/*
 * Middle level of the week summary: one project task with its day-by-day figures in DaySummary.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class WeekSummaryProjectTask
    {
        /// <summary>
        /// One flag covers new entries here, whereas the recent-task type has AllowLabor and
        /// AllowSubcontract instead.
        /// </summary>
        [JsonProperty("allowNewTransaction")]
        public bool AllowNewTransaction { get; set; }

        [JsonProperty("daySummary")]
        public WeekSummaryProjectTaskDayCollection DaySummary { get; set; }

        [JsonProperty("projectDescription")]
        public string ProjectDescription { get; set; }

        [JsonProperty("projectId")]
        public string ProjectId { get; set; }

        [JsonProperty("taskDescription")]
        public string TaskDescription { get; set; }

        [JsonProperty("taskId")]
        public string TaskId { get; set; }

        /// <summary>
        /// The task is keyed by both a string TaskId and an integer TaskNumber, as in Transaction.
        /// </summary>
        [JsonProperty("taskNumber")]
        public int TaskNumber { get; set; }
    }
}
