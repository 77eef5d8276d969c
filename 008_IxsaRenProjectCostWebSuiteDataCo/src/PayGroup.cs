/*
 * Serializes a pay group ID with its pay periods; the constructor gives an empty ID and an empty
 * collection, so a new instance holds no nulls.
 */
#region Using

using System.Collections.ObjectModel;
using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class PayGroup
	{
		public PayGroup()
		{
			PayGroupId = string.Empty;
			PayPeriods = new Collection<PayPeriod>();
		}

		[DataMember]
		public string PayGroupId { get; set; }

		[DataMember]
		public Collection<PayPeriod> PayPeriods { get; set; }
	}
}
