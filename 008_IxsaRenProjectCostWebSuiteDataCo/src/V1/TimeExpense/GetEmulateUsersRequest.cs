namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense {
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    
    /// <summary>
    /// GetEmulateUsersRequest
    /// </summary>
    public class GetEmulateUsersRequest {
        
        /// <summary>
        /// Data contract for JSON deserialization member: `CompanyId`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("CompanyId")]
        public string CompanyId { get; set; }
        
        /// <summary>
        /// Implicit conversion from V1 into V2
        /// </summary>
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetEmulateUsersRequest (GetEmulateUsersRequest v1) {
            // A null request yields null. Only CompanyId is carried across, so any other field in
            // the V2 request is not represented here.
            if (object.ReferenceEquals(v1, null)){ return null; }
            return new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetEmulateUsersRequest() {
                CompanyId = v1.CompanyId,
            };
        }
        
        /// <summary>
        /// Implicit conversion from V2 into V1
        /// </summary>
        public static implicit operator GetEmulateUsersRequest (IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetEmulateUsersRequest v2) {
            // This is the reverse mapping. A null V2 request yields null, and CompanyId is copied
            // as is.
            if (object.ReferenceEquals(v2, null)){ return null; }
            return new GetEmulateUsersRequest() {
                CompanyId = v2.CompanyId,
            };
        }
    }
}
