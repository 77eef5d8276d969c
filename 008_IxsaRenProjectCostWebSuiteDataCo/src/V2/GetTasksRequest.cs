/*
 * Asks for the tasks of one project, given as an int projectNumber, within a company for a user.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetTasksRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        [JsonProperty("projectNumber")]
        public int ProjectNumber { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
