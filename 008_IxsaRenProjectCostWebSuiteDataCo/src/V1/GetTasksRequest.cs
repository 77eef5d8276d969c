using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	/// <summary>
	/// Get Tasks request
	/// </summary>
	public class GetTasksRequest
	{
		/// <summary>
		/// CompanyId (for a given Authorization)
		/// </summary>
		[Newtonsoft.Json.JsonProperty("CompanyId")]
		public string CompanyId { get; set; }

		/// <summary>
		/// Project number to filter on.
		/// Defaults to all Projects when omitted.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("ProjectNumber")]
		public int ProjectNumber { get; set; }

		/// <summary>
		/// UserId for the person who made the call.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("UserId")]
		public string UserId { get; set; }

		/// <summary>
		/// ProjectNumber is a plain int, so an omitted value arrives as 0, and that 0 is copied
		/// through to V2 unchanged.
		/// </summary>
		public static implicit operator V2.GetTasksRequest(GetTasksRequest v1) 
		{
			if (v1 == null) return null;
			return new V2.GetTasksRequest() 
			{
				CompanyId = v1.CompanyId, 
				ProjectNumber = v1.ProjectNumber, 
				UserId = v1.UserId 
			};
		}

		/// <summary>
		/// Reverse copy of the same three fields; null maps to null.
		/// </summary>
		public static implicit operator GetTasksRequest(V2.GetTasksRequest v2) 
		{
			if (v2 == null) return null;
			return new GetTasksRequest() 
			{
				CompanyId = v2.CompanyId, 
				ProjectNumber = v2.ProjectNumber, 
				UserId = v2.UserId 
			};
		}

	}
}
