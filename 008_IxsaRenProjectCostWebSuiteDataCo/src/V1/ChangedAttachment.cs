/*
 * Describes one edit to an existing attachment in the V1 contract, and its implicit operators
 * convert it to and from the V2 ChangedAttachment field by field. ChangedAttachmentCollection uses
 * these operators to convert its elements.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class ChangedAttachment
    {
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ChangedAttachment(ChangedAttachment v1)
        {
            // A null element inside a collection converts to null and keeps its position in the
            // converted collection.
            if (v1 == null) return null;

            var v2 = new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ChangedAttachment();
            v2.AttachmentNumber = v1.AttachmentNumber;
            v2.ChangeType = v1.ChangeType;
            v2.Comment = v1.Comment;
            v2.Name = v1.Name;
            return v2;
        }

        public static implicit operator ChangedAttachment(IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ChangedAttachment v2)
        {
            if (v2 == null) return null;

            var v1 = new ChangedAttachment();
            v1.AttachmentNumber = v2.AttachmentNumber;
            v1.ChangeType = v2.ChangeType;
            v1.Comment = v2.Comment;
            v1.Name = v2.Name;
            return v1;
        }

        /// <summary>
        /// AttachmentNumber is an int, so a missing JSON key reads as 0.
        /// </summary>
        [JsonProperty("AttachmentNumber")]
        public int AttachmentNumber { get; set; }

        [JsonProperty("ChangeType")]
        public AttachmentChangeType ChangeType { get; set; }

        [JsonProperty("Comment")]
        public string Comment { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }
    }
}
