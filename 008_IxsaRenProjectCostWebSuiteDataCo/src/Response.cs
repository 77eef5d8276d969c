/*
 * Base for reply contracts: the parameterless constructor marks success with an empty message,
 * while the string constructor marks failure and stores the given message.
 */
#region Using

using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class Response
	{
		public Response()
		{
			Success = true;
			Message = string.Empty;
		}

		public Response(string message)
		{
			Success = false;
			Message = message;
		}

		[DataMember]
		public bool Success { get; set; }

		[DataMember]
		public string Message { get; set; }
	}
}
