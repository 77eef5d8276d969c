namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense {
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    
    /// <summary>
    /// GetSubmissionListResponse
    /// </summary>
    public class GetSubmissionListResponse {
        
        /// <summary>
        /// Data contract for JSON deserialization member: `HasMoreSubmissions`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("HasMoreSubmissions")]
        public bool HasMoreSubmissions { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `Submissions`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("Submissions")]
        public SubmissionCollection Submissions { get; set; }
        
        /// <summary>
        /// Implicit conversion from V1 into V2
        /// </summary>
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetSubmissionListResponse (GetSubmissionListResponse v1) {
            // A null response yields null. HasMoreSubmissions is copied separately from the list,
            // so the flag and the collection are never derived from each other.
            if (object.ReferenceEquals(v1, null)){ return null; }
            return new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetSubmissionListResponse() {
                HasMoreSubmissions = v1.HasMoreSubmissions,
                Submissions = ((IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.SubmissionCollection)v1.Submissions),
            };
        }
        
        /// <summary>
        /// Implicit conversion from V2 into V1
        /// </summary>
        public static implicit operator GetSubmissionListResponse (IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetSubmissionListResponse v2) {
            // This is the reverse mapping. It copies the flag and converts the submission
            // collection back.
            if (object.ReferenceEquals(v2, null)){ return null; }
            return new GetSubmissionListResponse() {
                HasMoreSubmissions = v2.HasMoreSubmissions,
                Submissions = ((SubmissionCollection)v2.Submissions),
            };
        }
    }
}
