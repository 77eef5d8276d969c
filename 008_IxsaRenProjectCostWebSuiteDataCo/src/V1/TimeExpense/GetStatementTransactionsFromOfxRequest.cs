namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense {
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    
    /// <summary>
    /// GetStatementTransactionsFromOfxRequest
    /// </summary>
    public class GetStatementTransactionsFromOfxRequest {
        
        /// <summary>
        /// Data contract for JSON deserialization member: `CompanyId`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("CompanyId")]
        public string CompanyId { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `OfxDocument`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("OfxDocument")]
        public string OfxDocument { get; set; }

        /// <summary>
        /// Data contract for JSON deserialization member: `UserId`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("UserId")]
        public string UserId { get; set; }
        
        /// <summary>
        /// Implicit conversion from V1 into V2
        /// </summary>
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetStatementTransactionsFromOfxRequest (GetStatementTransactionsFromOfxRequest v1) {
            // A null request yields null. The OFX document text is passed through as one string
            // without parsing, so its size and contents reach V2 exactly as received.
            if (object.ReferenceEquals(v1, null)){ return null; }
            return new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetStatementTransactionsFromOfxRequest() {
                CompanyId = v1.CompanyId,
                OfxDocument = v1.OfxDocument,
                UserId = v1.UserId,
            };
        }
        
        /// <summary>
        /// Implicit conversion from V2 into V1
        /// </summary>
        public static implicit operator GetStatementTransactionsFromOfxRequest (IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetStatementTransactionsFromOfxRequest v2) {
            // This is the reverse mapping. It copies the document string and the company and user
            // IDs unchanged.
            if (object.ReferenceEquals(v2, null)){ return null; }
            return new GetStatementTransactionsFromOfxRequest() {
                CompanyId = v2.CompanyId,
                OfxDocument = v2.OfxDocument,
                UserId = v2.UserId,
            };
        }
    }
}
