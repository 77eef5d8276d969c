using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
    // Defines an enum for bindings to select a Default Include Transaction Type (displayed to user)
    public enum DisplayableDefaultIncludeTransactionType
    {
        /// <summary>
        /// Position and name must match the paired enum's members.
        /// </summary>
        [Display(Description = "All Transactions")]
        All = 0,
        [Display(Description = "Time Transactions")]
        Time = 1,
        [Display(Description = "Expense Transactions")]
        Expense = 2
    }
}
