/*
 * Wraps one Company object under the JSON key company.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetCompanyResponse
    {
        [JsonProperty("company")]
        public Company Company { get; set; }
    }
}
