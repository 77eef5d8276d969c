using System.ComponentModel.DataAnnotations;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
	/// <summary>
	/// GetUserDefaultsResponse contract for this user's default values for creating a time expense detail entry.
	/// In the initial release, this contract is a direct copy of version 2 GetUserDefaultsResponse contract.
	/// </summary>
	public class UserTimeExpenseDefaults
	{
		/// <summary>
		/// Which day is the first day of the work week (1=Monday, 7=Sunday).
		/// </summary>
		[Newtonsoft.Json.JsonProperty("DefaultStartOfWeek")]
		public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.StartOfWeek DefaultStartOfWeek { get; set; }

		/// <summary>
		/// Should the Billing Description be displayed when creating a new expense item? 
		/// For all apps, true = show Billing Description, false = hide Billing Description
		/// UI behavior: Apps that support both Manager and Employee time and manager Owned expenses should only use
		/// this flag for the Employee time entry mode (v2+) and don't show this optional item when creating time or expenses.
		/// Apps that support only Employee time (v1) must always show this optional value.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("DefaultSubmitShowBillingDescription")]
		public bool DefaultSubmitShowBillingDescription { get; set; }

		/// <summary>
		/// Centrally defined user default view: 0,1=WeekView, 2=Detail, 3=Summary0, 4=Summary1, 5=Summary2.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("DefaultView")]
		public IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.DefaultView DefaultView { get; set; }

		/// <summary>
		/// "Save and New" controls. 
		/// When product Billing is enabled, including Billable Equity or Equity Sharing, the value is always hide ('false').
		/// When space is short for the view, hide them one-by-one through the action of the window.  Keep the:
		/// CURRENCY, BILLING DESCRIPTION, others if space.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("SaveAndNewBillingDescription")]
		public bool SaveAndNewBillingDescription { get; set; }
		/// <summary>
		/// Each SaveAndNew flag is serialized under its own property name, so renaming one breaks
		/// clients that read the old key; a missing key deserializes as false.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("SaveAndNewCreditCard")]
		public bool SaveAndNewCreditCard { get; set; }
		[Newtonsoft.Json.JsonProperty("SaveAndNewCurrency")]
		public bool SaveAndNewCurrency { get; set; }
		[Newtonsoft.Json.JsonProperty("SaveAndNewPayCode")]
		public bool SaveAndNewPayCode { get; set; }
		[Newtonsoft.Json.JsonProperty("SaveAndNewProject")]
		public bool SaveAndNewProject { get; set; }
		[Newtonsoft.Json.JsonProperty("SaveAndNewPurchaseTax")]
		public bool SaveAndNewPurchaseTax { get; set; }
		[Newtonsoft.Json.JsonProperty("SaveAndNewSubCostCategory")]
		public bool SaveAndNewSubCostCategory { get; set; }
		[Newtonsoft.Json.JsonProperty("SaveAndNewTask")]
		public bool SaveAndNewTask { get; set; }
		[Newtonsoft.Json.JsonProperty("SaveAndNewTransactionDescription")]
		public bool SaveAndNewTransactionDescription { get; set; }
		[Newtonsoft.Json.JsonProperty("SaveAndNewUserDefinedCurrency1")]
		public bool SaveAndNewUserDefinedCurrency1 { get; set; }
		[Newtonsoft.Json.JsonProperty("SaveAndNewUserDefinedCurrency2")]
		public bool SaveAndNewUserDefinedCurrency2 { get; set; }
		[Newtonsoft.Json.JsonProperty("SaveAndNewUserDefinedDate1")]
		public bool SaveAndNewUserDefinedDate1 { get; set; }
		[Newtonsoft.Json.JsonProperty("SaveAndNewUserDefinedDate2")]
		public bool SaveAndNewUserDefinedDate2 { get; set; }
		[Newtonsoft.Json.JsonProperty("SaveAndNewUserDefinedString1")]
		public bool SaveAndNewUserDefinedString1 { get; set; }
		[Newtonsoft.Json.JsonProperty("SaveAndNewUserDefinedString2")]
		public bool SaveAndNewUserDefinedString2 { get; set; }

		/// <summary>
		/// Widens a V1 defaults object to V2 by copying every field one-for-one; a null V1 gives a
		/// null V2 instead of an empty object. A field added to either class must be added here and
		/// in the reverse operator, or its value is lost on the round trip.
		/// </summary>
		public static implicit operator V2.UserTimeExpenseDefaults(UserTimeExpenseDefaults v1) 
		{
			// Implicit conversions are applied silently at call sites, so returning null here
			// keeps a missing contract from turning into a V2 object holding all-default values.
			if (v1 == null) return null;
			return new V2.UserTimeExpenseDefaults() 
			{
				DefaultStartOfWeek = v1.DefaultStartOfWeek, 
				DefaultSubmitShowBillingDescription = v1.DefaultSubmitShowBillingDescription, 
				DefaultView = v1.DefaultView, 
				SaveAndNewBillingDescription = v1.SaveAndNewBillingDescription, 
				SaveAndNewCreditCard = v1.SaveAndNewCreditCard, 
				SaveAndNewCurrency = v1.SaveAndNewCurrency, 
				SaveAndNewPayCode = v1.SaveAndNewPayCode, 
				SaveAndNewProject = v1.SaveAndNewProject, 
				SaveAndNewPurchaseTax = v1.SaveAndNewPurchaseTax, 
				SaveAndNewSubCostCategory = v1.SaveAndNewSubCostCategory, 
				SaveAndNewTask = v1.SaveAndNewTask, 
				SaveAndNewTransactionDescription = v1.SaveAndNewTransactionDescription, 
				SaveAndNewUserDefinedCurrency1 = v1.SaveAndNewUserDefinedCurrency1, 
				SaveAndNewUserDefinedCurrency2 = v1.SaveAndNewUserDefinedCurrency2, 
				SaveAndNewUserDefinedDate1 = v1.SaveAndNewUserDefinedDate1, 
				SaveAndNewUserDefinedDate2 = v1.SaveAndNewUserDefinedDate2, 
				SaveAndNewUserDefinedString1 = v1.SaveAndNewUserDefinedString1, 
				SaveAndNewUserDefinedString2 = v1.SaveAndNewUserDefinedString2 
			};
		}

		/// <summary>
		/// Narrows V2 back to V1 with the same field list. Any V2 field not named here is dropped
		/// with no error.
		/// </summary>
		public static implicit operator UserTimeExpenseDefaults(V2.UserTimeExpenseDefaults v2) 
		{
			// A null V2 stays null, matching the forward conversion.
			if (v2 == null) return null;
			return new UserTimeExpenseDefaults() 
			{
				DefaultStartOfWeek = v2.DefaultStartOfWeek, 
				DefaultSubmitShowBillingDescription = v2.DefaultSubmitShowBillingDescription, 
				DefaultView = v2.DefaultView, 
				SaveAndNewBillingDescription = v2.SaveAndNewBillingDescription, 
				SaveAndNewCreditCard = v2.SaveAndNewCreditCard, 
				SaveAndNewCurrency = v2.SaveAndNewCurrency, 
				SaveAndNewPayCode = v2.SaveAndNewPayCode, 
				SaveAndNewProject = v2.SaveAndNewProject, 
				SaveAndNewPurchaseTax = v2.SaveAndNewPurchaseTax, 
				SaveAndNewSubCostCategory = v2.SaveAndNewSubCostCategory, 
				SaveAndNewTask = v2.SaveAndNewTask, 
				SaveAndNewTransactionDescription = v2.SaveAndNewTransactionDescription, 
				SaveAndNewUserDefinedCurrency1 = v2.SaveAndNewUserDefinedCurrency1, 
				SaveAndNewUserDefinedCurrency2 = v2.SaveAndNewUserDefinedCurrency2, 
				SaveAndNewUserDefinedDate1 = v2.SaveAndNewUserDefinedDate1, 
				SaveAndNewUserDefinedDate2 = v2.SaveAndNewUserDefinedDate2, 
				SaveAndNewUserDefinedString1 = v2.SaveAndNewUserDefinedString1, 
				SaveAndNewUserDefinedString2 = v2.SaveAndNewUserDefinedString2 
			};
		}

	}
}
