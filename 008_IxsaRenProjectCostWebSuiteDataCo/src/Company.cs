/*
 * Company-wide settings sent to the client: identity, currencies, sub cost categories, registered
 * modules, feature switches, and captions for two user-defined fields each of currency, date and
 * string kind.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class Company
    {
        public Company()
        {
            // Every string becomes empty and every collection member a new empty instance, so code
            // that builds a Company in memory can read or add to them without null checks.
            // SrsReportManagerUrl is the only reference member left null.
            CompanyId = String.Empty;
            CompanyName = String.Empty;
            Currencies = new Collection<Currency>();
            RegisteredModules = new RegisteredModules();
            SubCostCategories = new Collection<SubCostCategory>();
            UserDefinedCurrency1Label = String.Empty;
            UserDefinedCurrency2Label = String.Empty;
            UserDefinedDate1Label = String.Empty;
            UserDefinedDate2Label = String.Empty;
            UserDefinedString1Label = String.Empty;
            UserDefinedString2Label = String.Empty;
        }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public Collection<Currency> Currencies { get; set; }
        [DataMember]
        public bool ProjectSecurityEnabled { get; set; }
        [DataMember]
        public bool ReasonCodeRequired { get; set; }
        [DataMember]
        public RegisteredModules RegisteredModules { get; set; }
        [DataMember]
        public Uri SrsReportManagerUrl { get; set; } 
        [DataMember]
        public Collection<SubCostCategory> SubCostCategories { get; set; }
        [DataMember]
        public bool SubmissionsEnabled { get; set; } 
        /// <summary>
        /// The six label members give display captions for the user-defined fields, two of each
        /// kind: currency, date and string.
        /// </summary>
        [DataMember]
        public string UserDefinedCurrency1Label { get; set; }
        [DataMember]
        public string UserDefinedCurrency2Label { get; set; }
        [DataMember]
        public string UserDefinedDate1Label { get; set; }
        [DataMember]
        public string UserDefinedDate2Label { get; set; }
        [DataMember]
        public string UserDefinedString1Label { get; set; }
        [DataMember]
        public string UserDefinedString2Label { get; set; }
    }
}
