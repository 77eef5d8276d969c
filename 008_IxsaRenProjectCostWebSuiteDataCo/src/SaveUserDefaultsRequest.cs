/*
 * Request pairing an email address with a UserDefaults object; neither is initialized, so both
 * remain null until a caller assigns them.
 */
#region Using

using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class SaveUserDefaultsRequest : Request
	{
		public SaveUserDefaultsRequest()
		{
		}

		[DataMember]
		public string EmailAddress { get; set; }

		[DataMember]
		public UserDefaults UserDefaults { get; set; }
	}
}
