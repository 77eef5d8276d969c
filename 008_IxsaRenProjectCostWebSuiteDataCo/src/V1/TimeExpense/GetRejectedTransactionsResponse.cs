/*
 * Holds the collection of rejected transactions for a JSON response and converts implicitly to and
 * from the V2 response of the same name. Each operator first maps null to null, then creates a new
 * response and passes the collection through a cast to the other version's collection type, so
 * either version can be used where the other is expected.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense {
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    
    /// <summary>
    /// GetRejectedTransactionsResponse
    /// </summary>
    public class GetRejectedTransactionsResponse {
        
        /// <summary>
        /// Data contract for JSON deserialization member: `RejectedTransactions`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("RejectedTransactions")]
        public RejectedTransactionCollection RejectedTransactions { get; set; }
        
        /// <summary>
        /// Implicit conversion from V1 into V2
        /// </summary>
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetRejectedTransactionsResponse (GetRejectedTransactionsResponse v1) {
            // This check keeps null as null; otherwise reading RejectedTransactions below would
            // throw.
            if (object.ReferenceEquals(v1, null)){ return null; }
            // The cast delegates to the conversion defined between the V1 and V2
            // rejected-transaction collection types.
            return new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetRejectedTransactionsResponse() {
                RejectedTransactions = ((IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.RejectedTransactionCollection)v1.RejectedTransactions),
            };
        }
        
        /// <summary>
        /// Implicit conversion from V2 into V1
        /// </summary>
        public static implicit operator GetRejectedTransactionsResponse (IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetRejectedTransactionsResponse v2) {
            // The same null rule applies in the V2-to-V1 direction.
            if (object.ReferenceEquals(v2, null)){ return null; }
            // RejectedTransactions is the only value copied; a property added to either class must
            // be added here too.
            return new GetRejectedTransactionsResponse() {
                RejectedTransactions = ((RejectedTransactionCollection)v2.RejectedTransactions),
            };
        }
    }
}
