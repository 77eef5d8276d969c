/*
 * A sub cost category in the V1 contract, holding a CostCategory, a sequence, a number and a
 * string form. It converts to and from V2.SubCostCategory by assigning those four members, with
 * null mapping to null and the CostCategory handed over in a single assignment.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	public class SubCostCategory
	{
		[JsonProperty("CostCategory")]
		public CostCategory CostCategory { get; set; }
		[JsonProperty("Sequence")]
		public int Sequence { get; set; }
		[JsonProperty("SubCostCategoryNumber")]
		public int SubCostCategoryNumber { get; set; }
		[JsonProperty("SubCostCategoryString")]
		public string SubCostCategoryString { get; set; }

		#region Conversion Operators
		public static implicit operator V2.SubCostCategory(SubCostCategory v1)
		{
			return v1 == null ? null : new V2.SubCostCategory
			{
				CostCategory = v1.CostCategory,
				Sequence = v1.Sequence,
				SubCostCategoryNumber = v1.SubCostCategoryNumber,
				SubCostCategoryString = v1.SubCostCategoryString
			};
		}

		public static implicit operator SubCostCategory(V2.SubCostCategory v2)
		{
			return v2 == null ? null : new SubCostCategory
			{
				CostCategory = v2.CostCategory,
				Sequence = v2.Sequence,
				SubCostCategoryNumber = v2.SubCostCategoryNumber,
				SubCostCategoryString = v2.SubCostCategoryString
			};
		}
		#endregion
	}
}
