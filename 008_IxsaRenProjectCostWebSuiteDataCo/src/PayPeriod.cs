/*
 * Serializes one pay period's begin and end dates with separate closed flags for time and expense;
 * a new instance has DateTime.MinValue dates and both flags false.
 */
#region Using

using System;
using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class PayPeriod
	{
		public PayPeriod()
		{
		}

		[DataMember]
		public DateTime PeriodBegin { get; set; }

		[DataMember]
		public DateTime PeriodEnd { get; set; }

		[DataMember]
		public bool TimeClosed { get; set; }

		[DataMember]
		public bool ExpenseClosed { get; set; }
	}
}
