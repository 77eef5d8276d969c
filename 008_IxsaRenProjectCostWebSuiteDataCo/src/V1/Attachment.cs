/*
 * Holds attachment metadata for the V1 JSON contract and converts it both ways to the V2
 * Attachment. Two implicit operators copy the six properties one by one, so V1 and V2 values can
 * be assigned to each other without a cast.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class Attachment
    {
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Attachment(Attachment v1)
        {
            // A null source yields null rather than an empty object, so an absent attachment stays
            // absent after conversion.
            if (v1 == null) return null;

            var v2 = new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Attachment();
            v2.Comment = v1.Comment;
            v2.FileType = v1.FileType;
            v2.Name = v1.Name;
            v2.Number = v1.Number;
            v2.Size = v1.Size;
            v2.TransactionNumber = v1.TransactionNumber;
            return v2;
        }

        public static implicit operator Attachment(IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Attachment v2)
        {
            if (v2 == null) return null;

            var v1 = new Attachment();
            v1.Comment = v2.Comment;
            v1.FileType = v2.FileType;
            v1.Name = v2.Name;
            v1.Number = v2.Number;
            v1.Size = v2.Size;
            v1.TransactionNumber = v2.TransactionNumber;
            return v1;
        }

        /// <summary>
        /// Each JSON name equals its property name, so renaming a property here leaves the wire
        /// name unchanged.
        /// </summary>
        [JsonProperty("Comment")]
        public string Comment { get; set; }

        [JsonProperty("FileType")]
        public string FileType { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("Number")]
        public int Number { get; set; }

        [JsonProperty("Size")]
        public int Size { get; set; }

        [JsonProperty("TransactionNumber")]
        public int TransactionNumber { get; set; }
    }
}
