/*
 * Serializes a reason code's ID, description and free-text note; the constructor sets all three to
 * empty, so reading them after construction needs no null checks.
 */
#region Using

using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class ReasonCode
	{
		public ReasonCode()
		{
			ReasonCodeDescription = string.Empty;
			ReasonCodeId = string.Empty;
			ReasonNote = string.Empty;
		}

		[DataMember]
		public string ReasonCodeDescription { get; set; }

		[DataMember]
		public string ReasonCodeId { get; set; }

		[DataMember]
		public string ReasonNote { get; set; }
	}
}
