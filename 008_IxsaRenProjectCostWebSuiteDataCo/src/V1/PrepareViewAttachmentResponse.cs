/*
 * Response contract carrying one Context string. Its implicit operators copy that string into a
 * new instance of the other version, so V1 and V2 responses can be assigned to each other.
 */
using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	/// <summary>
	/// PrepareViewAttachmentResponse contract.
	/// </summary>
	public class PrepareViewAttachmentResponse
	{
		/// <summary>
		/// The implementation-specific context for the selected attachment object to view.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Context")]
		public string Context { get; set; }

		public static implicit operator V2.PrepareViewAttachmentResponse(PrepareViewAttachmentResponse v1) 
		{
			// Null returns null; otherwise the string is assigned directly, with no cast needed.
			if (v1 == null) return null;
			return new V2.PrepareViewAttachmentResponse() 
			{
				Context = v1.Context 
			};
		}

		public static implicit operator PrepareViewAttachmentResponse(V2.PrepareViewAttachmentResponse v2) 
		{
			if (v2 == null) return null;
			return new PrepareViewAttachmentResponse() 
			{
				Context = v2.Context 
			};
		}

	}
}
