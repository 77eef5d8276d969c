/*
 * Describes an attachment to save in the V1 contract: its name, type, comment, attachment number
 * and declared part count, along with the transaction, company and user it is saved for. The
 * implicit operators move all eight members to and from V2.SaveAttachmentRequest and return null
 * for a null input.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	public class SaveAttachmentRequest
	{
		[JsonProperty("AttachmentName")]
		public string AttachmentName { get; set; }
		[JsonProperty("AttachmentNumber")]
		public int AttachmentNumber { get; set; }
		[JsonProperty("AttachmentType")]
		public string AttachmentType { get; set; }
		[JsonProperty("Comment")]
		public string Comment { get; set; }
		[JsonProperty("CompanyId")]
		public string CompanyId { get; set; }
		[JsonProperty("TotalParts")]
		public int TotalParts { get; set; }
		[JsonProperty("TransactionNumber")]
		public int TransactionNumber { get; set; }
		[JsonProperty("UserId")]
		public string UserId { get; set; }

		#region Conversion Operators
		public static implicit operator V2.SaveAttachmentRequest(SaveAttachmentRequest v1)
		{
			return v1 == null ? null : new V2.SaveAttachmentRequest
			{
				AttachmentName = v1.AttachmentName,
				AttachmentNumber = v1.AttachmentNumber,
				AttachmentType = v1.AttachmentType,
				Comment = v1.Comment,
				CompanyId = v1.CompanyId,
				TotalParts = v1.TotalParts,
				TransactionNumber = v1.TransactionNumber,
				UserId = v1.UserId
			};
		}

		public static implicit operator SaveAttachmentRequest(V2.SaveAttachmentRequest v2)
		{
			return v2 == null ? null : new SaveAttachmentRequest
			{
				AttachmentName = v2.AttachmentName,
				AttachmentNumber = v2.AttachmentNumber,
				AttachmentType = v2.AttachmentType,
				Comment = v2.Comment,
				CompanyId = v2.CompanyId,
				TotalParts = v2.TotalParts,
				TransactionNumber = v2.TransactionNumber,
				UserId = v2.UserId
			};
		}
		#endregion
	}
}
