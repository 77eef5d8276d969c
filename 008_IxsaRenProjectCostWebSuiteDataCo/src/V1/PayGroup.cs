/*
 * Describes a pay group in the V1 contract by id and description, together with its pay periods,
 * and converts it to and from V2. Null converts to null, and the period collection is handed over
 * in one assignment rather than period by period.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	public class PayGroup
	{
		[JsonProperty("PayGroupDescription")]
		public string PayGroupDescription { get; set; }
		[JsonProperty("PayGroupId")]
		public string PayGroupId { get; set; }
		[JsonProperty("PayPeriods")]
		public PayPeriodCollection PayPeriods { get; set; }

		#region Conversion Operators
		public static implicit operator V2.PayGroup(PayGroup v1)
		{
			return v1 == null ? null : new V2.PayGroup
			{
				PayGroupDescription = v1.PayGroupDescription,
				PayGroupId = v1.PayGroupId,
				PayPeriods = v1.PayPeriods
			};
		}

		public static implicit operator PayGroup(V2.PayGroup v2)
		{
			return v2 == null ? null : new PayGroup
			{
				PayGroupDescription = v2.PayGroupDescription,
				PayGroupId = v2.PayGroupId,
				PayPeriods = v2.PayPeriods
			};
		}
		#endregion
	}
}
