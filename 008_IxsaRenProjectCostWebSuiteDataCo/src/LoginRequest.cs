/*
 * Credentials for a login: user id, password and a new password, all starting empty rather than
 * null. Unlike the other requests here, it does not derive from Request.
 */
using System;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class LoginRequest
    {
        public LoginRequest()
        {
            LoginUserId = String.Empty;
            NewPassword = String.Empty;
            Password = String.Empty;
        }

        [DataMember]
        public string LoginUserId { get; set; }
        [DataMember]
        public string NewPassword { get; set; }
        [DataMember]
        public string Password { get; set; }
    }
}
