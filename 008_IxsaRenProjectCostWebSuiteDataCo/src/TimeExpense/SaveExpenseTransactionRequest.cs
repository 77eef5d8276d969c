/*
 * Sends an expense transaction to save, with company, user and a record note.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    public class SaveExpenseTransactionRequest
    {
        public string CompanyId { get; set; }

        public RecordNote RecordNote { get; set; }

        public ExpenseTransaction Transaction { get; set; }

        public string UserId { get; set; }
    }
}
