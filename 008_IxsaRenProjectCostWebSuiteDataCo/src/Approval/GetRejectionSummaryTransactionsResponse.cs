/*
 * The reply that carries the rejection summary transactions and the pay groups. Unlike
 * GetHierarchyResponse, its message constructor leaves both collections null, so readers must
 * allow for null. The other constructor keeps the passed references as they are.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
    [DataContract( Namespace = "http://projectcost.net/WebSuite/Types/2015/02/Approval" )]
    public class GetRejectionSummaryTransactionsResponse : Response
    {
        public GetRejectionSummaryTransactionsResponse( string message )
            : base( message )
        {
        }

        public GetRejectionSummaryTransactionsResponse( Collection<Transaction> summaryTransactions, Collection<PayGroup> payGroups )
        {
            PayGroups = payGroups;
            SummaryTransactions = summaryTransactions;
        }

        [DataMember]
        public Collection<PayGroup> PayGroups
        {
            get;
            set;
        }

        [DataMember]
        public Collection<Transaction> SummaryTransactions
        {
            get;
            set;
        }
    }
}
