/*
 * Returns a single AttachmentPart under the key attachmentPart; a null value is written as JSON
 * null.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetAttachmentPartResponse
    {
        [JsonProperty("attachmentPart")]
        public AttachmentPart AttachmentPart { get; set; }
    }
}
