namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense {
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    
    /// <summary>
    /// GetReportsResponse
    /// </summary>
    public class GetReportsResponse {
        
        /// <summary>
        /// Data contract for JSON deserialization member: `Reports`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("Reports")]
        public ReportCollection Reports { get; set; }
        
        /// <summary>
        /// Implicit conversion from V1 into V2
        /// </summary>
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetReportsResponse (GetReportsResponse v1) {
            // A null response yields null. Reports convert through the collection's own operator.
            if (object.ReferenceEquals(v1, null)){ return null; }
            return new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetReportsResponse() {
                Reports = ((IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.ReportCollection)v1.Reports),
            };
        }
        
        /// <summary>
        /// Implicit conversion from V2 into V1
        /// </summary>
        public static implicit operator GetReportsResponse (IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetReportsResponse v2) {
            // This is the reverse mapping. A null V2 response yields null, and the reports are
            // converted back.
            if (object.ReferenceEquals(v2, null)){ return null; }
            return new GetReportsResponse() {
                Reports = ((ReportCollection)v2.Reports),
            };
        }
    }
}
