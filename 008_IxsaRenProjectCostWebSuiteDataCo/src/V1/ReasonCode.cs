/*
 * Carries a reason code's id, description and note, each under a JSON key equal to its property
 * name. It converts to and from V2.ReasonCode by copying all three strings into a new object.
 */
using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	/// <summary>
	/// Defines a reason code and any required comments entered.  These values override 
	/// any defaults that have been configured.  
	/// </summary>
	public class ReasonCode
	{
		[Newtonsoft.Json.JsonProperty("ReasonCodeDescription")]
		public string ReasonCodeDescription { get; set; }

		[Newtonsoft.Json.JsonProperty("ReasonCodeId")]
		public string ReasonCodeId { get; set; }

		[Newtonsoft.Json.JsonProperty("ReasonNote")]
		public string ReasonNote { get; set; }

		public static implicit operator V2.ReasonCode(ReasonCode v1) 
		{
			if (v1 == null) return null;
			return new V2.ReasonCode() 
			{
				ReasonCodeDescription = v1.ReasonCodeDescription, 
				ReasonCodeId = v1.ReasonCodeId, 
				ReasonNote = v1.ReasonNote 
			};
		}

		/// <summary>
		/// The reverse conversion mirrors the forward one field for field, so a round trip from V1
		/// to V2 and back gives equal string values.
		/// </summary>
		public static implicit operator ReasonCode(V2.ReasonCode v2) 
		{
			if (v2 == null) return null;
			return new ReasonCode() 
			{
				ReasonCodeDescription = v2.ReasonCodeDescription, 
				ReasonCodeId = v2.ReasonCodeId, 
				ReasonNote = v2.ReasonNote 
			};
		}

	}
}
