/*
 * Holds the statement transactions for a JSON response and converts implicitly to and from the V2
 * response of the same name. Both operators return null for null input; otherwise they create a
 * new object and pass the collection through a cast to the counterpart collection type, so the two
 * versions stay interchangeable at call sites.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense {
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    
    /// <summary>
    /// GetStatementTransactionsResponse
    /// </summary>
    public class GetStatementTransactionsResponse {
        
        /// <summary>
        /// Data contract for JSON deserialization member: `StatementTransactions`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("StatementTransactions")]
        public StatementTransactionCollection StatementTransactions { get; set; }
        
        /// <summary>
        /// Implicit conversion from V1 into V2
        /// </summary>
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetStatementTransactionsResponse (GetStatementTransactionsResponse v1) {
            // Null maps to null; without this check, reading StatementTransactions below would
            // throw.
            if (object.ReferenceEquals(v1, null)){ return null; }
            // The cast relies on the conversion defined between the V1 and V2
            // statement-transaction collection types.
            return new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetStatementTransactionsResponse() {
                StatementTransactions = ((IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.StatementTransactionCollection)v1.StatementTransactions),
            };
        }
        
        /// <summary>
        /// Implicit conversion from V2 into V1
        /// </summary>
        public static implicit operator GetStatementTransactionsResponse (IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetStatementTransactionsResponse v2) {
            // The reverse conversion uses the same null rule, so a null round trip stays null.
            if (object.ReferenceEquals(v2, null)){ return null; }
            // Only StatementTransactions is copied, so both initializers must change together.
            return new GetStatementTransactionsResponse() {
                StatementTransactions = ((StatementTransactionCollection)v2.StatementTransactions),
            };
        }
    }
}
