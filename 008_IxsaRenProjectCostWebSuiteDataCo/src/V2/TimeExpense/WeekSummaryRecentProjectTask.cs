/*
 * Project task in a recent list, identified like WeekSummaryProjectTask by project and task ids
 * plus TaskNumber, but carrying no day figures.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class WeekSummaryRecentProjectTask
    {
        /// <summary>
        /// Two permission flags take the place of the single AllowNewTransaction on the week row.
        /// </summary>
        [JsonProperty("allowLabor")]
        public bool AllowLabor { get; set; }

        [JsonProperty("allowSubcontract")]
        public bool AllowSubcontract { get; set; }

        [JsonProperty("projectDescription")]
        public string ProjectDescription { get; set; }

        [JsonProperty("projectId")]
        public string ProjectId { get; set; }

        [JsonProperty("taskDescription")]
        public string TaskDescription { get; set; }

        [JsonProperty("taskId")]
        public string TaskId { get; set; }

        [JsonProperty("taskNumber")]
        public int TaskNumber { get; set; }
    }
}
