/*
 * Returns the RecordNote together with a transactionNumber, which stays 0 when that key is absent.
 */
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class GetRecordNoteResponse
    {
        [JsonProperty("recordNote")]
        public RecordNote RecordNote { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }
    }
}
