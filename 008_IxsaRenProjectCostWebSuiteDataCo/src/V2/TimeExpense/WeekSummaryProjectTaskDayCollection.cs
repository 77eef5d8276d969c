/*
 * Day cells that a WeekSummaryProjectTask holds under daySummary.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class WeekSummaryProjectTaskDayCollection : Collection<WeekSummaryProjectTaskDay>
    {
    }
}
