using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	/// <summary>
	/// Base request
	/// </summary>
	public class Request
	{
		/// <summary>
		/// CompanyId (for a given Authorization)
		/// </summary>
		[Newtonsoft.Json.JsonProperty("CompanyId")]
		public string CompanyId { get; set; }

		/// <summary>
		/// UserId for the person who made the call.
		/// For Windows Authentication, can be the WindowsIdentity GUID parameter.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("UserId")]
		public string UserId { get; set; }

		/// <summary>
		/// Base request conversion; both ids are copied as strings, including a WindowsIdentity
		/// GUID passed as UserId.
		/// </summary>
		public static implicit operator V2.Request(Request v1) 
		{
			if (v1 == null) return null;
			return new V2.Request() 
			{
				CompanyId = v1.CompanyId, 
				UserId = v1.UserId 
			};
		}

		/// <summary>
		/// A null V2 request stays null.
		/// </summary>
		public static implicit operator Request(V2.Request v2) 
		{
			if (v2 == null) return null;
			return new Request() 
			{
				CompanyId = v2.CompanyId, 
				UserId = v2.UserId 
			};
		}

	}
}
