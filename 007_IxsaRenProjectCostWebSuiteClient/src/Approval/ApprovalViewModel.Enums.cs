/*
 * Option sets for the approval view: which approval states, rejection states and transaction kinds
 * to include, whether a reason is required, how the hierarchy is grouped, and which side (cost,
 * billing or both) an approval applies to.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.Approval;

namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
    public enum IncludeApprovalType
    {
        /// <summary>
        /// Members number from zero in declaration order, so All is the default value and
        /// reordering changes every stored integer.
        /// </summary>
        All,
        Approved,
        Unapproved
    }

    public enum IncludeRejectionSelection
    {
        None,
        Resubmitted,
        Rejected,
        All
    }

    public enum ReasonRequirementState
    {
        None,
        Optional,
        Required
    }

    public enum IncludeTransactionType
    {
        All,
        Time,
        Expense
    }

    public enum ViewHierarchyBy
    {
        None,
        Task,
        User
    }

    public enum ViewRejectionSelection
    {
        None,
        Mine,
        All
    }

    public enum ApproveType
    {
        Both,
        Cost,
        Billing
    }
}
