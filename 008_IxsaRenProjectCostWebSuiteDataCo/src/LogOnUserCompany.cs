using System.Runtime.Serialization;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	/// <summary>
	/// Represents a LogOn user company.
	/// </summary>
	[DataContract(Namespace = "http://contracts.example/WebSuite/Types/2015/02")]
	public class LogOnUserCompany
	{
		/// <summary>
		/// Gets or sets a value indicating whether the approval is allowed.
		/// </summary>
		/// <value>
		/// <c>true</c> if the approval is allowed; otherwise, <c>false</c>.
		/// </value>
		[DataMember]
		public bool ApprovalAllowed { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the approval invoice is allowed.
		/// </summary>
		/// <value>
		/// <c>true</c> if the approval invoice is allowed; otherwise, <c>false</c>.
		/// </value>
		[DataMember]
		public bool ApprovalInvoiceAllowed { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether approval time amounts are editable.
		/// </summary>
		/// <value>
		/// <c>true</c> if approval time amounts are editable; otherwise, <c>false</c>.
		/// </value>
		[DataMember]
		public bool ApprovalTimeAmountsEditable { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether approval time billing amounts are viewable.
		/// </summary>
		/// <value>
		/// <c>true</c> if approval time billing amounts are viewable; otherwise, <c>false</c>.
		/// </value>
		[DataMember]
		public bool ApprovalTimeBillingAmountsViewable { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether approval time cost amounts are viewable.
		/// </summary>
		/// <value>
		/// <c>true</c> if approval time cost amounts are viewable; otherwise, <c>false</c>.
		/// </value>
		[DataMember]
		public bool ApprovalTimeCostAmountsViewable { get; set; }

		/// <summary>
		/// Gets or sets the company id.
		/// </summary>
		/// <value>The company id.</value>
		[DataMember]
		public string CompanyId { get; set; }

		/// <summary>
		/// Gets or sets the name of the company.
		/// </summary>
		/// <value>The name of the company.</value>
		[DataMember]
		public string CompanyName { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the user has users to emulate.
		/// </summary>
		/// <value>
		/// <c>true</c> if [has emulate users]; otherwise, <c>false</c>.
		/// </value>
		[DataMember]
		public bool HasEmulateUsers { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="LogOnUserCompany"/> class.
		/// </summary>
		public LogOnUserCompany()
		{
			// Both strings start empty rather than null; the approval and emulation flags default
			// to false, so a company whose rights are never set grants none of them.
			CompanyId = string.Empty;
			CompanyName = string.Empty;
		}
	}
}
