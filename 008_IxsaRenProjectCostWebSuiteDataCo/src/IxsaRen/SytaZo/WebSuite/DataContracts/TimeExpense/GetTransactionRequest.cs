/*
 * Request naming one transaction by its int TransactionNumber; left unset, the number is sent as
 * 0.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class GetTransactionRequest : Request
    {
        public GetTransactionRequest()
            : base()
        {
        }

        [DataMember]
        public int TransactionNumber { get; set; }
    }
}
