/*
 * An ordered, index-accessible list of DaySummaryTransaction rows with no added behavior.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense
{
    public class DaySummaryTransactionCollection : System.Collections.ObjectModel.Collection<DaySummaryTransaction>
    {
    }
}
