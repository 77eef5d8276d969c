/*
 * Returns only the updated time transaction's number, which is read-only after construction.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    public class UpdateTimeTransactionResponse
    {
        public UpdateTimeTransactionResponse(int transactionNumber)
        {
            TransactionNumber = transactionNumber;
        }

        public int TransactionNumber { get; }
    }
}
