/*
 * Project-task rows that each WeekSummaryCompany holds under projectTaskSummaries.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class WeekSummaryProjectTaskCollection : Collection<WeekSummaryProjectTask>
    {
    }
}
