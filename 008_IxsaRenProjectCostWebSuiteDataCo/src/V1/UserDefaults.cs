/*
 * Holds a user's default company, display mode, start module and the nested approval and
 * time-expense defaults, and converts all of them to and from the V2 contract. Both operators
 * return null for null input and otherwise build a new object, assigning each property of the same
 * name.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class UserDefaults
    {
        [JsonProperty(PropertyName = "ApprovalDefaults")]
        public UserApprovalDefaults ApprovalDefaults { get; set; }

        [JsonProperty(PropertyName = "DefaultCompany")]
        public string DefaultCompany { get; set; }

        [JsonProperty(PropertyName = "DefaultDisplayBy")]
        public DefaultDisplayBy DefaultDisplayBy { get; set; }

        [JsonProperty(PropertyName = "DefaultWebSuiteModule")]
        public WebSuiteModule DefaultWebSuiteModule { get; set; }

        [JsonProperty(PropertyName = "TimeExpenseDefaults")]
        public UserTimeExpenseDefaults TimeExpenseDefaults { get; set; }

        /// <summary>
        /// DefaultCompany is a string and is copied directly; the other four members are assigned
        /// across versions, which relies on implicit conversions between the V1 and V2 types
        /// whenever those types differ.
        /// </summary>
        public static implicit operator DataContracts.V2.UserDefaults(UserDefaults v1)
        {
            if (v1 == null)
            {
                return null;
            }

            // Every property declared in this class appears here, so a new default must be added
            // to both initializers or it is lost in conversion.
            DataContracts.V2.UserDefaults v2 = new DataContracts.V2.UserDefaults()
            {
                ApprovalDefaults = v1.ApprovalDefaults,
                DefaultCompany = v1.DefaultCompany,
                DefaultDisplayBy = v1.DefaultDisplayBy,
                DefaultWebSuiteModule = v1.DefaultWebSuiteModule,
                TimeExpenseDefaults = v1.TimeExpenseDefaults
            };

            return v2;
        }

        public static implicit operator UserDefaults(DataContracts.V2.UserDefaults v2)
        {
            if (v2 == null)
            {
                return null;
            }

            // Mirrors the forward mapping one for one, keeping the two conversion directions
            // symmetric.
            UserDefaults v1 = new UserDefaults()
            {
                ApprovalDefaults = v2.ApprovalDefaults,
                DefaultCompany = v2.DefaultCompany,
                DefaultDisplayBy = v2.DefaultDisplayBy,
                DefaultWebSuiteModule = v2.DefaultWebSuiteModule,
                TimeExpenseDefaults = v2.TimeExpenseDefaults
            };

            return v1;
        }
    }
}
