namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense {
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    
    /// <summary>
    /// GetExpenseTransactionResponse
    /// </summary>
    public class GetExpenseTransactionResponse {
        
        /// <summary>
        /// Data contract for JSON deserialization member: `ExchangeRate`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("ExchangeRate")]
        public ExchangeRate ExchangeRate { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `PayCodeRates`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("PayCodeRates")]
        public PayCodeRates PayCodeRates { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `Project`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("Project")]
        public Project Project { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `Task`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("Task")]
        public Task Task { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `Transaction`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("Transaction")]
        public ExpenseTransaction Transaction { get; set; }
        
        /// <summary>
        /// Implicit conversion from V1 into V2
        /// </summary>
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetExpenseTransactionResponse (GetExpenseTransactionResponse v1) {
            // A null response converts to null. Each nested object (ExchangeRate, PayCodeRates,
            // Project, Task, Transaction) relies on its own conversion operator, so a null child
            // stays null instead of throwing.
            if (object.ReferenceEquals(v1, null)){ return null; }
            // ExchangeRate, PayCodeRates, Project and Task come from the shared V2 namespace,
            // while Transaction comes from the V2 TimeExpense namespace. Because of this, a cast
            // to the wrong namespace would not compile.
            return new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetExpenseTransactionResponse() {
                ExchangeRate = ((IxsaRen.ProjectCost.WebSuite.DataContracts.V2.ExchangeRate)v1.ExchangeRate),
                PayCodeRates = ((IxsaRen.ProjectCost.WebSuite.DataContracts.V2.PayCodeRates)v1.PayCodeRates),
                Project = ((IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Project)v1.Project),
                Task = ((IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Task)v1.Task),
                Transaction = ((IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.ExpenseTransaction)v1.Transaction),
            };
        }
        
        /// <summary>
        /// Implicit conversion from V2 into V1
        /// </summary>
        public static implicit operator GetExpenseTransactionResponse (IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetExpenseTransactionResponse v2) {
            // This is the reverse mapping. A null V2 response yields null, and the nested members
            // use their V1 conversion operators.
            if (object.ReferenceEquals(v2, null)){ return null; }
            return new GetExpenseTransactionResponse() {
                ExchangeRate = ((ExchangeRate)v2.ExchangeRate),
                PayCodeRates = ((PayCodeRates)v2.PayCodeRates),
                Project = ((Project)v2.Project),
                Task = ((Task)v2.Task),
                Transaction = ((ExpenseTransaction)v2.Transaction),
            };
        }
    }
}
