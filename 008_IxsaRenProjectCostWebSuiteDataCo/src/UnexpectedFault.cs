/*
 * Serializes a fault message; the only constructor takes the message and stores it as given, null
 * included.
 */
#region Using

using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class UnexpectedFault
	{
		public UnexpectedFault(string message)
		{
			Message = message;
		}

		[DataMember]
		public string Message { get; set; }
	}
}
