/*
 * Asks for the record note of the transaction given by TransactionNumber.
 */
using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
    [DataContract(Namespace = WebSuiteNameSpace.Types2015)]
    public class GetRecordNoteRequest : Request
    {
        public GetRecordNoteRequest()
        {}

        [DataMember]
        public int TransactionNumber { get; set; }
    }
}
