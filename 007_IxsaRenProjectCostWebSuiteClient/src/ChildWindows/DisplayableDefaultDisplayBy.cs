using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
    // Defines an enum for bindings to select a Default Display By (displayed to user)
    public enum DisplayableDefaultDisplayBy
    {
        /// <summary>
        /// Paired by name with an enum holding the same members in the same order.
        /// </summary>
        [Display(Description = "ID")]
        Id = 0,
        [Display(Description = "Description / Name")]
        Description = 1
    }
}
