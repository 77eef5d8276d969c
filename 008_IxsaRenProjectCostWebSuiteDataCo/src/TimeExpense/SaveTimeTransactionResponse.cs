/*
 * Returns only the number of the saved time transaction, which is read-only after construction.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    public class SaveTimeTransactionResponse
    {
        public SaveTimeTransactionResponse(int transactionNumber)
        {
            TransactionNumber = transactionNumber;
        }

        public int TransactionNumber { get; }
    }
}
