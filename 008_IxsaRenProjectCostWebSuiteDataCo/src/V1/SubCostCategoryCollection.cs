/*
 * Converts V1 sub-cost-category lists to and from the V2 collection, building a new collection in
 * each direction and adding the source elements in order; a null source returns null.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class SubCostCategoryCollection : Collection<SubCostCategory>
    {
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.SubCostCategoryCollection(SubCostCategoryCollection v1)
        {
            if (v1 == null) return null;

            var v2 = new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.SubCostCategoryCollection();
            // Each element goes through Add one at a time, so a list of 5 entries yields 5
            // entries, duplicates included.
            foreach (var p in v1)
            {
                v2.Add(p);
            }
            return v2;
        }

        public static implicit operator SubCostCategoryCollection(IxsaRen.ProjectCost.WebSuite.DataContracts.V2.SubCostCategoryCollection v2)
        {
            if (v2 == null) return null;

            var v1 = new SubCostCategoryCollection();
            foreach (var p in v2)
            {
                v1.Add(p);
            }
            return v1;
        }
    }
}
