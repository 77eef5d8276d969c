/*
 * Request body for changing one transaction's attachments. It carries company and user ids, a
 * deleteAllAttachments flag and a list of per-attachment changes. If changedAttachments is absent
 * from the JSON, the property stays null.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
	using Newtonsoft.Json;

	public class ChangeAttachmentsRequest
	{
		[ JsonProperty( "changedAttachments" ) ]
		public ChangedAttachmentCollection ChangedAttachments { get; set; }

		[ JsonProperty( "companyId" ) ]
		public string CompanyId { get; set; }

		[ JsonProperty( "deleteAllAttachments" ) ]
		public bool DeleteAllAttachments { get; set; }

		[ JsonProperty( "transactionNumber" ) ]
		public int TransactionNumber { get; set; }

		[ JsonProperty( "userId" ) ]
		public string UserId { get; set; }
	}
}
