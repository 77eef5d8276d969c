/*
 * Request describing an attachment for a transaction: its number, name, type, comment and the
 * count of parts that make it up. No member is initialized, so the strings stay null and the
 * numbers zero until set.
 */
#region Using

using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class SaveAttachmentRequest : Request
	{
		public SaveAttachmentRequest()
		{
		}

		[DataMember]
		public string AttachmentName { get; set; }

		[DataMember]
		public int AttachmentNumber { get; set; }

		[DataMember]
		public string AttachmentType { get; set; }

		[DataMember]
		public string Comment { get; set; }

		[DataMember]
		public int TotalParts { get; set; }

		[DataMember]
		public int TransactionNumber { get; set; }
	}
}
