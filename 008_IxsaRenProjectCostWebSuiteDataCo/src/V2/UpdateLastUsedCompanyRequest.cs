/*
 * Carries only a company id; this request has no user id.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class UpdateLastUsedCompanyRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }
    }
}
