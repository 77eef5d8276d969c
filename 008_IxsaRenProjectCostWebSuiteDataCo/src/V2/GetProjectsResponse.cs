/*
 * Returns projects as a ProjectCollection under the JSON key projects.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetProjectsResponse
    {
        [JsonProperty("projects")]
        public ProjectCollection Projects { get; set; }
    }
}
