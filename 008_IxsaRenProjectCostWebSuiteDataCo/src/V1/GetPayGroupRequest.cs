using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	/// <summary>
	/// Get PayGroup Request
	/// </summary>
	public class GetPayGroupRequest
	{
		/// <summary>
		/// CompanyId (for a given Authorization)
		/// </summary>
		[Newtonsoft.Json.JsonProperty("CompanyId")]
		public string CompanyId { get; set; }

		/// <summary>
		/// Pay group Id to lookup
		/// </summary>
		[Newtonsoft.Json.JsonProperty("PayGroupId")]
		public string PayGroupId { get; set; }

		/// <summary>
		/// UserId for the person who made the call.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("UserId")]
		public string UserId { get; set; }

		/// <summary>
		/// Copies the pay group lookup keys to V2 unchanged.
		/// </summary>
		public static implicit operator V2.GetPayGroupRequest(GetPayGroupRequest v1) 
		{
			if (v1 == null) return null;
			return new V2.GetPayGroupRequest() 
			{
				CompanyId = v1.CompanyId, 
				PayGroupId = v1.PayGroupId, 
				UserId = v1.UserId 
			};
		}

		/// <summary>
		/// A null V2 request stays null; the three ids are copied as given.
		/// </summary>
		public static implicit operator GetPayGroupRequest(V2.GetPayGroupRequest v2) 
		{
			if (v2 == null) return null;
			return new GetPayGroupRequest() 
			{
				CompanyId = v2.CompanyId, 
				PayGroupId = v2.PayGroupId, 
				UserId = v2.UserId 
			};
		}

	}
}
