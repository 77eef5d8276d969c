/*
 * Response contract wrapping one Company under the JSON key "Company". Its implicit operators
 * convert it to and from the V2 response, so callers can pass either version.
 */
using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	/// <summary>
	/// Get Company Response
	/// </summary>
	public class GetCompanyResponse
	{
		/// <summary>
		/// Company
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Company")]
		public Company Company { get; set; }

		public static implicit operator V2.GetCompanyResponse(GetCompanyResponse v1) 
		{
			// A null source yields null, so v1.Company is never read.
			if (v1 == null) return null;
			return new V2.GetCompanyResponse() 
			{
				Company = (V2.Company)v1.Company 
			};
		}

		public static implicit operator GetCompanyResponse(V2.GetCompanyResponse v2) 
		{
			if (v2 == null) return null;
			return new GetCompanyResponse() 
			{
				Company = (Company)v2.Company 
			};
		}

	}
}
