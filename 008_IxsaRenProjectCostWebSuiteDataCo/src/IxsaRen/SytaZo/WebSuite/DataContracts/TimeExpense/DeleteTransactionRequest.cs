/*
 * Request payload that names one transaction by number and carries a reason code, a free-text note
 * and a message number alongside it.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class DeleteTransactionRequest : Request
    {
        public DeleteTransactionRequest()
            : base()
        {
        }

        [DataMember]
        public string ReasonCodeId { get; set; }

        [DataMember]
        public string ReasonNote { get; set; }

        /// <summary>
        /// Plain int, so a sender that leaves it out yields 0 on the receiving side.
        /// </summary>
        [DataMember]
        public int RespondToMessageNumber { get; set; }

        [DataMember]
        public int TransactionNumber { get; set; }
    }
}
