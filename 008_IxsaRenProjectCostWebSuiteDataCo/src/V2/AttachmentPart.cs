/*
 * JSON shape of one numbered part of an attachment, with checksum and data bytes and a lastPart
 * flag. Json.NET writes byte arrays as base64 strings, and a null array as null.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
	using Newtonsoft.Json;

	public class AttachmentPart
	{
		[ JsonProperty( "checksum" ) ]
		public byte[] Checksum { get; set; }

		[ JsonProperty( "data" ) ]
		public byte[] Data { get; set; }

		[ JsonProperty( "lastPart" ) ]
		public bool LastPart { get; set; }

		[ JsonProperty( "number" ) ]
		public int Number { get; set; }

		[ JsonProperty( "partNumber" ) ]
		public int PartNumber { get; set; }

		[ JsonProperty( "transactionNumber" ) ]
		public int TransactionNumber { get; set; }
	}
}
