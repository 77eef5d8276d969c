/*
 * Serializes a timestamped note text with the operation to apply to it; the constructor sets the
 * operation to NoteOperation.None and the text to empty, leaving NoteDateTime at
 * DateTime.MinValue.
 */
#region Using

using System;
using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class RecordNote
	{
		public RecordNote()
		{
			NoteOperation = NoteOperation.None;
			NoteText = string.Empty;
		}

		[DataMember]
		public DateTime NoteDateTime { get; set; }

		[DataMember]
		public NoteOperation NoteOperation { get; set; }

		[DataMember]
		public string NoteText { get; set; }
	}
}
