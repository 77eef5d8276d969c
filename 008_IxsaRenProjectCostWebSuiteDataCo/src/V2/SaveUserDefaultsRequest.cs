/*
 * Sends a user's preferences to be saved, along with an email address string.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class SaveUserDefaultsRequest
    {
        [JsonProperty("emailAddress")]
        public string EmailAddress { get; set; }

        [JsonProperty("userDefaults")]
        public UserDefaults UserDefaults { get; set; }
    }
}
