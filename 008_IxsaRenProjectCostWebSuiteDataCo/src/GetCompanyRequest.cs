using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	/// <summary>
	/// GetCompanyRequest
	/// </summary>
	[DataContract(Namespace = "http://contracts.example/WebSuite/Types/2015/02")]
	public class GetCompanyRequest : Request
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GetCompanyRequest"/> class.
		/// </summary>
		public GetCompanyRequest()
			: base()
		{
			// CompanyId starts as an empty string rather than null, so a request sent without
			// setting it still carries a non-null id.
			CompanyId = string.Empty;
		}

		/// <summary>
		/// Gets or sets the company id.
		/// </summary>
		/// <value>The company id.</value>
		[DataMember]
		public string CompanyId { get; set; }
	}
}
