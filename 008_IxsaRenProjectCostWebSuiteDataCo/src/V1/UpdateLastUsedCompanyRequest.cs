/*
 * Holds the company id to store as the last used company in the V1 contract. It converts to and
 * from V2.UpdateLastUsedCompanyRequest by copying that id, and null maps to null.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	public class UpdateLastUsedCompanyRequest
	{
		[JsonProperty("CompanyId")]
		public string CompanyId { get; set; }

		#region Conversion Operators
		public static implicit operator V2.UpdateLastUsedCompanyRequest(UpdateLastUsedCompanyRequest v1)
		{
			return v1 == null ? null : new V2.UpdateLastUsedCompanyRequest
			{
				CompanyId = v1.CompanyId
			};
		}

		public static implicit operator UpdateLastUsedCompanyRequest(V2.UpdateLastUsedCompanyRequest v2)
		{
			return v2 == null ? null : new UpdateLastUsedCompanyRequest
			{
				CompanyId = v2.CompanyId
			};
		}
		#endregion
	}
}
