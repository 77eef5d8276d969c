/*
 * Holds the login result as one JSON object; each property maps to the key in its JsonProperty
 * attribute, so editing a key string changes the wire format.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class LoginResponse
    {
        [JsonProperty("company")]
        public Company Company { get; set; }

        [JsonProperty("payGroup")]
        public PayGroup PayGroup { get; set; }

        [JsonProperty("systemSettings")]
        public SystemSettings SystemSettings { get; set; }

        /// <summary>
        /// Kept as an opaque string; nothing here reads or checks it.
        /// </summary>
        [JsonProperty("token")]
        public string Token { get; set; }

        [JsonProperty("user")]
        public User User { get; set; }

        [JsonProperty("userCompanies")]
        public UserCompanyCollection UserCompanies { get; set; }

        [JsonProperty("userDefaults")]
        public UserDefaults UserDefaults { get; set; }
    }
}
