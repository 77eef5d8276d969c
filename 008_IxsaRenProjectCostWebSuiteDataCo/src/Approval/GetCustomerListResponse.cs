/*
 * The reply that carries the approval customer list along with the summary transactions and pay
 * groups. The message constructor passes the text to the Response base and assigns none of the
 * three collections, so they stay null. The other constructor stores the given references as
 * passed, with no copy and no null check.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
    [DataContract( Namespace = "http://projectcost.net/WebSuite/Types/2015/02/Approval" )]
    public class GetCustomerListResponse : Response
    {
        public GetCustomerListResponse( string message )
            : base( message )
        {
        }

        /// <summary>
        /// Arguments come in the order customers, summary transactions, pay groups, which differs
        /// from the order of the properties below.
        /// </summary>
        public GetCustomerListResponse( Collection<Customer> customerList, Collection<Transaction> summaryTransactions, Collection<PayGroup> payGroups )
        {
            CustomerList = customerList;
            PayGroups = payGroups;
            SummaryTransactions = summaryTransactions;
        }

        [DataMember]
        public Collection<Customer> CustomerList
        {
            get;
            set;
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
