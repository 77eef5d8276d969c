/*
 * Response carrying one AttachmentPart, or no part at all when built through the message
 * constructor.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetAttachmentPartResponse : Response
    {
        /// <summary>
        /// AttachmentPart stays null here, so readers must allow for a missing part.
        /// </summary>
        public GetAttachmentPartResponse(string message)
            : base(message)
        {}

        public GetAttachmentPartResponse(AttachmentPart attachmentPart)
        {
            AttachmentPart = attachmentPart;
        }

        [DataMember]
        public AttachmentPart AttachmentPart { get; set; }
    }
}
