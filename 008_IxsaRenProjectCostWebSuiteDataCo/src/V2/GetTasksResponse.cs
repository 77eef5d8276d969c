/*
 * Returns a project's tasks as a TaskCollection under the key tasks.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetTasksResponse
    {
        [JsonProperty("tasks")]
        public TaskCollection Tasks { get; set; }
    }
}
