/*
 * Request to change the attachments of one transaction, either entry by entry through
 * ChangedAttachments or all at once through DeleteAllAttachments.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class ChangeAttachmentsRequest : Request
    {
        public ChangeAttachmentsRequest()
        {
            // Starts with an empty collection so entries can be added without a null check.
            ChangedAttachments = new ChangedAttachmentCollection();
        }

        [DataMember]
        public ChangedAttachmentCollection ChangedAttachments { get; set; }

        [DataMember]
        public bool DeleteAllAttachments { get; set; }
        [DataMember]
        public int TransactionNumber { get; set; }
    }
}
