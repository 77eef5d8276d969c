namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    
    /// <summary>
    /// GetSubmissionListRequest
    /// </summary>
    public class GetSubmissionListRequest {
        
        /// <summary>
        /// Data contract for JSON deserialization member: `CompanyId`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("CompanyId")]
        public string CompanyId { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `StartFrom`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("StartFrom")]
        public Nullable<System.DateTime> StartFrom { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `UserId`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("UserId")]
        public string UserId { get; set; }
        
        /// <summary>
        /// Implicit conversion from V1 into V2
        /// </summary>
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetSubmissionListRequest (GetSubmissionListRequest v1) {
            // A null request yields null. StartFrom stays nullable on both sides, so an unset
            // start point remains null instead of turning into DateTime.MinValue. StartFrom also
            // has no DateOnlyConverter, so unlike the other request dates it travels with its time
            // of day in JSON.
            if (object.ReferenceEquals(v1, null)){ return null; }
            return new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetSubmissionListRequest() {
                CompanyId = v1.CompanyId,
                StartFrom = ((System.Nullable<System.DateTime>)v1.StartFrom),
                UserId = v1.UserId,
            };
        }
        
        /// <summary>
        /// Implicit conversion from V2 into V1
        /// </summary>
        public static implicit operator GetSubmissionListRequest (IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetSubmissionListRequest v2) {
            // This is the reverse mapping. It keeps a null StartFrom as null, and a null V2
            // request yields null.
            if (object.ReferenceEquals(v2, null)){ return null; }
            return new GetSubmissionListRequest() {
                CompanyId = v2.CompanyId,
                StartFrom = ((System.Nullable<System.DateTime>)v2.StartFrom),
                UserId = v2.UserId,
            };
        }
    }
}
