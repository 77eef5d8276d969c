using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	/// <summary>
	/// GetUserRequest
	/// </summary>
	[DataContract(Namespace = "http://contracts.example/WebSuite/Types/2015/02")]
	public class GetUserRequest : Request
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GetUserRequest" /> class.
		/// </summary>
		public GetUserRequest()
			: base()
		{
			// UserId starts empty rather than null, so an unset request serializes a non-null
			// string instead of a missing value.
			UserId = string.Empty;
		}

		/// <summary>
		/// Gets or sets the user Id.
		/// </summary>
		/// <value>
		/// The user id.
		/// </value>
		[DataMember]
		public string UserId { get; set; }
	}
}
