/*
 * Carries a login user id, the current password and an optional new password.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class LoginRequest
    {
        /// <summary>
        /// A const is static, so it never appears in the serialized JSON; only the three properties
        /// do.
        /// </summary>
        public const string WindowsIdentity = "{WindowsIdentity}";

        [JsonProperty("loginUserId")]
        public string LoginUserId { get; set; }

        [JsonProperty("newPassword")]
        public string NewPassword { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }
    }
}
