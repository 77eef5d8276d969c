/*
 * A request for approval transactions that carries a GetTransactionBy selector and a ParentNumber.
 * Nothing here checks that the two fit together, and both read as zero when left unset.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
    [DataContract( Namespace = "http://projectcost.net/WebSuite/Types/2015/02/Approval" )]
    public class GetTransactionsRequest : Request
    {
        public GetTransactionsRequest()
        {
        }

        [DataMember]
        public GetTransactionBy GetTransactionBy
        {
            get;
            set;
        }

        [DataMember]
        public int ParentNumber
        {
            get;
            set;
        }
    }
}
