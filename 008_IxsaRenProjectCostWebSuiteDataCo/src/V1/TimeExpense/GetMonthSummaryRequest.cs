namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    
    /// <summary>
    /// GetMonthSummaryRequest
    /// </summary>
    public class GetMonthSummaryRequest {
        
        /// <summary>
        /// Data contract for JSON deserialization member: `CompanyId`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("CompanyId")]
        public string CompanyId { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `EndDate`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("EndDate")]
        [Newtonsoft.Json.JsonConverter(typeof(DateOnlyConverter))]
        public System.DateTime EndDate { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `StartDate`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("StartDate")]
        [Newtonsoft.Json.JsonConverter(typeof(DateOnlyConverter))]
        public System.DateTime StartDate { get; set; }

        /// <summary>
        /// Data contract for JSON deserialization member: `UserId`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("UserId")]
        public string UserId { get; set; }
        
        /// <summary>
        /// Implicit conversion from V1 into V2
        /// </summary>
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetMonthSummaryRequest (GetMonthSummaryRequest v1) {
            // A null request yields null. StartDate and EndDate are copied without any check that
            // start comes before end, so a reversed range passes through unchanged.
            if (object.ReferenceEquals(v1, null)){ return null; }
            return new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetMonthSummaryRequest() {
                CompanyId = v1.CompanyId,
                EndDate = ((System.DateTime)v1.EndDate),
                StartDate = ((System.DateTime)v1.StartDate),
                UserId = v1.UserId,
            };
        }
        
        /// <summary>
        /// Implicit conversion from V2 into V1
        /// </summary>
        public static implicit operator GetMonthSummaryRequest (IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetMonthSummaryRequest v2) {
            // This is the reverse mapping. It keeps both range dates exactly as given, including
            // any time part, and a null V2 request yields null.
            if (object.ReferenceEquals(v2, null)){ return null; }
            return new GetMonthSummaryRequest() {
                CompanyId = v2.CompanyId,
                EndDate = ((System.DateTime)v2.EndDate),
                StartDate = ((System.DateTime)v2.StartDate),
                UserId = v2.UserId,
            };
        }
    }
}
