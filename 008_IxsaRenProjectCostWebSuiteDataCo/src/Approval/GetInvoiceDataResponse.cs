/*
 * Bundles the customers, summary transactions and pay groups returned for invoice approval, and
 * the constructor stores each argument as given in get-only properties.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
    public class GetInvoiceDataResponse
    {
        /// <summary>
        /// Arguments go in as customers, transactions, then pay groups, and no null checks are
        /// made.
        /// </summary>
        public GetInvoiceDataResponse(
            Collection<Customer> customerList,
            Collection<SummaryTransaction> summaryTransactions,
            Collection<PayGroup> payGroups)
        {
            CustomerList = customerList;
            PayGroups = payGroups;
            SummaryTransactions = summaryTransactions;
        }

        public Collection<Customer> CustomerList { get; }

        public Collection<PayGroup> PayGroups { get; }

        public Collection<SummaryTransaction> SummaryTransactions { get; }
    }
}
