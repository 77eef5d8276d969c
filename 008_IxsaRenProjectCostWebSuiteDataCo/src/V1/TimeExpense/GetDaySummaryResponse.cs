/*
 * Holds the recent and regular day-summary transaction collections, named for JSON by
 * Newtonsoft.Json attributes, and converts implicitly to and from the V2 response of the same
 * name. Each direction checks for null and then builds a new object, passing both collections
 * through casts to their counterpart collection types. This lets V1 callers and V2 code hand the
 * response back and forth without mapping it by hand.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense {
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    
    /// <summary>
    /// GetDaySummaryResponse
    /// </summary>
    public class GetDaySummaryResponse {

        /// <summary>
        /// Data contract for JSON deserialization member: `RecentTransactions`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("RecentTransactions")]
        public RecentDaySummaryTransactionCollection RecentTransactions { get; set; }

        /// <summary>
        /// Data contract for JSON deserialization member: `Transactions`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("Transactions")]
        public DaySummaryTransactionCollection Transactions { get; set; }
        
        /// <summary>
        /// Implicit conversion from V1 into V2
        /// </summary>
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetDaySummaryResponse (GetDaySummaryResponse v1) {
            // A null response maps to null here; without this check, reading its properties below
            // would throw.
            if (object.ReferenceEquals(v1, null)){ return null; }
            // Each collection goes through the cast to its V2 type, which relies on the conversion
            // defined between the V1 and V2 collection types. Only these two properties are
            // copied, so a property added to either class is not carried across unless it is added
            // here too.
            return new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetDaySummaryResponse() {
                RecentTransactions = ((IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.RecentDaySummaryTransactionCollection)v1.RecentTransactions),
                Transactions = ((IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.DaySummaryTransactionCollection)v1.Transactions),
            };
        }
        
        /// <summary>
        /// Implicit conversion from V2 into V1
        /// </summary>
        public static implicit operator GetDaySummaryResponse (IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetDaySummaryResponse v2) {
            // Same null rule in the V2-to-V1 direction, so converting null either way yields null.
            if (object.ReferenceEquals(v2, null)){ return null; }
            // Mirrors the V1-to-V2 initializer; keep both lists in step when either class changes.
            return new GetDaySummaryResponse() {
                RecentTransactions = ((RecentDaySummaryTransactionCollection)v2.RecentTransactions),
                Transactions = ((DaySummaryTransactionCollection)v2.Transactions),
            };
        }
    }
}
