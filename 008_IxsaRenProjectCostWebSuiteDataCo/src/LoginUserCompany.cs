/*
 * One company the logged-in user belongs to, with the user's approval and security rights there
 * and the company's own settings. It largely mirrors the members of Company.
 */
using System;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class LoginUserCompany
    {
        public LoginUserCompany()
        {
            // Only the two identifying strings start empty. The six user-defined labels and
            // SrsReportManagerUrl start null, unlike in Company, where every label starts empty.
            CompanyId = String.Empty;
            CompanyName = String.Empty;
        }

        [DataMember]
        public bool ApprovalAllowed { get; set; }

        [DataMember]
        public bool ApprovalInvoiceAllowed { get; set; }
        [DataMember]
        public bool ApprovalTimeAmountsEditable { get; set; }
        [DataMember]
        public bool ApprovalTimeBillingAmountsViewable { get; set; }
        [DataMember]
        public bool ApprovalTimeCostAmountsViewable { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        /// <summary>
        /// The three Has flags report whether the user holds the emulate-users, project security
        /// and user security functions in this company.
        /// </summary>
        [DataMember]
        public bool HasEmulateUsers { get; set; }
        [DataMember]
        public bool HasProjectSecurityFunction { get; set; }
        [DataMember]
        public bool HasUserSecurityFunction { get; set; }
        [DataMember]
        public bool IsDefaultCompany { get; set; }
        [DataMember]
        public bool ProjectSecurityEnabled { get; set; }
        [DataMember]
        public bool ReasonCodeRequired { get; set; }
        [DataMember]
        public Uri SrsReportManagerUrl { get; set; }
        [DataMember]
        public bool SubmissionsEnabled { get; set; }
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
