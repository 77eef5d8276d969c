/*
 * JSON shape of an attachment record. Json.NET maps each property to the name in its attribute, so
 * renaming a C# property keeps the wire format but editing an attribute changes it.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
	using Newtonsoft.Json;

	public class Attachment
	{
		[ JsonProperty( "comment" ) ]
		public string Comment { get; set; }

		[ JsonProperty( "fileType" ) ]
		public string FileType { get; set; }

		[ JsonProperty( "name" ) ]
		public string Name { get; set; }

		[ JsonProperty( "number" ) ]
		public int Number { get; set; }

		[ JsonProperty( "size" ) ]
		public int Size { get; set; }

		[ JsonProperty( "transactionNumber" ) ]
		public int TransactionNumber { get; set; }
	}
}
