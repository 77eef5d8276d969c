/*
 * Carries a V1 password change request; its two implicit operators copy the old and new password
 * strings to and from the V2 request and return null for a null source.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class ChangePasswordRequest
    {
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ChangePasswordRequest(ChangePasswordRequest v1)
        {
            if (v1 == null) return null;

            var v2 = new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ChangePasswordRequest();
            v2.NewPassword = v1.NewPassword;
            v2.OldPassword = v1.OldPassword;
            return v2;
        }

        public static implicit operator ChangePasswordRequest(IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ChangePasswordRequest v2)
        {
            if (v2 == null) return null;

            var v1 = new ChangePasswordRequest();
            v1.NewPassword = v2.NewPassword;
            v1.OldPassword = v2.OldPassword;
            return v1;
        }

        /// <summary>
        /// Both values are plain strings; the operators copy them as they are and do no checking.
        /// </summary>
        [JsonProperty("NewPassword")]
        public string NewPassword { get; set; }

        [JsonProperty("OldPassword")]
        public string OldPassword { get; set; }
    }
}
