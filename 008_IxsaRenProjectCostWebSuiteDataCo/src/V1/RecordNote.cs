/*
 * A note in the V1 contract with its timestamp, operation kind and text. Its implicit operators
 * carry those three members to and from V2.RecordNote and return null for null.
 */
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	public class RecordNote
	{
		[JsonProperty("NoteDateTime")]
		public DateTime NoteDateTime { get; set; }
		[JsonProperty("NoteOperation")]
		public NoteOperation NoteOperation { get; set; }
		[JsonProperty("NoteText")]
		public string NoteText { get; set; }

		#region Conversion Operators
		public static implicit operator V2.RecordNote(RecordNote v1)
		{
			return v1 == null ? null : new V2.RecordNote
			{
				NoteDateTime = v1.NoteDateTime,
				NoteOperation = v1.NoteOperation,
				NoteText = v1.NoteText
			};
		}

		public static implicit operator RecordNote(V2.RecordNote v2)
		{
			return v2 == null ? null : new RecordNote
			{
				NoteDateTime = v2.NoteDateTime,
				NoteOperation = v2.NoteOperation,
				NoteText = v2.NoteText
			};
		}
		#endregion
	}
}
