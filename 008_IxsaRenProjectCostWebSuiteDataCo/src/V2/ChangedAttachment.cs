/*
 * One attachment change: its number, an AttachmentChangeType, and a name and comment. Json.NET
 * writes the enum as a number unless configured otherwise.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
	using Newtonsoft.Json;

	public class ChangedAttachment
	{
		[ JsonProperty( "attachmentNumber" ) ]
		public int AttachmentNumber { get; set; }

		[ JsonProperty( "changeType" ) ]
		public AttachmentChangeType ChangeType { get; set; }

		[ JsonProperty( "comment" ) ]
		public string Comment { get; set; }

		[ JsonProperty( "name" ) ]
		public string Name { get; set; }
	}
}
