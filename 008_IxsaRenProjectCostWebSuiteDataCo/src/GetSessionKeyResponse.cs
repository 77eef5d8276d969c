/*
 * Response carrying a session key and the client version the server expects. Unlike most responses
 * here, it also has a parameterless constructor.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetSessionKeyResponse : Response
    {

        public GetSessionKeyResponse()
        {}

        public GetSessionKeyResponse(string message)
            : base(message)
        {}
    
        [DataMember]
        public string ExpectedClientVersion { get; set; }

        /// <summary>
        /// Typed as object, so the serializer must be able to resolve whatever runtime type is
        /// stored here.
        /// </summary>
        [DataMember]
        public object SessionKey { get; set; }
    }
}
