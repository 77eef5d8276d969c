/*
 * Describes an attachment to store on a transaction: its name, type and comment, plus a totalParts
 * count.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class SaveAttachmentRequest
    {
        [JsonProperty("attachmentName")]
        public string AttachmentName { get; set; }

        /// <summary>
        /// The same attachmentNumber key appears in SaveAttachmentResponse and
        /// SaveAttachmentPartRequest.
        /// </summary>
        [JsonProperty("attachmentNumber")]
        public int AttachmentNumber { get; set; }

        [JsonProperty("attachmentType")]
        public string AttachmentType { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        /// <summary>
        /// This is an int, so a missing totalParts reads as 0.
        /// </summary>
        [JsonProperty("totalParts")]
        public int TotalParts { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
