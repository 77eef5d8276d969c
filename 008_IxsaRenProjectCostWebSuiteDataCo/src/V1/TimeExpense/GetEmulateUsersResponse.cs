/*
 * Wraps the collection of emulate users in a response named for JSON, and converts implicitly both
 * ways with the V2 response of the same name. Each operator maps null to null and otherwise
 * creates a new object whose single collection is passed through a cast to the other version's
 * collection type.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense {
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    
    /// <summary>
    /// GetEmulateUsersResponse
    /// </summary>
    public class GetEmulateUsersResponse {
        
        /// <summary>
        /// Data contract for JSON deserialization member: `EmulateUsers`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("EmulateUsers")]
        public EmulateUserCollection EmulateUsers { get; set; }
        
        /// <summary>
        /// Implicit conversion from V1 into V2
        /// </summary>
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetEmulateUsersResponse (GetEmulateUsersResponse v1) {
            // Returning null for a null input prevents a NullReferenceException when EmulateUsers
            // is read.
            if (object.ReferenceEquals(v1, null)){ return null; }
            // The cast hands the collection to the conversion defined between the V1 and V2
            // collection types.
            return new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetEmulateUsersResponse() {
                EmulateUsers = ((IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.EmulateUserCollection)v1.EmulateUsers),
            };
        }
        
        /// <summary>
        /// Implicit conversion from V2 into V1
        /// </summary>
        public static implicit operator GetEmulateUsersResponse (IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.GetEmulateUsersResponse v2) {
            // The reverse direction keeps the same rule, so null stays null.
            if (object.ReferenceEquals(v2, null)){ return null; }
            // Only EmulateUsers is copied; a new property must be added to both initializers.
            return new GetEmulateUsersResponse() {
                EmulateUsers = ((EmulateUserCollection)v2.EmulateUsers),
            };
        }
    }
}
