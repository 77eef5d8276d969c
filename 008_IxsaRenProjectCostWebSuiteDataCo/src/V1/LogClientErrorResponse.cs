using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	/// <summary>
	/// Log Client Errors response
	/// </summary>
	public class LogClientErrorResponse
	{
		/// <summary>
		/// Error number that was applied to this error log entry.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("ErrorNumber")]
		public int ErrorNumber { get; set; }

		/// <summary>
		/// Carries the logged error number across versions unchanged.
		/// </summary>
		public static implicit operator V2.LogClientErrorResponse(LogClientErrorResponse v1) 
		{
			if (v1 == null) return null;
			return new V2.LogClientErrorResponse() 
			{
				ErrorNumber = v1.ErrorNumber 
			};
		}

		/// <summary>
		/// A null V2 response stays null rather than becoming ErrorNumber 0.
		/// </summary>
		public static implicit operator LogClientErrorResponse(V2.LogClientErrorResponse v2) 
		{
			if (v2 == null) return null;
			return new LogClientErrorResponse() 
			{
				ErrorNumber = v2.ErrorNumber 
			};
		}

	}
}
