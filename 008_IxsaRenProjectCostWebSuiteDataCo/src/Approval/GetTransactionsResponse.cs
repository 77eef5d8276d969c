/*
 * The reply that holds a list of approval transactions. When it is built from a message, it
 * assigns no list and Transactions stays null. When it is built from a collection, it keeps that
 * reference as is.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
    [DataContract( Namespace = "http://projectcost.net/WebSuite/Types/2015/02/Approval" )]
    public class GetTransactionsResponse : Response
    {
        public GetTransactionsResponse( string message )
            : base( message )
        {
        }

        public GetTransactionsResponse( Collection<Transaction> transactions )
        {
            Transactions = transactions;
        }

        [DataMember]
        public Collection<Transaction> Transactions
        {
            get;
            set;
        }
    }
}
