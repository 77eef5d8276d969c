/*
 * Reports the number of a saved transaction, a linked transaction number and a
 * HasStatementTransactions flag; no constructor sets the flag, so it stays false unless assigned.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class SaveTransactionResponse : Response
    {
        public SaveTransactionResponse(string message)
            : base(message)
        {
            this.LinkedTransactionNumber = 0;
            this.TransactionNumber = 0;
        }

        public SaveTransactionResponse(int transactionNumber)
            : base()
        {
            this.LinkedTransactionNumber = 0;
            this.TransactionNumber = transactionNumber;
        }

        /// <summary>
        /// Runs the single-number constructor first, which writes 0 to LinkedTransactionNumber,
        /// then overwrites it: (42, 43) ends with TransactionNumber 42 and LinkedTransactionNumber
        /// 43.
        /// </summary>
        public SaveTransactionResponse(int transactionNumber, int linkedTransactionNumber)
            : this(transactionNumber)
        {
            this.LinkedTransactionNumber = linkedTransactionNumber;
        }

        [DataMember]
        public bool HasStatementTransactions { get; set; }

        [DataMember]
        public int LinkedTransactionNumber { get; set; }

        [DataMember]
        public int TransactionNumber { get; set; }
    }
}
