using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
	/// <summary>
	/// Get Emulate Users Request
	/// </summary>
	[DataContract(Namespace = "http://contracts.example/WebSuite/Types/2015/02/TimeExpense")]
	public class GetEmulateUsersRequest : Request
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GetEmulateUsersRequest"/> class.
		/// </summary>
		public GetEmulateUsersRequest()
		{
		}

		/// <summary>
		/// Gets or sets the login user identifier.
		/// </summary>
		/// <value>
		/// The login user identifier.
		/// </value>
		[DataMember]
		public string LogOnUserId { get; set; }
	}
}
