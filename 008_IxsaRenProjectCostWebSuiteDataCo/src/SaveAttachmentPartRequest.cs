/*
 * Request carrying one numbered chunk of an attachment's bytes for a transaction together with a
 * checksum; the constructor assigns nothing, so both byte arrays stay null until set.
 */
#region Using

using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class SaveAttachmentPartRequest : Request
	{
		public SaveAttachmentPartRequest()
		{
		}

		[DataMember]
		public int AttachmentNumber { get; set; }

		[DataMember]
		public byte[] AttachmentPart { get; set; }

		[DataMember]
		public int AttachmentPartNumber { get; set; }

		[DataMember]
		public byte[] Checksum { get; set; }

		[DataMember]
		public int TransactionNumber { get; set; }
	}
}
