/*
 * Returns the saved expense transaction's number, its linked transaction number and whether
 * statement transactions exist, all fixed by the constructor.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    public class SaveExpenseTransactionResponse
    {
        /// <summary>
        /// Both numbers are ints, so passing them in swapped order still compiles.
        /// </summary>
        public SaveExpenseTransactionResponse(int transactionNumber, int linkedTransactionNumber, bool hasStatementTransactions)
        {
            TransactionNumber = transactionNumber;
            LinkedTransactionNumber = linkedTransactionNumber;
            HasStatementTransactions = hasStatementTransactions;
        }

        public bool HasStatementTransactions { get; }

        public int LinkedTransactionNumber { get; }

        public int TransactionNumber { get; }
    }
}
