using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	/// <summary>
	/// Login Request contract.
	/// </summary>
	public class LoginRequest
	{
		/// <summary>
		/// Marker value for Windows Identity login. It is public, so changing the text changes what
		/// any caller compares against.
		/// </summary>
		public const string WindowsIdentity = "{WindowsIdentity}";

		/// <summary>
		/// The Login UserId to use
		/// Empty if using Windows Identity based login.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("LoginUserId")]
		public string LoginUserId { get; set; }

		/// <summary>
		/// The New password for the user.
		/// Submit the new password through this field only when changing the password.
		/// After a successful login with the new password, the old password is expired and no longer valid.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("NewPassword")]
		public string NewPassword { get; set; }

		/// <summary>
		/// The current Login UserId's password
		/// Empty if using Windows Identity based login.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("Password")]
		public string Password { get; set; }

		/// <summary>
		/// Copies both passwords in plain form. Adding a credential field means updating both
		/// conversions, or it is dropped.
		/// </summary>
		public static implicit operator V2.LoginRequest(LoginRequest v1) 
		{
			if (v1 == null) return null;
			return new V2.LoginRequest() 
			{
				LoginUserId = v1.LoginUserId, 
				NewPassword = v1.NewPassword, 
				Password = v1.Password 
			};
		}

		/// <summary>
		/// Reverse copy; null maps to null, and an empty login id or password is passed through
		/// unchanged.
		/// </summary>
		public static implicit operator LoginRequest(V2.LoginRequest v2) 
		{
			if (v2 == null) return null;
			return new LoginRequest() 
			{
				LoginUserId = v2.LoginUserId, 
				NewPassword = v2.NewPassword, 
				Password = v2.Password 
			};
		}

	}
}
