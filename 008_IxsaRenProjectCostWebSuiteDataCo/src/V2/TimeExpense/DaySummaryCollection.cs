/*
 * An ordered, index-accessible list of DaySummary items with no added behavior.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class DaySummaryCollection : System.Collections.ObjectModel.Collection<DaySummary>
    {
    }
}
