/*
 * Wraps one User object under the JSON key user.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetUserResponse
    {
        [JsonProperty("user")]
        public User User { get; set; }
    }
}
