using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	/// <summary>
	/// Represents the status of a LogOn for the LogOnResponse
	/// </summary>
    [DataContract(Namespace = "http://contracts.example/WebSuite/Types/2015/02")]
    public enum LogOnStatus
    {
		/// <summary>
		/// Ok
		/// </summary>
        [EnumMember]
		Ok,

		/// <summary>
		/// Invalid credentials
		/// </summary>
        [EnumMember]
		InvalidCredentials,

		/// <summary>
		/// User not allowed.
		/// </summary>
        [EnumMember]
		UserNotAllowed,

		/// <summary>
		/// Must change password
		/// </summary>
        [EnumMember]
		MustChangePassword,

		/// <summary>
		/// Change password error (must match constraints)
		/// </summary>
        [EnumMember]
		ChangePasswordError,

		/// <summary>
		/// Locked out
		/// </summary>
        [EnumMember]
		LockedOut,

		/// <summary>
		/// No valid companies
		/// </summary>
        [EnumMember]
		NoValidCompanies,

		/// <summary>
		/// Not registered
		/// </summary>
        [EnumMember]
		NotRegistered,

		/// <summary>
		/// Unexpected error.
		/// </summary>
        [EnumMember]
		UnexpectedError
    }
}
