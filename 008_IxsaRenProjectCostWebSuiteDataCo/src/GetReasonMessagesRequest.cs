/*
 * Asks for the reason messages of the transaction given by TransactionNumber.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetReasonMessagesRequest : Request
    {
        public GetReasonMessagesRequest()
        {}
        [DataMember]
        public int TransactionNumber { get; set; }
    }
}
