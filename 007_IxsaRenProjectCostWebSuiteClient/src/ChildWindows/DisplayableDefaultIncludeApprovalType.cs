using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
    // Defines an enum for bindings to select a Default Include Approval Type (displayed to user)
    public enum DisplayableDefaultIncludeApprovalType
    {
        /// <summary>
        /// Position and name must match the paired enum's members.
        /// </summary>
        [Display(Description = "All Transactions")]
        All = 0,
        [Display(Description = "Approved Transactions")]
        Approved = 1,
        [Display(Description = "Unapproved Transactions")]
        Unapproved = 2
    }
}
