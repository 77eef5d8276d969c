/*
 * Holds per-company settings for a user: approval and security permissions, feature switches,
 * product version, report server address and labels for the six user-defined fields.
 */
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    public class UserCompany
    {
        public bool ApprovalAllowed { get; set; }

        public bool ApprovalInvoiceAllowed { get; set; }

        public bool ApprovalTimeAmountsEditable { get; set; }

        public bool ApprovalTimeBillingAmountsViewable { get; set; }

        public bool ApprovalTimeCostAmountsViewable { get; set; }

        public string CompanyId { get; set; }

        public string CompanyName { get; set; }

        public bool EmailForRejectedTransaction { get; set; }

        public bool HasProjectSecurityFunction { get; set; }

        public bool HasUserSecurityFunction { get; set; }

        public bool IsDefaultCompany { get; set; }

        /// <summary>
        /// ProductVersion and SrsReportManagerUrl use System.Version and System.Uri, so serialized
        /// values must parse into those types.
        /// </summary>
        public Version ProductVersion { get; set; }

        public bool ProjectSecurityEnabled { get; set; }

        public bool ReasonCodeRequired { get; set; }

        public Uri SrsReportManagerUrl { get; set; }

        public bool StoredProceduresRenamed { get; set; }

        public bool SubmissionsEnabled { get; set; }

        /// <summary>
        /// These labels pair with the user-defined fields on the time and expense transactions.
        /// </summary>
        public string UserDefinedCurrency1Label { get; set; }

        public string UserDefinedCurrency2Label { get; set; }

        public string UserDefinedDate1Label { get; set; }

        public string UserDefinedDate2Label { get; set; }

        public string UserDefinedString1Label { get; set; }

        public string UserDefinedString2Label { get; set; }
    }
}
