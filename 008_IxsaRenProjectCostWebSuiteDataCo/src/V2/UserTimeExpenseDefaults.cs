/*
 * Holds a user's time and expense preferences: a start of week, a default view, whether the
 * billing description shows by default on submit, and a set of SaveAndNew flags. Each SaveAndNew
 * flag names a field that also appears on ExpenseTransaction, such as PayCode, Project, Task and
 * PurchaseTax. This class only stores the booleans and applies none of them. Every flag defaults
 * to false when its key is missing from the JSON.
 */
using Newtonsoft.Json;
using IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class UserTimeExpenseDefaults
    {
        /// <summary>
        /// StartOfWeek is the TimeExpense one (sent as a day name, as V1 sends it), not the root
        /// WCF enum.
        /// </summary>
        [JsonProperty("defaultStartOfWeek")]
        public DataContracts.TimeExpense.StartOfWeek DefaultStartOfWeek { get; set; }

        [JsonProperty("defaultSubmitShowBillingDescription")]
        public bool DefaultSubmitShowBillingDescription { get; set; }

        [JsonProperty("defaultView")]
        public DefaultView DefaultView { get; set; }

        /// <summary>
        /// The SaveAndNew keys run in alphabetical order; keep each JsonProperty string unchanged,
        /// since it is the name used on the wire.
        /// </summary>
        [JsonProperty("saveAndNewBillingDescription")]
        public bool SaveAndNewBillingDescription { get; set; }

        /// <summary>
        /// CreditCard and Currency correspond by name to CreditCardName and CurrencyId on
        /// ExpenseTransaction.
        /// </summary>
        [JsonProperty("saveAndNewCreditCard")]
        public bool SaveAndNewCreditCard { get; set; }

        [JsonProperty("saveAndNewCurrency")]
        public bool SaveAndNewCurrency { get; set; }

        [JsonProperty("saveAndNewPayCode")]
        public bool SaveAndNewPayCode { get; set; }

        [JsonProperty("saveAndNewProject")]
        public bool SaveAndNewProject { get; set; }

        [JsonProperty("saveAndNewPurchaseTax")]
        public bool SaveAndNewPurchaseTax { get; set; }

        [JsonProperty("saveAndNewSubCostCategory")]
        public bool SaveAndNewSubCostCategory { get; set; }

        [JsonProperty("saveAndNewTask")]
        public bool SaveAndNewTask { get; set; }

        [JsonProperty("saveAndNewTransactionDescription")]
        public bool SaveAndNewTransactionDescription { get; set; }

        /// <summary>
        /// The numbered pairs match UserDefinedCurrency1/2, UserDefinedDate1/2 and
        /// UserDefinedString1/2 on ExpenseTransaction by name.
        /// </summary>
        [JsonProperty("saveAndNewUserDefinedCurrency1")]
        public bool SaveAndNewUserDefinedCurrency1 { get; set; }

        [JsonProperty("saveAndNewUserDefinedCurrency2")]
        public bool SaveAndNewUserDefinedCurrency2 { get; set; }

        [JsonProperty("saveAndNewUserDefinedDate1")]
        public bool SaveAndNewUserDefinedDate1 { get; set; }

        [JsonProperty("saveAndNewUserDefinedDate2")]
        public bool SaveAndNewUserDefinedDate2 { get; set; }

        [JsonProperty("saveAndNewUserDefinedString1")]
        public bool SaveAndNewUserDefinedString1 { get; set; }

        [JsonProperty("saveAndNewUserDefinedString2")]
        public bool SaveAndNewUserDefinedString2 { get; set; }
    }
}
