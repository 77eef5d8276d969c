/*
 * Sends a time transaction to save, with company, user and a record note.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    public class SaveTimeTransactionRequest
    {
        public string CompanyId { get; set; }

        public RecordNote RecordNote { get; set; }

        public TimeTransaction Transaction { get; set; }

        public string UserId { get; set; }
    }
}
