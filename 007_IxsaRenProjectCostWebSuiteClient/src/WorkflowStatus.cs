using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    public enum WorkflowStatus
    {
        /// <summary>
        /// NotSet is zero, so it is the default status of any unset WorkflowStatus value.
        /// </summary>
        NotSet,
        Submitted,
        Rejected,
        Resubmitted,
        Approved,
        NotRequired,
        Completed
    }
}
