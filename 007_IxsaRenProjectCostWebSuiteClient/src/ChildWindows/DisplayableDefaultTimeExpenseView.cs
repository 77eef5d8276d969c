/*
 * Lists the view choices for the Time & Expense module, each with a Display description that
 * DisplayableEnumCollection reads as the label users see, in place of the member name.
 */
using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.Client.ChildWindows
{
    public enum DisplayableDefaultTimeExpenseView
    {
        [Display(Description = "Month")]
        Month = 0,
        [Display(Description = "Week")]
        Week = 1,
        [Display(Description = "Day")]
        Day = 2,
        [Display(Description = "Time")]
        Time = 3,
        [Display(Description = "Expense")]
        Expense = 4,
        [Display(Description = "Submit")]
        Submit = 5,
        /// <summary>
        /// The label differs from the member name, but DisplayableEnumCollection pairs enums by
        /// member name, so any enum paired with this one must also name this member Rejections.
        /// </summary>
        [Display(Description = "Exceptions")]
        Rejections = 6,
        [Display(Description = "Statements")]
        Statements = 7,
        [Display(Description = "Reports")]
        Reports = 8
    }
}
