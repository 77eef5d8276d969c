/*
 * Carries one chunk of an attachment's bytes in the V1 JSON contract and maps it to and from the
 * V2 AttachmentPart. Its implicit operators copy each of the six properties by assignment.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class AttachmentPart
    {
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.AttachmentPart(AttachmentPart v1)
        {
            // Null maps to null. A property added to this class must also be copied in both
            // operators, or conversion drops it silently.
            if (v1 == null) return null;

            var v2 = new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.AttachmentPart();
            v2.Checksum = v1.Checksum;
            v2.Data = v1.Data;
            v2.LastPart = v1.LastPart;
            v2.Number = v1.Number;
            v2.PartNumber = v1.PartNumber;
            v2.TransactionNumber = v1.TransactionNumber;
            return v2;
        }

        public static implicit operator AttachmentPart(IxsaRen.ProjectCost.WebSuite.DataContracts.V2.AttachmentPart v2)
        {
            if (v2 == null) return null;

            var v1 = new AttachmentPart();
            v1.Checksum = v2.Checksum;
            v1.Data = v2.Data;
            v1.LastPart = v2.LastPart;
            v1.Number = v2.Number;
            v1.PartNumber = v2.PartNumber;
            v1.TransactionNumber = v2.TransactionNumber;
            return v1;
        }

        [JsonProperty("Checksum")]
        public byte[] Checksum { get; set; }

        [JsonProperty("Data")]
        public byte[] Data { get; set; }

        /// <summary>
        /// Json.NET leaves a key that is absent from the JSON at its default, so a missing LastPart
        /// reads as false and a missing PartNumber as 0.
        /// </summary>
        [JsonProperty("LastPart")]
        public bool LastPart { get; set; }

        [JsonProperty("Number")]
        public int Number { get; set; }

        [JsonProperty("PartNumber")]
        public int PartNumber { get; set; }

        [JsonProperty("TransactionNumber")]
        public int TransactionNumber { get; set; }
    }
}
