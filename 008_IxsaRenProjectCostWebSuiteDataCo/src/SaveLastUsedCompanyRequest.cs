using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	/// <summary>
	/// Represents a request to save the last used company.
	/// </summary>
	[DataContract(Namespace = "http://contracts.example/WebSuite/Types/2015/02")]
	public class SaveLastUsedCompanyRequest : Request
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SaveLastUsedCompanyRequest"/> class.
		/// </summary>
		public SaveLastUsedCompanyRequest()
			: base()
		{
			// CompanyId starts as an empty string rather than null, so an unset request still
			// serializes a non-null id.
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
