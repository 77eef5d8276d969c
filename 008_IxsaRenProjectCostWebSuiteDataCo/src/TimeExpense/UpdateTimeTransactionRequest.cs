/*
 * Updates a time transaction, carrying changed attachments and a record note alongside company and
 * user.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    public class UpdateTimeTransactionRequest
    {
        public ChangedAttachmentCollection ChangedAttachments { get; set; }

        public string CompanyId { get; set; }

        public RecordNote RecordNote { get; set; }

        public TimeTransaction Transaction { get; set; }

        public string UserId { get; set; }
    }
}
