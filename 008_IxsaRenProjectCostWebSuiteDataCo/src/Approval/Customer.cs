/*
 * A customer entry in the approval contract, with its id, name and number, as returned in the
 * GetCustomerListResponse list. The two-argument constructor leaves CustomerNumber at zero, and
 * the parameterless one leaves all three members unset.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.Approval
{
    [DataContract( Namespace = "http://projectcost.net/WebSuite/Types/2015/02/Approval" )]
    public class Customer
    {
        public Customer()
        {
        }

        public Customer( string customerId, string customerName )
        {
            CustomerId = customerId;
            CustomerName = customerName;
        }

        [DataMember]
        public string CustomerId
        {
            get;
            set;
        }

        [DataMember]
        public string CustomerName
        {
            get;
            set;
        }

        [DataMember]
        public int CustomerNumber
        {
            get;
            set;
        }
    }
}
