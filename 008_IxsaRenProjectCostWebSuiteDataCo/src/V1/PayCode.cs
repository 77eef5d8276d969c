/*
 * Describes a pay code in the V1 contract: its id, description, default flag, decimal place count
 * and source. The two implicit operators carry all five members to or from V2.PayCode, and a null
 * input yields null rather than an empty object.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	public class PayCode
	{
		[JsonProperty("DefaultPayCode")]
		public bool DefaultPayCode { get; set; }
		[JsonProperty("DecimalPlaces")]
		public short DecimalPlaces { get; set; }
		[JsonProperty("PayCodeDescription")]
		public string PayCodeDescription { get; set; }
		[JsonProperty("PayCodeId")]
		public string PayCodeId { get; set; }
		[JsonProperty("Source")]
		public PayCodeSource Source { get; set; }

		#region Conversion Operators
		public static implicit operator V2.PayCode(PayCode v1)
		{
			return v1 == null ? null : new V2.PayCode
			{
				DecimalPlaces = v1.DecimalPlaces,
				DefaultPayCode = v1.DefaultPayCode,
				PayCodeDescription = v1.PayCodeDescription,
				PayCodeId = v1.PayCodeId,
				Source = v1.Source
			};
		}

		public static implicit operator PayCode(V2.PayCode v2)
		{
			return v2 == null ? null : new PayCode
			{
				DecimalPlaces = v2.DecimalPlaces,
				DefaultPayCode = v2.DefaultPayCode,
				PayCodeDescription = v2.PayCodeDescription,
				PayCodeId = v2.PayCodeId,
				Source = v2.Source
			};
		}
		#endregion
	}
}
