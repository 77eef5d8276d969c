/*
 * Response carrying RejectedTransaction records; a message-only response gets an empty list, while
 * the data constructor keeps the passed collection reference, which may be null.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class GetRejectedTransactionsResponse : Response
    {
        public GetRejectedTransactionsResponse(string message)
            : base(message)
        {
            this.RejectedTransactions = new Collection<RejectedTransaction>();
        }

        /// <summary>
        /// No base call is written, so Response's parameterless constructor runs implicitly.
        /// </summary>
        public GetRejectedTransactionsResponse(Collection<RejectedTransaction> rejectedTransactions)
        {
            this.RejectedTransactions = rejectedTransactions;
        }

        [DataMember]
        public Collection<RejectedTransaction> RejectedTransactions { get; set; }
    }
}
