using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
    // Defines an enum for bindings to select a Default Approve By (displayed to user)
    public enum DisplayableDefaultApproveBy
    {
        /// <summary>
        /// Listed in declaration order, so Cost &amp; Billing comes first.
        /// </summary>
        [Display(Description = "Cost & Billing")]
        Both = 0,
        [Display(Description = "Cost Only")]
        Cost = 1,
        [Display(Description = "Billing Only")]
        Billing = 2
    }
}
