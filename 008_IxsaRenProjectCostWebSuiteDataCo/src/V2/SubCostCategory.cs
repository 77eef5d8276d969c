/*
 * Describes a sub cost category under its parent CostCategory, by number and display string, with
 * a Sequence value.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class SubCostCategory
    {
        [JsonProperty("costCategory")]
        public CostCategory CostCategory { get; set; }

        /// <summary>
        /// Only stored here; nothing in this class orders by it.
        /// </summary>
        [JsonProperty("sequence")]
        public int Sequence { get; set; }

        [JsonProperty("subCostCategoryNumber")]
        public int SubCostCategoryNumber { get; set; }

        [JsonProperty("subCostCategoryString")]
        public string SubCostCategoryString { get; set; }
    }
}
