/*
 * Carries the company and user IDs that identify who a request is for.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class Request
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
