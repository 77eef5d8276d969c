/*
 * Base for request contracts; the SessionContext constructor stores its argument in Context, which
 * is typed object, so any value can be assigned there.
 */
#region Using

using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class Request
	{
		public Request()
		{
		}

		public Request(SessionContext context)
		{
			Context = context;
		}

		[DataMember]
		public object Context { get; set; }
	}
}
