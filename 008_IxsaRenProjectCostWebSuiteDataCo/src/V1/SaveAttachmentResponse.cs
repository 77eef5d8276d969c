/*
 * Returns the attachment number from a save in the V1 contract. Its implicit operators carry that
 * one value to and from V2.SaveAttachmentResponse and map null to null.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	public class SaveAttachmentResponse
	{
		[JsonProperty("AttachmentNumber")]
		public int AttachmentNumber { get; set; }

		#region Conversion Operators
		public static implicit operator V2.SaveAttachmentResponse(SaveAttachmentResponse v1)
		{
			return v1 == null ? null : new V2.SaveAttachmentResponse
			{
				AttachmentNumber = v1.AttachmentNumber
			};
		}

		public static implicit operator SaveAttachmentResponse(V2.SaveAttachmentResponse v2)
		{
			return v2 == null ? null : new SaveAttachmentResponse
			{
				AttachmentNumber = v2.AttachmentNumber
			};
		}
		#endregion
	}
}
