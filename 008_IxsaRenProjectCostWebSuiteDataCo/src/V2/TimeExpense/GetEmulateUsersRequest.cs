/*
 * Asks for the emulatable users of one company, by company ID.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class GetEmulateUsersRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }
    }
}
