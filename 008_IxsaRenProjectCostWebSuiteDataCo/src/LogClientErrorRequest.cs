/*
 * Sends an error message from the client; the message starts empty rather than null.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts 
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class LogClientErrorRequest : Request
    {
        public LogClientErrorRequest()
        {
            ErrorMessage = string.Empty;
        }

        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
