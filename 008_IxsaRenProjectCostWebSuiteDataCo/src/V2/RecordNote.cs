/*
 * Holds one note entry: its text, its timestamp with time of day, and the operation recorded for
 * it.
 */
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class RecordNote
    {
        [JsonProperty("noteDateTime")]
        public DateTime NoteDateTime { get; set; }

        [JsonProperty("noteOperation")]
        public NoteOperation NoteOperation { get; set; }

        [JsonProperty("noteText")]
        public string NoteText { get; set; }
    }
}
