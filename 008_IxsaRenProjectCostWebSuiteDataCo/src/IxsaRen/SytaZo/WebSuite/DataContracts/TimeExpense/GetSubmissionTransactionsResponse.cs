/*
 * Response holding SubmissionTransaction items; the data constructor stores the caller's
 * collection by reference without copying.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class GetSubmissionTransactionsResponse : Response
    {
        /// <summary>
        /// No list is created here, so SubmissionTransactions stays null in a message-only
        /// response.
        /// </summary>
        public GetSubmissionTransactionsResponse(string message)
            : base(message)
        {
        }

        public GetSubmissionTransactionsResponse(Collection<SubmissionTransaction> submissionTransactions)
        {
            this.SubmissionTransactions = submissionTransactions;
        }

        [DataMember]
        public Collection<SubmissionTransaction> SubmissionTransactions { get; set; }
    }
}
