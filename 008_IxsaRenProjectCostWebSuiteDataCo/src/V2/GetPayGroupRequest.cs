/*
 * Asks for one pay group, by payGroupId, within a company on behalf of the given user.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetPayGroupRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        [JsonProperty("payGroupId")]
        public string PayGroupId { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
