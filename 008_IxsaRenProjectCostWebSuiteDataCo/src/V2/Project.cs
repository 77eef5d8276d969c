/*
 * Describes a project by ID, number and description, with flags for whether time and expense
 * entries are allowed on it; both flags default to false when absent from the JSON.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class Project
    {
        [JsonProperty("expenseAllowed")]
        public bool ExpenseAllowed { get; set; }

        [JsonProperty("projectDescription")]
        public string ProjectDescription { get; set; }

        [JsonProperty("projectId")]
        public string ProjectId { get; set; }

        [JsonProperty("projectNumber")]
        public int ProjectNumber { get; set; }

        [JsonProperty("timeAllowed")]
        public bool TimeAllowed { get; set; }
    }
}
