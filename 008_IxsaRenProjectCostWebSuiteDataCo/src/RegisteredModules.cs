/*
 * Serializes a single EnterpriseSuite flag, which is false unless a caller sets it.
 */
#region Using

using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class RegisteredModules
	{
		public RegisteredModules()
		{
		}

		[DataMember]
		public bool EnterpriseSuite { get; set; }
	}
}
