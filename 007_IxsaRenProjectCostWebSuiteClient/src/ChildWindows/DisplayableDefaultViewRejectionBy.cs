using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
    // Defines an enum for bindings to select a Default View Rejection By (displayed to user)
    public enum DisplayableDefaultViewRejectionBy
    {
        /// <summary>
        /// Position and name must match the paired enum's members.
        /// </summary>
        [Display(Description = "My Exceptions")]
        Mine = 0,
        [Display(Description = "All Exceptions")]
        All = 1
    }
}
