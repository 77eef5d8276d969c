/*
 * Returns a transaction's attachments as an AttachmentCollection under the key attachmentList.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetAttachmentListResponse
    {
        [JsonProperty("attachmentList")]
        public AttachmentCollection AttachmentList { get; set; }
    }
}
