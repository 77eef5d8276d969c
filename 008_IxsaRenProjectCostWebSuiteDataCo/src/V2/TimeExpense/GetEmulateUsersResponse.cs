/*
 * Returns the EmulateUser list; it is null when the emulateUsers key is absent.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class GetEmulateUsersResponse
    {
        [JsonProperty("emulateUsers")]
        public EmulateUserCollection EmulateUsers { get; set; }
    }
}
