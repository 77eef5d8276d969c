/*
 * Describes a user's profile and permissions within one company. It covers the current period,
 * default sub cost categories, time and expense pay codes and cost categories, credit cards,
 * purchase taxes and many permission flags. Every bool and short property is non-nullable, so a
 * key missing from the JSON gives false or 0 rather than an unknown state. Collections and nested
 * objects stay null when absent.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class User
    {
        [JsonProperty("companyId")]
        public string CompanyId { get; set; }

        [JsonProperty("creditCards")]
        public CreditCardCollection CreditCards { get; set; }

        /// <summary>
        /// Both period bounds use DateOnlyConverter. A missing key leaves DateTime.MinValue, since
        /// DateTime is not nullable here.
        /// </summary>
        [JsonProperty("currentPeriodBegin")]
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime CurrentPeriodBegin { get; set; }

        [JsonProperty("currentPeriodEnd")]
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime CurrentPeriodEnd { get; set; }

        /// <summary>
        /// The default sub cost categories are shorts, like Currency.DecimalPlaces, and read as 0
        /// when absent.
        /// </summary>
        [JsonProperty("defaultExpenseSubCostCategory")]
        public short DefaultExpenseSubCostCategory { get; set; }

        [JsonProperty("defaultTimeSubCostCategory")]
        public short DefaultTimeSubCostCategory { get; set; }

        [JsonProperty("emailAddress")]
        public string EmailAddress { get; set; }

        [JsonProperty("expenseAllowed")]
        public bool ExpenseAllowed { get; set; }

        [JsonProperty("expenseAmountsEditable")]
        public bool ExpenseAmountsEditable { get; set; }

        /// <summary>
        /// Expense and time each have their own CostCategory and PayCodeCollection, so code reading
        /// one side does not see the other's settings.
        /// </summary>
        [JsonProperty("expenseCostCategory")]
        public CostCategory ExpenseCostCategory { get; set; }

        [JsonProperty("expensePayCodes")]
        public PayCodeCollection ExpensePayCodes { get; set; }

        [JsonProperty("hasMultipleCompanyAccess")]
        public bool HasMultipleCompanyAccess { get; set; }

        /// <summary>
        /// These four has-transaction flags are plain stored values; nothing in this type computes
        /// them from transaction data.
        /// </summary>
        [JsonProperty("hasRejectedTransactions")]
        public bool HasRejectedTransactions { get; set; }

        [JsonProperty("hasStatementTransactions")]
        public bool HasStatementTransactions { get; set; }

        [JsonProperty("hasUnsubmittedTransactions")]
        public bool HasUnsubmittedTransactions { get; set; }

        [JsonProperty("negativeExpenseAllowed")]
        public bool NegativeExpenseAllowed { get; set; }

        [JsonProperty("negativeTimeAllowed")]
        public bool NegativeTimeAllowed { get; set; }

        [JsonProperty("payGroupId")]
        public string PayGroupId { get; set; }

        /// <summary>
        /// The purchase taxes arrive as a StrCollection under purchaseTaxes and stay null when the
        /// key is missing.
        /// </summary>
        [JsonProperty("purchaseTaxes")]
        public StrCollection PurchaseTaxes { get; set; }

        [JsonProperty("rateTypeId")]
        public string RateTypeId { get; set; }

        [JsonProperty("timeBillingAmountsEditable")]
        public bool TimeBillingAmountsEditable { get; set; }

        [JsonProperty("timeCostAmountsEditable")]
        public bool TimeCostAmountsEditable { get; set; }

        [JsonProperty("timeCostAmountsViewable")]
        public bool TimeCostAmountsViewable { get; set; }

        [JsonProperty("timeCostCategory")]
        public CostCategory TimeCostCategory { get; set; }

        [JsonProperty("timeExpenseBillingAmountsViewable")]
        public bool TimeExpenseBillingAmountsViewable { get; set; }

        [JsonProperty("timePayCodes")]
        public PayCodeCollection TimePayCodes { get; set; }

        /// <summary>
        /// The user's own id and name sit beside companyId, which names the company the rest of
        /// this profile applies to.
        /// </summary>
        [JsonProperty("userId")]
        public string UserId { get; set; }

        [JsonProperty("userName")]
        public string UserName { get; set; }
    }
}
