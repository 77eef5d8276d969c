/*
 * Serializes the company ID, login user ID, login password and user ID sent with a request; the
 * constructor sets all four to empty.
 */
#region Using

using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class SessionContext
	{
		/// <summary>
		/// A const field is not a data member, so this fixed marker string is never serialized.
		/// </summary>
		public const string WindowsIdentity = "{WindowsIdentity}";

		public SessionContext()
		{
			CompanyId = string.Empty;
			LoginPassword = string.Empty;
			LoginUserId = string.Empty;
			UserId = string.Empty;
		}

		[DataMember]
		public string CompanyId { get; set; }

		[DataMember]
		public string LoginPassword { get; set; }

		[DataMember]
		public string LoginUserId { get; set; }

		[DataMember]
		public string UserId { get; set; }
	}
}
