/*
 * Carries one part of an attachment in the V1 contract: the part's bytes, its part number and a
 * checksum, plus the attachment number, transaction number, company id and user id it belongs to.
 * It converts to and from V2.SaveAttachmentPartRequest by assigning all seven members, and null
 * maps to null.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	public class SaveAttachmentPartRequest
	{
		[JsonProperty("AttachmentNumber")]
		public int AttachmentNumber { get; set; }
		[JsonProperty("AttachmentPart")]
		public byte[] AttachmentPart { get; set; }
		[JsonProperty("AttachmentPartNumber")]
		public int AttachmentPartNumber { get; set; }
		[JsonProperty("Checksum")]
		public byte[] Checksum { get; set; }
		[JsonProperty("CompanyId")]
		public string CompanyId { get; set; }
		[JsonProperty("TransactionNumber")]
		public int TransactionNumber { get; set; }
		[JsonProperty("UserId")]
		public string UserId { get; set; }

		#region Conversion Operators
		public static implicit operator V2.SaveAttachmentPartRequest(SaveAttachmentPartRequest v1)
		{
			return v1 == null ? null : new V2.SaveAttachmentPartRequest
			{
				AttachmentNumber = v1.AttachmentNumber,
				AttachmentPart = v1.AttachmentPart,
				AttachmentPartNumber = v1.AttachmentPartNumber,
				Checksum = v1.Checksum,
				CompanyId = v1.CompanyId,
				TransactionNumber = v1.TransactionNumber,
				UserId = v1.UserId
			};
		}

		public static implicit operator SaveAttachmentPartRequest(V2.SaveAttachmentPartRequest v2)
		{
			return v2 == null ? null : new SaveAttachmentPartRequest
			{
				AttachmentNumber = v2.AttachmentNumber,
				AttachmentPart = v2.AttachmentPart,
				AttachmentPartNumber = v2.AttachmentPartNumber,
				Checksum = v2.Checksum,
				CompanyId = v2.CompanyId,
				TransactionNumber = v2.TransactionNumber,
				UserId = v2.UserId
			};
		}
		#endregion
	}
}
