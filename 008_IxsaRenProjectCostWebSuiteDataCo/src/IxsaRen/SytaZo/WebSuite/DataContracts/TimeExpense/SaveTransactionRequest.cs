/*
 * Request carrying one Transaction to save, together with its changed attachments and a
 * UseDefaultValues flag.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://sytazo.example/WebSuite/Types/2015/02/TimeExpense")]
    public class SaveTransactionRequest : Request
    {
        public SaveTransactionRequest()
            : base()
        {
        }

        /// <summary>
        /// The constructor creates neither this nor Transaction, so both are null until set.
        /// </summary>
        [DataMember]
        public ChangedAttachmentCollection ChangedAttachments { get; set; }

        [DataMember]
        public Transaction Transaction { get; set; }

        [DataMember]
        public bool UseDefaultValues { get; set; }
    }
}
