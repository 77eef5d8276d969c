using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
    // Defines an enum for bindings to select a Default View Hierarchy By (displayed to user)
    public enum DisplayableDefaultViewHierarchyBy
    {
        /// <summary>
        /// The member names differ from the text shown to the user.
        /// </summary>
        [Display(Description = "Group / User")]
        User = 0,
        [Display(Description = "Project / Task")]
        Task = 1
    }
}
