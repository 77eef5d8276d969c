/*
 * Response contract carrying a PayCodeRatesCollection under the JSON key "PayCodeRates". Its
 * implicit operators build a new response of the other version and cast the collection across, so
 * V1 and V2 responses convert in either direction.
 */
using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	/// <summary>
	/// Get PayCodeRate Response
	/// </summary>
	public class GetPayCodeRatesResponse
	{
		/// <summary>
		/// Collection of pay code rate records.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("PayCodeRates")]
		public PayCodeRatesCollection PayCodeRates { get; set; }

		public static implicit operator V2.GetPayCodeRatesResponse(GetPayCodeRatesResponse v1) 
		{
			// Null in, null out; the cast below is skipped.
			if (v1 == null) return null;
			return new V2.GetPayCodeRatesResponse() 
			{
				PayCodeRates = (V2.PayCodeRatesCollection)v1.PayCodeRates 
			};
		}

		public static implicit operator GetPayCodeRatesResponse(V2.GetPayCodeRatesResponse v2) 
		{
			if (v2 == null) return null;
			return new GetPayCodeRatesResponse() 
			{
				PayCodeRates = (PayCodeRatesCollection)v2.PayCodeRates 
			};
		}

	}
}
