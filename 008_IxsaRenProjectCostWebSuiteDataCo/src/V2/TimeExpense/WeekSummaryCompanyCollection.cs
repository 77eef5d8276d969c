/*
 * Outer list of the week summary, which nests company, then project task, then day.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class WeekSummaryCompanyCollection : Collection<WeekSummaryCompany>
    {
    }
}
