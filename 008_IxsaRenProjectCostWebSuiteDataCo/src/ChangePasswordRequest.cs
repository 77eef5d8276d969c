/*
 * Request carrying a user's old and new password; unlike LoginRequest, both strings start null.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class ChangePasswordRequest : Request
    {
        public ChangePasswordRequest()
        {
        }
        [DataMember]
        public string OldPassword { get; set; }

        [DataMember]
        public string NewPassword { get; set; }
    }
}
