/*
 * Three-step summary of how much of a set of items is approved, from none to all.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.DataContracts.Approval;

namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
    public enum ApprovedState
    {
        NoneApproved,
        SomeApproved,
        AllApproved
    }
}
