/*
 * Response contract holding one User under the JSON key "User". Its implicit operators convert it
 * to and from the V2 response by building a new wrapper around the cast User.
 */
using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	/// <summary>
	/// Get User Response
	/// </summary>
	public class GetUserResponse
	{
		/// <summary>
		/// User
		/// </summary>
		[Newtonsoft.Json.JsonProperty("User")]
		public User User { get; set; }

		public static implicit operator V2.GetUserResponse(GetUserResponse v1) 
		{
			// A null source returns null before v1.User is read.
			if (v1 == null) return null;
			return new V2.GetUserResponse() 
			{
				User = (V2.User)v1.User 
			};
		}

		public static implicit operator GetUserResponse(V2.GetUserResponse v2) 
		{
			if (v2 == null) return null;
			return new GetUserResponse() 
			{
				User = (User)v2.User 
			};
		}

	}
}
