/*
 * Request for the attachments of the transaction given by TransactionNumber, the only member this
 * class adds.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetAttachmentListRequest : Request
    {
        public GetAttachmentListRequest()
        { }

        [DataMember]
        public int TransactionNumber { get; set; }
    }
}
