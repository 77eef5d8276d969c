/*
 * Describes one recently used project and task for a V1 day summary, with three flags for which
 * cost categories (labor, purchase and subcontract) are allowed, and converts it to and from the
 * V2 type. Both implicit operators return null for null and otherwise copy all eight properties,
 * so nothing is lost in a round trip.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    using Newtonsoft.Json;

    public class RecentDaySummaryTransaction
    {
        /// <summary>
        /// The three Allow flags are independent booleans, and any combination, including all
        /// false, passes through the conversions unchanged.
        /// </summary>
        [JsonProperty("AllowLaborCostCategory")]
        public bool AllowLaborCostCategory { get; set; }

        [JsonProperty("AllowPurchaseCostCategory")]
        public bool AllowPurchaseCostCategory { get; set; }

        [JsonProperty("AllowSubcontractCostCategory")]
        public bool AllowSubcontractCostCategory { get; set; }

        [JsonProperty("ProjectDescription")]
        public string ProjectDescription { get; set; }

        [JsonProperty("ProjectId")]
        public string ProjectId { get; set; }

        [JsonProperty("TaskDescription")]
        public string TaskDescription { get; set; }

        /// <summary>
        /// TaskId is a string and TaskNumber an int; both are carried across, and nothing here
        /// checks that they refer to the same task.
        /// </summary>
        [JsonProperty("TaskId")]
        public string TaskId { get; set; }

        [JsonProperty("TaskNumber")]
        public int TaskNumber { get; set; }

        public static implicit operator V2.TimeExpense.RecentDaySummaryTransaction(RecentDaySummaryTransaction v1)
        {
            if (v1 == null)
            {
                return null;
            }

            // The order of the properties here has no effect on the result. A new property must be
            // added to both operators, or it falls back to its default after conversion.
            return new V2.TimeExpense.RecentDaySummaryTransaction()
            {
                AllowLaborCostCategory = v1.AllowLaborCostCategory,
                AllowPurchaseCostCategory = v1.AllowPurchaseCostCategory,
                AllowSubcontractCostCategory = v1.AllowSubcontractCostCategory,
                ProjectDescription = v1.ProjectDescription,
                ProjectId = v1.ProjectId,
                TaskDescription = v1.TaskDescription,
                TaskId = v1.TaskId,
                TaskNumber = v1.TaskNumber,
            };
        }

        public static implicit operator RecentDaySummaryTransaction(V2.TimeExpense.RecentDaySummaryTransaction v2)
        {
            if (v2 == null)
            {
                return null;
            }

            return new RecentDaySummaryTransaction()
            {
                AllowLaborCostCategory = v2.AllowLaborCostCategory,
                AllowPurchaseCostCategory = v2.AllowPurchaseCostCategory,
                AllowSubcontractCostCategory = v2.AllowSubcontractCostCategory,
                ProjectDescription = v2.ProjectDescription,
                ProjectId = v2.ProjectId,
                TaskDescription = v2.TaskDescription,
                TaskId = v2.TaskId,
                TaskNumber = v2.TaskNumber,
            };
        }
    }
}
