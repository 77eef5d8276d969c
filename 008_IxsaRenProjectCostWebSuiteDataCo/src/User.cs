/*
 * Serializes a user's profile: identity and company, current period dates, available pay codes,
 * credit cards and purchase taxes, default sub cost categories, and flags controlling which
 * amounts are viewable or editable and whether negative, time or expense entries are allowed. The
 * constructor gives every collection a non-null value, the Has flags start false and the period
 * dates at DateTime.MinValue.
 */
#region Using

using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class User
	{
		/// <summary>
		/// DataContractSerializer does not run this constructor, so after deserialization a member
		/// absent from the message comes back null or zero rather than with these starting values.
		/// </summary>
		public User()
		{
			CreditCards = new Collection<CreditCard>();
			// Both default sub cost categories start at 1, not zero; as Int16 they hold only
			// -32768 to 32767.
			DefaultExpenseSubCostCategory = 1;
			DefaultTimeSubCostCategory = 1;
			EmailAddress = string.Empty;
			ExpensePayCodes = new Collection<PayCode>();
			PayGroupId = string.Empty;
			// The custom collection type makes each tax serialize under the PurchaseTax element
			// name.
			PurchaseTaxes = new PurchaseTaxCollection();
			RateTypeId = string.Empty;
			TimePayCodes = new Collection<PayCode>();
			UserId = string.Empty;
			UserName = string.Empty;
		}

		/// <summary>
		/// The only string member the constructor leaves null.
		/// </summary>
		[DataMember]
		public string CompanyId { get; set; }

		[DataMember]
		public Collection<CreditCard> CreditCards { get; set; }

		[DataMember]
		public DateTime CurrentPeriodBegin { get; set; }

		[DataMember]
		public DateTime CurrentPeriodEnd { get; set; }

		[DataMember]
		public Int16 DefaultExpenseSubCostCategory { get; set; }

		[DataMember]
		public Int16 DefaultTimeSubCostCategory { get; set; }

		[DataMember]
		public string EmailAddress { get; set; }

		[DataMember]
		public bool ExpenseAllowed { get; set; }

		[DataMember]
		public bool ExpenseAmountsEditable { get; set; }

		[DataMember]
		public CostCategory ExpenseCostCategory { get; set; }

		[DataMember]
		public Collection<PayCode> ExpensePayCodes { get; set; }

		[DataMember]
		public bool HasMultipleCompanyAccess { get; set; }

		[DataMember]
		public bool HasRejectedTransactions { get; set; }

		[DataMember]
		public bool HasStatementTransactions { get; set; }

		[DataMember]
		public bool HasUnsubmittedTransactions { get; set; }

		[DataMember]
		public bool NegativeExpenseAllowed { get; set; }

		[DataMember]
		public bool NegativeTimeAllowed { get; set; }

		[DataMember]
		public string PayGroupId { get; set; }

		[DataMember]
		public PurchaseTaxCollection PurchaseTaxes { get; set; }

		[DataMember]
		public string RateTypeId { get; set; }

		[DataMember]
		public bool TimeBillingAmountsEditable { get; set; }

		[DataMember]
		public bool TimeCostAmountsEditable { get; set; }

		[DataMember]
		public bool TimeCostAmountsViewable { get; set; }

		[DataMember]
		public CostCategory TimeCostCategory { get; set; }

		[DataMember]
		public bool TimeExpenseBillingAmountsViewable { get; set; }

		[DataMember]
		public Collection<PayCode> TimePayCodes { get; set; }

		[DataMember]
		public string UserId { get; set; }

		[DataMember]
		public string UserName { get; set; }
	}
}
