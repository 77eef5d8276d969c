/*
 * Names a user by id and name, with an IsSelf flag, as a V1 JSON contract. It converts to and from
 * the V2 EmulateUser by copying the three properties into a new object, and null converts to null.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
	public class EmulateUser
	{
		[JsonProperty("IsSelf")]
		public bool IsSelf { get; set; }

		[JsonProperty("UserId")]
		public string UserId { get; set; }

		[JsonProperty("UserName")]
		public string UserName { get; set; }

		public static implicit operator V2.TimeExpense.EmulateUser(EmulateUser v1) 
		{
			if (v1 == null)
			{
				return null;
			}
			var v2 = new V2.TimeExpense.EmulateUser();
			v2.IsSelf = v1.IsSelf;
			v2.UserId = v1.UserId;
			v2.UserName = v1.UserName;

			return v2;
		}

		public static implicit operator EmulateUser(V2.TimeExpense.EmulateUser v2) 
		{
			if (v2 == null)
			{
				return null;
			}
			var v1 = new EmulateUser();
			v1.IsSelf = v2.IsSelf;
			v1.UserId = v2.UserId;
			v1.UserName = v2.UserName;

			return v1;
		}
	}
}
