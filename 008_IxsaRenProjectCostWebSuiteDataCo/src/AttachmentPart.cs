/*
 * Carries one chunk of an attachment's bytes with a checksum. The chunk is keyed by transaction
 * number, attachment number and part number, and a flag marks the final chunk.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class AttachmentPart
    {
        public AttachmentPart()
        {}

        [DataMember]
        public byte[] Checksum { get; set; }
        [DataMember]
        public byte[] Data { get; set; }
        /// <summary>
        /// Marks the final chunk of the attachment's data.
        /// </summary>
        [DataMember]
        public bool LastPart { get; set; }
        [DataMember]
        public int Number { get; set; }
        [DataMember]
        public int PartNumber { get; set; }
        [DataMember]
        public int TransactionNumber { get; set; }
    }
}
