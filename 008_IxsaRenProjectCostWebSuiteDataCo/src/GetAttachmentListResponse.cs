/*
 * Response holding a transaction's attachment list, built either from a message through the base
 * constructor or from the list itself.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetAttachmentListResponse : Response
    {
        /// <summary>
        /// On this path AttachmentList stays null, unlike list responses that substitute an empty
        /// collection.
        /// </summary>
        public GetAttachmentListResponse(string message)
            : base(message)
        { }

        public GetAttachmentListResponse(Collection<Attachment> attachmentList)
        {
            AttachmentList = attachmentList;
        }

        [DataMember]
        public Collection<Attachment> AttachmentList { get; set; }
    }
}
