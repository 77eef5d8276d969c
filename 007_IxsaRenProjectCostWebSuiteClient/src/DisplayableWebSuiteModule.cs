using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.Client
{
    // Defines an enum for bindings to select a WebSuite module (displayed to user)
    public enum DisplayableWebSuiteModule
    {
        /// <summary>
        /// Same members as the module enum in the ChildWindows namespace; the two are declared
        /// separately.
        /// </summary>
        [Display(Description = "Time & Expense")]
        TimeExpense = 0,
        [Display(Description = "Approval")]
        Approval = 1
    }
}
