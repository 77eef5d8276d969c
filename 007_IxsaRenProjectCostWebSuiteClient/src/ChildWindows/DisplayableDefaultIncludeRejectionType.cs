using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
    // Defines an enum for bindings to select a Default Include Rejection Type (displayed to user)
    public enum DisplayableDefaultIncludeRejectionType
    {
        /// <summary>
        /// Position and name must match the paired enum's members.
        /// </summary>
        [Display(Description = "Resubmitted Transactions")]
        Resubmitted = 0,
        [Display(Description = "Rejected Transactions")]
        Rejected = 1,
        [Display(Description = "All Transactions")]
        All = 2
    }
}
