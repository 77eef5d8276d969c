namespace IxsaRen.ProjectCost.WebSuite.Web
{
    using System;

    /// <summary>
    /// Enum UserDefaultTypeApproval
    /// </summary>
    public enum UserDefaultTypeApproval
    {
        /// <summary>
        /// The default approve by type
        /// </summary>
        DefaultApproveBy,

        /// <summary>
        /// Include transaction type
        /// </summary>
        DefaultIncludeTransactionType,

        /// <summary>
        /// The default view
        /// </summary>
        DefaultView,

        /// <summary>
        /// The default view hierarchy by
        /// </summary>
        DefaultViewHierarchyBy,

        /// <summary>
        /// The default view rejection by
        /// </summary>
        DefaultViewRejectionBy,

        /// <summary>
        /// The default include rejection type
        /// </summary>
        DefaultIncludeRejectionType,

        /// <summary>
        /// The default include approval type
        /// </summary>
        DefaultIncludeApprovalType,
        /// <summary>
        /// Displays the originating
        /// </summary>
        DisplayOriginating,
        /// <summary>
        /// Displays the vendor invoice number
        /// </summary>
        DisplayVendorInvoiceNumber
    }
}
