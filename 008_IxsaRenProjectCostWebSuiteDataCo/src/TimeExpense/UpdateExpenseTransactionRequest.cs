/*
 * Updates an expense transaction, carrying changed attachments and a record note alongside company
 * and user.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    public class UpdateExpenseTransactionRequest
    {
        public ChangedAttachmentCollection ChangedAttachments { get; set; }

        public string CompanyId { get; set; }

        public RecordNote RecordNote { get; set; }

        public ExpenseTransaction Transaction { get; set; }

        public string UserId { get; set; }
    }
}
