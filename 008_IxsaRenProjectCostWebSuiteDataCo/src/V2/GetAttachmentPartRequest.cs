/*
 * Identifies one part of one attachment by company, transaction, attachment number and part
 * number, together with the requesting user.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetAttachmentPartRequest
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        /// <summary>
        /// This is sent under the key number, not attachmentNumber as in the save requests.
        /// </summary>
        [JsonProperty("number")]
        public int Number { get; set; }

        [JsonProperty("partNumber")]
        public int PartNumber { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }

        [JsonProperty("userId")]
        public string UserId { get; set; }

    }
}
