/*
 * Response carrying a record note together with the number of the transaction it belongs to.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetRecordNoteResponse : Response
    {
        public GetRecordNoteResponse(string message)
            : base(message)
        {
            // The message path yields an empty note and transaction number 0; the explicit zero
            // matches the int default.
            RecordNote = new RecordNote();
            TransactionNumber = 0;
        }

        public GetRecordNoteResponse(RecordNote recordNote, int transactionNumber)
        {
            RecordNote = recordNote;
            TransactionNumber = transactionNumber;
        }

        [DataMember]
        public RecordNote RecordNote { get; set; }
        
        [DataMember]
        public int TransactionNumber { get; set; }
    }
}
