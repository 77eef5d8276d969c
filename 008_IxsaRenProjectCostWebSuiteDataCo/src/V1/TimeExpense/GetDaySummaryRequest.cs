namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    
    /// <summary>
    /// GetDaySummaryRequest
    /// </summary>
    public class GetDaySummaryRequest {
        
        /// <summary>
        /// Data contract for JSON deserialization member: `CompanyId`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("CompanyId")]
        public string CompanyId { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `Date`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("Date")]
        [Newtonsoft.Json.JsonConverter(typeof(DateOnlyConverter))]
        public System.DateTime Date { get; set; }

        /// <summary>
        /// Data contract for JSON deserialization member: `UserId`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("UserId")]
        public string UserId { get; set; }
        
        /// <summary>
        /// Implicit conversion from V1 into V2
        /// </summary>
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetDaySummaryRequest (GetDaySummaryRequest v1) {
            // A null request converts to null. Date is copied as a full DateTime; the date-only
            // handling applies only to JSON, so any time part set in code survives the conversion.
            if (object.ReferenceEquals(v1, null)){ return null; }
            return new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetDaySummaryRequest() {
                CompanyId = v1.CompanyId,
                Date = ((System.DateTime)v1.Date),
                UserId = v1.UserId,
            };
        }
        
        /// <summary>
        /// Implicit conversion from V2 into V1
        /// </summary>
        public static implicit operator GetDaySummaryRequest (IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetDaySummaryRequest v2) {
            // This is the reverse mapping. It copies the company, user and date unchanged, and a
            // null V2 request yields null.
            if (object.ReferenceEquals(v2, null)){ return null; }
            return new GetDaySummaryRequest() {
                CompanyId = v2.CompanyId,
                Date = ((System.DateTime)v2.Date),
                UserId = v2.UserId,
            };
        }
    }
}
