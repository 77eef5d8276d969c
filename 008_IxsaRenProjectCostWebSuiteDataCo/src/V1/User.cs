/*
 * Describes a signed-in user's settings for time and expense entry: company, current period, cost
 * categories, pay codes, cards, taxes and permission flags. Two implicit operators copy every
 * property to and from the V2 contract, so each version can be used where the other is expected.
 * Scalars and strings are copied directly. Nested types such as the card, pay-code, cost-category
 * and tax collections are assigned across versions, which relies on their own implicit conversions
 * whenever the V2 property types differ. The period dates use a date-only JSON format, but their
 * full values are copied during conversion.
 */
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1
{
    public class User
    {
        [JsonProperty(PropertyName = "CompanyId")]
        public string CompanyId { get; set; }

        /// <summary>
        /// Crosses versions through the assignment in each operator, so this type's conversion
        /// decides whether the V2 user gets a new collection or the same one.
        /// </summary>
        [JsonProperty(PropertyName = "CreditCards")]
        public CreditCardCollection CreditCards { get; set; }

        /// <summary>
        /// The date-only converter affects JSON formatting only; the conversions copy the DateTime
        /// unchanged, including any time part.
        /// </summary>
        [JsonConverter(typeof(DateOnlyConverter))]
        [JsonProperty(PropertyName = "CurrentPeriodBegin")]
        public DateTime CurrentPeriodBegin { get; set; }

        /// <summary>
        /// Nothing here checks that CurrentPeriodEnd is on or after CurrentPeriodBegin; both values
        /// are carried over as received.
        /// </summary>
        [JsonConverter(typeof(DateOnlyConverter))]
        [JsonProperty(PropertyName = "CurrentPeriodEnd")]
        public DateTime CurrentPeriodEnd { get; set; }

        /// <summary>
        /// Stored as a 16-bit short, so JSON input outside the short range cannot be read into this
        /// property.
        /// </summary>
        [JsonProperty(PropertyName = "DefaultExpenseSubCostCategory")]
        public short DefaultExpenseSubCostCategory { get; set; }

        [JsonProperty(PropertyName = "DefaultTimeSubCostCategory")]
        public short DefaultTimeSubCostCategory { get; set; }

        [JsonProperty(PropertyName = "EmailAddress")]
        public string EmailAddress { get; set; }

        [JsonProperty(PropertyName = "ExpenseAllowed")]
        public bool ExpenseAllowed { get; set; }

        [JsonProperty(PropertyName = "ExpenseAmountsEditable")]
        public bool ExpenseAmountsEditable { get; set; }

        /// <summary>
        /// Time and expense each have their own cost category and pay-code list, and the
        /// conversions keep the two pairs separate, mapping each property to the property of the
        /// same name.
        /// </summary>
        [JsonProperty(PropertyName = "ExpenseCostCategory")]
        public CostCategory ExpenseCostCategory { get; set; }

        [JsonProperty(PropertyName = "ExpensePayCodes")]
        public PayCodeCollection ExpensePayCodes { get; set; }

        [JsonProperty(PropertyName = "HasMultipleCompanyAccess")]
        public bool HasMultipleCompanyAccess { get; set; }

        [JsonProperty(PropertyName = "HasRejectedTransactions")]
        public bool HasRejectedTransactions { get; set; }

        [JsonProperty(PropertyName = "HasStatementTransactions")]
        public bool HasStatementTransactions { get; set; }

        [JsonProperty(PropertyName = "HasUnsubmittedTransactions")]
        public bool HasUnsubmittedTransactions { get; set; }

        [JsonProperty(PropertyName = "NegativeExpenseAllowed")]
        public bool NegativeExpenseAllowed { get; set; }

        [JsonProperty(PropertyName = "NegativeTimeAllowed")]
        public bool NegativeTimeAllowed { get; set; }

        [JsonProperty(PropertyName = "PayGroupId")]
        public string PayGroupId { get; set; }

        /// <summary>
        /// Assigned across versions like the other nested collections, so its element handling
        /// depends on StrCollection's own conversion.
        /// </summary>
        [JsonProperty(PropertyName = "PurchaseTaxes")]
        public StrCollection PurchaseTaxes { get; set; }

        [JsonProperty(PropertyName = "RateTypeId")]
        public string RateTypeId { get; set; }

        [JsonProperty(PropertyName = "TimeBillingAmountsEditable")]
        public bool TimeBillingAmountsEditable { get; set; }

        [JsonProperty(PropertyName = "TimeCostAmountsEditable")]
        public bool TimeCostAmountsEditable { get; set; }

        [JsonProperty(PropertyName = "TimeCostAmountsViewable")]
        public bool TimeCostAmountsViewable { get; set; }

        [JsonProperty(PropertyName = "TimeCostCategory")]
        public CostCategory TimeCostCategory { get; set; }

        [JsonProperty(PropertyName = "TimeExpenseBillingAmountsViewable")]
        public bool TimeExpenseBillingAmountsViewable { get; set; }

        [JsonProperty(PropertyName = "TimePayCodes")]
        public PayCodeCollection TimePayCodes { get; set; }

        [JsonProperty(PropertyName = "UserId")]
        public string UserId { get; set; }

        [JsonProperty(PropertyName = "UserName")]
        public string UserName { get; set; }

        /// <summary>
        /// Builds a new V2 user with every property listed in this class, and returns null for a
        /// null input instead of throwing when its properties are read.
        /// </summary>
        public static implicit operator DataContracts.V2.User(User v1)
        {
            if (v1 == null)
            {
                return null;
            }

            // This list must stay in step with the property declarations and with the reverse
            // operator; a property left out here silently takes its default value in V2.
            DataContracts.V2.User v2 = new DataContracts.V2.User()
            {
                CompanyId = v1.CompanyId,
                CreditCards = v1.CreditCards,
                CurrentPeriodBegin = v1.CurrentPeriodBegin,
                CurrentPeriodEnd = v1.CurrentPeriodEnd,
                DefaultExpenseSubCostCategory = v1.DefaultExpenseSubCostCategory,
                DefaultTimeSubCostCategory = v1.DefaultTimeSubCostCategory,
                EmailAddress = v1.EmailAddress,
                ExpenseAllowed = v1.ExpenseAllowed,
                ExpenseAmountsEditable = v1.ExpenseAmountsEditable,
                ExpenseCostCategory = v1.ExpenseCostCategory,
                ExpensePayCodes = v1.ExpensePayCodes,
                HasMultipleCompanyAccess = v1.HasMultipleCompanyAccess,
                HasRejectedTransactions = v1.HasRejectedTransactions,
                HasStatementTransactions = v1.HasStatementTransactions,
                HasUnsubmittedTransactions = v1.HasUnsubmittedTransactions,
                NegativeExpenseAllowed = v1.NegativeExpenseAllowed,
                NegativeTimeAllowed = v1.NegativeTimeAllowed,
                PayGroupId = v1.PayGroupId,
                PurchaseTaxes = v1.PurchaseTaxes,
                RateTypeId = v1.RateTypeId,
                TimeBillingAmountsEditable = v1.TimeBillingAmountsEditable,
                TimeCostAmountsEditable = v1.TimeCostAmountsEditable,
                TimeCostAmountsViewable = v1.TimeCostAmountsViewable,
                TimeCostCategory = v1.TimeCostCategory,
                TimeExpenseBillingAmountsViewable = v1.TimeExpenseBillingAmountsViewable,
                TimePayCodes = v1.TimePayCodes,
                UserId = v1.UserId,
                UserName = v1.UserName
            };

            return v2;
        }

        /// <summary>
        /// Mirrors the forward conversion name for name, so a round trip keeps scalar values and
        /// passes nested objects back through their own conversions.
        /// </summary>
        public static implicit operator User(DataContracts.V2.User v2)
        {
            if (v2 == null)
            {
                return null;
            }

            // Bool flags and short categories are copied by value, so editing the V1 result does
            // not change them in the V2 source.
            User v1 = new User()
            {
                CompanyId = v2.CompanyId,
                CreditCards = v2.CreditCards,
                CurrentPeriodBegin = v2.CurrentPeriodBegin,
                CurrentPeriodEnd = v2.CurrentPeriodEnd,
                DefaultExpenseSubCostCategory = v2.DefaultExpenseSubCostCategory,
                DefaultTimeSubCostCategory = v2.DefaultTimeSubCostCategory,
                EmailAddress = v2.EmailAddress,
                ExpenseAllowed = v2.ExpenseAllowed,
                ExpenseAmountsEditable = v2.ExpenseAmountsEditable,
                ExpenseCostCategory = v2.ExpenseCostCategory,
                ExpensePayCodes = v2.ExpensePayCodes,
                HasMultipleCompanyAccess = v2.HasMultipleCompanyAccess,
                HasRejectedTransactions = v2.HasRejectedTransactions,
                HasStatementTransactions = v2.HasStatementTransactions,
                HasUnsubmittedTransactions = v2.HasUnsubmittedTransactions,
                NegativeExpenseAllowed = v2.NegativeExpenseAllowed,
                NegativeTimeAllowed = v2.NegativeTimeAllowed,
                PayGroupId = v2.PayGroupId,
                PurchaseTaxes = v2.PurchaseTaxes,
                RateTypeId = v2.RateTypeId,
                TimeBillingAmountsEditable = v2.TimeBillingAmountsEditable,
                TimeCostAmountsEditable = v2.TimeCostAmountsEditable,
                TimeCostAmountsViewable = v2.TimeCostAmountsViewable,
                TimeCostCategory = v2.TimeCostCategory,
                TimeExpenseBillingAmountsViewable = v2.TimeExpenseBillingAmountsViewable,
                TimePayCodes = v2.TimePayCodes,
                UserId = v2.UserId,
                UserName = v2.UserName
            };

            return v1;
        }
    }
}
