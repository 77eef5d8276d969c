/*
 * Serializes a sub cost category under its CostCategory, with a number, a string and a Sequence
 * value; the string starts empty and the integers at zero.
 */
#region Using

using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class SubCostCategory
	{
		public SubCostCategory()
		{
			SubCostCategoryString = string.Empty;
		}

		[DataMember]
		public CostCategory CostCategory { get; set; }

		[DataMember]
		public int Sequence { get; set; }

		[DataMember]
		public int SubCostCategoryNumber { get; set; }

		[DataMember]
		public string SubCostCategoryString { get; set; }
	}
}
