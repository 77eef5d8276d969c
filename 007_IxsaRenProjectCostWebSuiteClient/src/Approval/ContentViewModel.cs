/*
 * Two parallel enums for the approval screen's tabs and views; each tab lines up with a view of
 * matching name in the same position.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts;

namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{   
    public enum Tab
    {
        None,
        Approval,
        Invoice,
        Rejections,
        ReviewApproved
    }

    public enum ViewType
    {
        None,
        ApprovalView,
        InvoiceView,
        RejectionsView,
        ReviewApprovedView
    }
}
