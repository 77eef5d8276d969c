/*
 * Returns the updated expense transaction's number and linked transaction number, both read-only
 * after construction.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    public class UpdateExpenseTransactionResponse
    {
        /// <summary>
        /// The two ints share a type, so swapping the arguments compiles without error.
        /// </summary>
        public UpdateExpenseTransactionResponse(int transactionNumber, int linkedTransactionNumber)
        {
            TransactionNumber = transactionNumber;
            LinkedTransactionNumber = linkedTransactionNumber;
        }

        public int LinkedTransactionNumber { get; }

        public int TransactionNumber { get; }
    }
}
