/*
 * Describes a V1 request to change a transaction's attachments and converts it both ways to the V2
 * request by copying its five properties. Where the two versions declare different property types,
 * the ChangedAttachments assignment relies on an implicit conversion such as those on
 * ChangedAttachmentCollection.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class ChangeAttachmentsRequest
    {
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ChangeAttachmentsRequest(ChangeAttachmentsRequest v1)
        {
            if (v1 == null) return null;

            var v2 = new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ChangeAttachmentsRequest();
            // If this assignment uses ChangedAttachmentCollection's conversion, a new collection
            // is built element by element and a null collection stays null.
            v2.ChangedAttachments = v1.ChangedAttachments;
            v2.CompanyId = v1.CompanyId;
            v2.DeleteAllAttachments = v1.DeleteAllAttachments;
            v2.TransactionNumber = v1.TransactionNumber;
            v2.UserId = v1.UserId;
            return v2;
        }

        public static implicit operator ChangeAttachmentsRequest(IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ChangeAttachmentsRequest v2)
        {
            if (v2 == null) return null;

            var v1 = new ChangeAttachmentsRequest();
            v1.ChangedAttachments = v2.ChangedAttachments;
            v1.CompanyId = v2.CompanyId;
            v1.DeleteAllAttachments = v2.DeleteAllAttachments;
            v1.TransactionNumber = v2.TransactionNumber;
            v1.UserId = v2.UserId;
            return v1;
        }

        [JsonProperty("ChangedAttachments")]
        public ChangedAttachmentCollection ChangedAttachments { get; set; }

        [JsonProperty("CompanyId")]
        public string CompanyId { get; set; }

        /// <summary>
        /// A missing DeleteAllAttachments key deserializes as false.
        /// </summary>
        [JsonProperty("DeleteAllAttachments")]
        public bool DeleteAllAttachments { get; set; }

        [JsonProperty("TransactionNumber")]
        public int TransactionNumber { get; set; }

        [JsonProperty("UserId")]
        public string UserId { get; set; }
    }
}
