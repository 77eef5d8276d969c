/*
 * Returns an attachment number under the key attachmentNumber.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class SaveAttachmentResponse
    {
        [JsonProperty("attachmentNumber")]
        public int AttachmentNumber { get; set; }
    }
}
