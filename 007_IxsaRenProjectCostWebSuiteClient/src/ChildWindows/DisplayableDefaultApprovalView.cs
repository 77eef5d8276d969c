using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
    // Defines an enum for bindings to select a Default Approval View (displayed to user)
    public enum DisplayableDefaultApprovalView
    {
        /// <summary>
        /// Display descriptions are the text shown in option lists, and members are listed in
        /// declaration order.
        /// </summary>
        [Display(Description = "Approval")]
        Approval = 0,
        [Display(Description = "Invoice")]
        Invoice = 1,
        /// <summary>
        /// The member name differs from the text shown to the user.
        /// </summary>
        [Display(Description = "Exceptions")]
        Rejections = 2,
        [Display(Description = "Review Approved")]
        ReviewApproved = 3
    }
}
