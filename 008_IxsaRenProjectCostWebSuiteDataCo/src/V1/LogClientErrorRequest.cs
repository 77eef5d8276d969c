using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	/// <summary>
	/// Log Client Errors request
	/// </summary>
	public class LogClientErrorRequest
	{
		/// <summary>
		/// CompanyId (for a given Authorization)
		/// </summary>
		[Newtonsoft.Json.JsonProperty("CompanyId")]
		public string CompanyId { get; set; }

		/// <summary>
		/// The contents of the client error message to be logged.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("ErrorMessage")]
		public string ErrorMessage { get; set; }

		/// <summary>
		/// UserId for the person who made the call.
		/// Blank if the user is not yet logged in (login-flow errors).
		/// </summary>
		[Newtonsoft.Json.JsonProperty("UserId")]
		public string UserId { get; set; }

		/// <summary>
		/// Copies the three logging fields into the V2 request. A blank UserId for login-flow
		/// errors passes through as it is, without being replaced or checked.
		/// </summary>
		public static implicit operator V2.LogClientErrorRequest(LogClientErrorRequest v1) 
		{
			if (v1 == null) return null;
			return new V2.LogClientErrorRequest() 
			{
				CompanyId = v1.CompanyId, 
				ErrorMessage = v1.ErrorMessage, 
				UserId = v1.UserId 
			};
		}

		/// <summary>
		/// Reverse copy; null maps to null, and string values are carried over unchanged.
		/// </summary>
		public static implicit operator LogClientErrorRequest(V2.LogClientErrorRequest v2) 
		{
			if (v2 == null) return null;
			return new LogClientErrorRequest() 
			{
				CompanyId = v2.CompanyId, 
				ErrorMessage = v2.ErrorMessage, 
				UserId = v2.UserId 
			};
		}

	}
}
