/*
 * One pay period in the V1 contract: its begin and end dates, both written through
 * DateOnlyConverter, and whether time and expense are closed for it. The implicit operators carry
 * all four members to and from V2.PayPeriod and turn null into null.
 */
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	public class PayPeriod
	{
		[JsonProperty("PeriodBegin"), JsonConverter(typeof(DateOnlyConverter))]
		public DateTime PeriodBegin { get; set; }
		[JsonProperty("PeriodEnd"), JsonConverter(typeof(DateOnlyConverter))]
		public DateTime PeriodEnd { get; set; }
		[JsonProperty("TimeClosed")]
		public bool TimeClosed { get; set; }
		[JsonProperty("ExpenseClosed")]
		public bool ExpenseClosed { get; set; }

		#region Conversion Operators
		public static implicit operator V2.PayPeriod(PayPeriod v1)
		{
			return v1 == null ? null : new V2.PayPeriod
			{
				ExpenseClosed = v1.ExpenseClosed,
				PeriodBegin = v1.PeriodBegin,
				PeriodEnd = v1.PeriodEnd,
				TimeClosed = v1.TimeClosed
			};
		}

		public static implicit operator PayPeriod(V2.PayPeriod v2)
		{
			return v2 == null ? null : new PayPeriod
			{
				ExpenseClosed = v2.ExpenseClosed,
				PeriodBegin = v2.PeriodBegin,
				PeriodEnd = v2.PeriodEnd,
				TimeClosed = v2.TimeClosed
			};
		}
		#endregion
	}
}
