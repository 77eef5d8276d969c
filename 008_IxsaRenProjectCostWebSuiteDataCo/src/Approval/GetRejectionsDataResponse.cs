/*
 * Holds the summary transactions and pay groups returned for rejections, set once by the
 * constructor.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
    public class GetRejectionsDataResponse
    {
        /// <summary>
        /// A null collection is stored as null, since nothing is checked.
        /// </summary>
        public GetRejectionsDataResponse(
            Collection<SummaryTransaction> summaryTransactions,
            Collection<PayGroup> payGroups)
        {
            PayGroups = payGroups;
            SummaryTransactions = summaryTransactions;
        }

        public Collection<PayGroup> PayGroups { get; }

        public Collection<SummaryTransaction> SummaryTransactions { get; }
    }
}
