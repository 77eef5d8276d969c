/*
 * Request body holding the old and new password strings under the JSON names oldPassword and
 * newPassword.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
	public class ChangePasswordRequest
	{
		[ JsonProperty( "newPassword" ) ]
		public string NewPassword { get; set; }

		[ JsonProperty( "oldPassword" ) ]
		public string OldPassword { get; set; }
	}
}
