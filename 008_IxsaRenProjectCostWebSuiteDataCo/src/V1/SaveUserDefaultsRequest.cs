/*
 * Pairs an email address with a UserDefaults object to save in the V1 contract. It converts to and
 * from V2 by assigning both members and returns null for a null input.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	public class SaveUserDefaultsRequest
	{
		[JsonProperty("EmailAddress")]
		public string EmailAddress { get; set; }
		[JsonProperty("UserDefaults")]
		public UserDefaults UserDefaults { get; set; }

		#region Conversion Operators
		public static implicit operator V2.SaveUserDefaultsRequest(SaveUserDefaultsRequest v1)
		{
			return v1 == null ? null : new V2.SaveUserDefaultsRequest
			{
				EmailAddress = v1.EmailAddress,
				UserDefaults = v1.UserDefaults
			};
		}

		public static implicit operator SaveUserDefaultsRequest(V2.SaveUserDefaultsRequest v2)
		{
			return v2 == null ? null : new SaveUserDefaultsRequest
			{
				EmailAddress = v2.EmailAddress,
				UserDefaults = v2.UserDefaults
			};
		}
		#endregion
	}
}
