using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	/// <summary>
	/// Represents a LogOn request
	/// </summary>
	[DataContract(Namespace = "http://contracts.example/WebSuite/Types/2015/02")]
	public class LogOnRequest
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LogOnRequest"/> class.
		/// </summary>
		public LogOnRequest()
		{
			// All three strings start empty rather than null; NewPassword stays empty unless the
			// caller sets it, even on an ordinary logon.
			NewPassword = string.Empty;
			Password = string.Empty;
			UserId = string.Empty;
		}

		/// <summary>
		/// Gets or sets the new password.
		/// </summary>
		/// <value>The new password.</value>
		[DataMember]
		public string NewPassword { get; set; }

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>The password.</value>
		[DataMember]
		public string Password { get; set; }

		/// <summary>
		/// Gets or sets the user id.
		/// </summary>
		/// <value>The user id.</value>
		[DataMember]
		public string UserId { get; set; }
	}
}
