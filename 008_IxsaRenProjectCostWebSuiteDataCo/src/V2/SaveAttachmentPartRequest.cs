/*
 * Uploads one numbered part of an attachment that belongs to a transaction.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class SaveAttachmentPartRequest
    {
        [JsonProperty("attachmentNumber")]
        public int AttachmentNumber { get; set; }

        /// <summary>
        /// Newtonsoft.Json writes byte arrays as base64 strings, so the JSON grows by about a
        /// third: 3000 bytes become 4000 characters.
        /// </summary>
        [JsonProperty("attachmentPart")]
        public byte[] AttachmentPart { get; set; }

        [JsonProperty("attachmentPartNumber")]
        public int AttachmentPartNumber { get; set; }

        /// <summary>
        /// This is also a byte array, so it is sent base64-encoded like the part data.
        /// </summary>
        [JsonProperty("checksum")]
        public byte[] Checksum { get; set; }

        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
