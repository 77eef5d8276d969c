/*
 * Names a user by ID and display name, with an IsSelf flag; used as an item of
 * EmulateUserCollection.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class EmulateUser
    {
        [JsonProperty("isSelf")]
        public bool IsSelf { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }

        [JsonProperty("userName")]
        public string UserName { get; set; }
    }
}
