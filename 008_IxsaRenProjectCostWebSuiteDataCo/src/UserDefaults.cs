/*
 * Serializes a user's saved preferences: a default company, display mode and starting module, plus
 * two nested groups of settings, one for approval views and one for time and expense entry. The
 * constructor creates both nested objects and selects the TimeExpense module, so a new instance
 * never has a null group, while DefaultDisplayBy keeps its enum default.
 */
#region Using

using System.Runtime.Serialization;
using IxsaRen.ProjectCost.WebSuite.DataContracts.Approval;
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;
using DefaultView = IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.DefaultView;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts
{
	[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
	public class UserDefaults
	{
		public UserDefaults()
		{
			ApprovalDefaults = new ApprovalClass();
			TimeExpenseDefaults = new TimeExpenseClass();
			DefaultCompany = string.Empty;
			DefaultWebSuiteModule = WebSuiteModule.TimeExpense;
		}

		[DataMember]
		public ApprovalClass ApprovalDefaults { get; set; }

		[DataMember]
		public string DefaultCompany { get; set; }

		[DataMember]
		public DefaultDisplayBy DefaultDisplayBy { get; set; }

		[DataMember]
		public WebSuiteModule DefaultWebSuiteModule { get; set; }

		[DataMember]
		public TimeExpenseClass TimeExpenseDefaults { get; set; }

		/// <summary>
		/// With no explicit constructor, every member starts at its default: the enum members at
		/// the value zero and both display flags false.
		/// </summary>
		[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
		public class ApprovalClass
		{
			[DataMember]
			public DefaultApproveBy DefaultApproveBy { get; set; }

			[DataMember]
			public DefaultIncludeApprovalType DefaultIncludeApprovalType { get; set; }

			[DataMember]
			public DefaultIncludeRejectionType DefaultIncludeRejectionType { get; set; }

			[DataMember]
			public DefaultIncludeTransactionType DefaultIncludeTransactionType { get; set; }

			/// <summary>
			/// Written in full because this file aliases the bare name DefaultView to the
			/// TimeExpense type, and the Approval namespace defines its own DefaultView.
			/// </summary>
			[DataMember]
			public IxsaRen.ProjectCost.WebSuite.DataContracts.Approval.DefaultView DefaultView { get; set; }

			[DataMember]
			public HierarchyType DefaultViewHierarchyBy { get; set; }

			[DataMember]
			public DefaultViewRejectionBy DefaultViewRejectionBy { get; set; }

			[DataMember]
			public bool DisplayOriginating { get; set; }

			[DataMember]
			public bool DisplayVendorInvoiceNumber { get; set; }
		}

		/// <summary>
		/// The SaveAndNew members are independent booleans, all false on a new instance, since the
		/// empty constructor sets nothing.
		/// </summary>
		[DataContract(Namespace = "http://tracking.example/WebSuite/Types/2015/02")]
		public class TimeExpenseClass
		{
			public TimeExpenseClass()
			{
			}

			[DataMember]
			public StartOfWeek DefaultStartOfWeek { get; set; }

			[DataMember]
			public bool DefaultSubmitShowBillingDescription { get; set; }

			/// <summary>
			/// The bare name resolves to the TimeExpense DefaultView through the file's alias,
			/// unlike ApprovalClass.DefaultView.
			/// </summary>
			[DataMember]
			public DefaultView DefaultView { get; set; }

			[DataMember]
			public bool SaveAndNewBillingDescription { get; set; }

			[DataMember]
			public bool SaveAndNewCreditCard { get; set; }

			[DataMember]
			public bool SaveAndNewCurrency { get; set; }

			[DataMember]
			public bool SaveAndNewPayCode { get; set; }

			[DataMember]
			public bool SaveAndNewProject { get; set; }

			[DataMember]
			public bool SaveAndNewPurchaseTax { get; set; }

			[DataMember]
			public bool SaveAndNewSubCostCategory { get; set; }

			[DataMember]
			public bool SaveAndNewTask { get; set; }

			[DataMember]
			public bool SaveAndNewTransactionDescription { get; set; }

			[DataMember]
			public bool SaveAndNewUserDefinedCurrency1 { get; set; }

			[DataMember]
			public bool SaveAndNewUserDefinedCurrency2 { get; set; }

			[DataMember]
			public bool SaveAndNewUserDefinedDate1 { get; set; }

			[DataMember]
			public bool SaveAndNewUserDefinedDate2 { get; set; }

			[DataMember]
			public bool SaveAndNewUserDefinedString1 { get; set; }

			[DataMember]
			public bool SaveAndNewUserDefinedString2 { get; set; }
		}
	}
}
