/*
 * One entry of an attachment change request: the attachment number, the kind of change given by
 * ChangeType, and the new name and comment.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class ChangedAttachment
    {
        public ChangedAttachment()
        {
        }
        [DataMember]
        public int AttachmentNumber { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public AttachmentChangeType ChangeType { get; set; }
    }
}
