/*
 * Carries the collection of day summaries for a month and converts implicitly to and from the V2
 * response of the same name. In both directions the operator returns null for null input,
 * otherwise builds a new response whose collection goes through a cast to the counterpart
 * collection type.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense {
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    
    /// <summary>
    /// GetMonthSummaryResponse
    /// </summary>
    public class GetMonthSummaryResponse {
        
        /// <summary>
        /// Data contract for JSON deserialization member: `DaySummaries`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("DaySummaries")]
        public DaySummaryCollection DaySummaries { get; set; }
        
        /// <summary>
        /// Implicit conversion from V1 into V2
        /// </summary>
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetMonthSummaryResponse (GetMonthSummaryResponse v1) {
            // Null maps to null; without this, reading DaySummaries below would throw.
            if (object.ReferenceEquals(v1, null)){ return null; }
            // The cast relies on the conversion defined between the V1 and V2 day-summary
            // collection types.
            return new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetMonthSummaryResponse() {
                DaySummaries = ((IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.DaySummaryCollection)v1.DaySummaries),
            };
        }
        
        /// <summary>
        /// Implicit conversion from V2 into V1
        /// </summary>
        public static implicit operator GetMonthSummaryResponse (IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetMonthSummaryResponse v2) {
            // The V2-to-V1 direction applies the same null rule.
            if (object.ReferenceEquals(v2, null)){ return null; }
            // Only DaySummaries is carried across, so both initializers must change together.
            return new GetMonthSummaryResponse() {
                DaySummaries = ((DaySummaryCollection)v2.DaySummaries),
            };
        }
    }
}
