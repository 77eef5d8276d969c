/*
 * Response contract for one PayGroup under the JSON key "PayGroup". It converts to and from the V2
 * response through implicit operators that create a new wrapper and cast the PayGroup.
 */
using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	/// <summary>
	/// Get PayGroup Response
	/// </summary>
	public class GetPayGroupResponse
	{
		/// <summary>
		/// PayGroup
		/// </summary>
		[Newtonsoft.Json.JsonProperty("PayGroup")]
		public PayGroup PayGroup { get; set; }

		public static implicit operator V2.GetPayGroupResponse(GetPayGroupResponse v1) 
		{
			if (v1 == null) return null;
			return new V2.GetPayGroupResponse() 
			{
				PayGroup = (V2.PayGroup)v1.PayGroup 
			};
		}

		public static implicit operator GetPayGroupResponse(V2.GetPayGroupResponse v2) 
		{
			// Null maps to null rather than to an empty wrapper.
			if (v2 == null) return null;
			return new GetPayGroupResponse() 
			{
				PayGroup = (PayGroup)v2.PayGroup 
			};
		}

	}
}
