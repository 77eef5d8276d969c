/*
 * Asks for one chunk of an attachment, identified by transaction number, attachment number and
 * part number, the same keys AttachmentPart carries back.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetAttachmentPartRequest : Request
    {
        public GetAttachmentPartRequest()
        {}

        [DataMember]
        public int Number { get; set; }

        [DataMember]
        public int PartNumber { get; set; }
        
        [DataMember]
        public int TransactionNumber { get; set; }
    }
}
