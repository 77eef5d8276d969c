/*
 * List of recent project tasks, each one without day data.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class WeekSummaryRecentProjectTaskCollection : Collection<WeekSummaryRecentProjectTask>
    {
    }
}
