/*
 * Carries what a login returns in the V1 contract: the session token, the user, the company and
 * pay group, the user's companies, system settings and user defaults. Two implicit operators map
 * it to and from V2.LoginResponse by assigning each of the seven members, and both turn a null
 * input into null, so callers can convert an absent response without checking it first.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	public class LoginResponse
	{
		[JsonProperty("Company")]
		public Company Company { get; set; }
		[JsonProperty("PayGroup")]
		public PayGroup PayGroup { get; set; }
		[JsonProperty("SystemSettings")]
		public SystemSettings SystemSettings { get; set; }
		[JsonProperty("Token")]
		public string Token { get; set; }
		[JsonProperty("User")]
		public User User { get; set; }
		[JsonProperty("UserCompanies")]
		public UserCompanyCollection UserCompanies { get; set; }
		[JsonProperty("UserDefaults")]
		public UserDefaults UserDefaults { get; set; }

		#region Conversion Operators
		public static implicit operator V2.LoginResponse(LoginResponse v1)
		{
			return v1 == null ? null : new V2.LoginResponse
			{
				Company = v1.Company,
				PayGroup = v1.PayGroup,
				SystemSettings = v1.SystemSettings,
				Token = v1.Token,
				User = v1.User,
				UserCompanies = v1.UserCompanies,
				UserDefaults = v1.UserDefaults
			};
		}

		public static implicit operator LoginResponse(V2.LoginResponse v2)
		{
			return v2 == null ? null : new LoginResponse
			{
				Company = v2.Company,
				PayGroup = v2.PayGroup,
				SystemSettings = v2.SystemSettings,
				Token = v2.Token,
				User = v2.User,
				UserCompanies = v2.UserCompanies,
				UserDefaults = v2.UserDefaults
			};
		}
		#endregion
	}
}
