/*
 * Holds one card-statement transaction for JSON exchange and converts it to and from the V2
 * contract by copying each property across. Both conversion operators assign every property
 * declared here, so a round trip keeps every value. The two date properties are serialized through
 * a date-only converter, but the conversions copy the full DateTime values without trimming them.
 * Any new property must be added to both initializers; otherwise it silently takes its default
 * value after conversion.
 */
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    public class StatementTransaction
    {
        /// <summary>
        /// Each JsonProperty name equals its C# property name, so the serialized field names stay
        /// stable if a property is renamed, as long as the attribute string is kept.
        /// </summary>
        [JsonProperty(PropertyName = "AccountType")]
        public string AccountType { get; set; }

        [JsonProperty(PropertyName = "BillingDescription")]
        public string BillingDescription { get; set; }

        [JsonProperty(PropertyName = "CardName")]
        public string CardName { get; set; }

        [JsonProperty(PropertyName = "Exclude")]
        public bool Exclude { get; set; }

        [JsonProperty(PropertyName = "FinancialInstitution")]
        public string FinancialInstitution { get; set; }

        [JsonProperty(PropertyName = "IsCredit")]
        public bool IsCredit { get; set; }

        [JsonProperty(PropertyName = "IsDuplicate")]
        public bool IsDuplicate { get; set; }

        [JsonProperty(PropertyName = "IsUserImported")]
        public bool IsUserImported { get; set; }

        [JsonProperty(PropertyName = "Last4")]
        public string Last4 { get; set; }

        [JsonProperty(PropertyName = "NameOnCard")]
        public string NameOnCard { get; set; }

        [JsonProperty(PropertyName = "OriginalDescription")]
        public string OriginalDescription { get; set; }

        /// <summary>
        /// The converter changes only how this date is written to and read from JSON; in memory it
        /// remains an ordinary DateTime, and the conversion operators carry it over as is.
        /// </summary>
        [JsonConverter(typeof(DateOnlyConverter))]
        [JsonProperty(PropertyName = "PostedDate")]
        public DateTime PostedDate { get; set; }

        [JsonProperty(PropertyName = "ProjectDescription")]
        public string ProjectDescription { get; set; }

        [JsonProperty(PropertyName = "ProjectId")]
        public string ProjectId { get; set; }

        [JsonProperty(PropertyName = "ProjectInvalid")]
        public bool ProjectInvalid { get; set; }

        [JsonProperty(PropertyName = "TaskDescription")]
        public string TaskDescription { get; set; }

        [JsonProperty(PropertyName = "TaskId")]
        public string TaskId { get; set; }

        [JsonProperty(PropertyName = "TaskInvalid")]
        public bool TaskInvalid { get; set; }

        [JsonProperty(PropertyName = "TaskNumber")]
        public int TaskNumber { get; set; }

        /// <summary>
        /// The amount is a decimal and is copied exactly in both directions, with no rounding or
        /// change of sign here.
        /// </summary>
        [JsonProperty(PropertyName = "TransactionAmount")]
        public decimal TransactionAmount { get; set; }

        /// <summary>
        /// Like PostedDate, this date is formatted by the date-only converter only during JSON
        /// serialization.
        /// </summary>
        [JsonConverter(typeof(DateOnlyConverter))]
        [JsonProperty(PropertyName = "TransactionDate")]
        public DateTime TransactionDate { get; set; }

        [JsonProperty(PropertyName = "TransactionDescription")]
        public string TransactionDescription { get; set; }

        [JsonProperty(PropertyName = "TransactionId")]
        public string TransactionId { get; set; }

        [JsonProperty(PropertyName = "TransactionIdHash")]
        public string TransactionIdHash { get; set; }

        [JsonProperty(PropertyName = "TransactionType")]
        public string TransactionType { get; set; }

        [JsonProperty(PropertyName = "UserId")]
        public string UserId { get; set; }

        /// <summary>
        /// Builds a new V2 object from a V1 one field by field, so later changes to either object
        /// do not affect the other's value-type fields.
        /// </summary>
        public static implicit operator DataContracts.V2.TimeExpense.StatementTransaction(StatementTransaction v1)
        {
            // A null V1 transaction converts to null instead of throwing when its properties are
            // read.
            if (v1 == null)
            {
                return null;
            }

            // Strings are copied by reference, which is harmless because strings are immutable,
            // and bools, ints, decimals and DateTimes are copied by value.
            DataContracts.V2.TimeExpense.StatementTransaction v2 = new DataContracts.V2.TimeExpense.StatementTransaction()
            {
                AccountType = v1.AccountType,
                BillingDescription = v1.BillingDescription,
                CardName = v1.CardName,
                Exclude = v1.Exclude,
                FinancialInstitution = v1.FinancialInstitution,
                IsCredit = v1.IsCredit,
                IsDuplicate = v1.IsDuplicate,
                IsUserImported = v1.IsUserImported,
                Last4 = v1.Last4,
                NameOnCard = v1.NameOnCard,
                OriginalDescription = v1.OriginalDescription,
                PostedDate = v1.PostedDate,
                ProjectDescription = v1.ProjectDescription,
                ProjectId = v1.ProjectId,
                ProjectInvalid = v1.ProjectInvalid,
                TaskDescription = v1.TaskDescription,
                TaskId = v1.TaskId,
                TaskInvalid = v1.TaskInvalid,
                TaskNumber = v1.TaskNumber,
                TransactionAmount = v1.TransactionAmount,
                TransactionDate = v1.TransactionDate,
                TransactionDescription = v1.TransactionDescription,
                TransactionId = v1.TransactionId,
                TransactionIdHash = v1.TransactionIdHash,
                TransactionType = v1.TransactionType,
                UserId = v1.UserId
            };

            return v2;
        }

        /// <summary>
        /// Mirrors the forward conversion property for property, so V1 to V2 and back returns equal
        /// values.
        /// </summary>
        public static implicit operator StatementTransaction(DataContracts.V2.TimeExpense.StatementTransaction v2)
        {
            if (v2 == null)
            {
                return null;
            }

            // The initializer must list the same properties as the forward conversion, or values
            // would be lost in one direction.
            StatementTransaction v1 = new StatementTransaction()
            {
                AccountType = v2.AccountType,
                BillingDescription = v2.BillingDescription,
                CardName = v2.CardName,
                Exclude = v2.Exclude,
                FinancialInstitution = v2.FinancialInstitution,
                IsCredit = v2.IsCredit,
                IsDuplicate = v2.IsDuplicate,
                IsUserImported = v2.IsUserImported,
                Last4 = v2.Last4,
                NameOnCard = v2.NameOnCard,
                OriginalDescription = v2.OriginalDescription,
                PostedDate = v2.PostedDate,
                ProjectDescription = v2.ProjectDescription,
                ProjectId = v2.ProjectId,
                ProjectInvalid = v2.ProjectInvalid,
                TaskDescription = v2.TaskDescription,
                TaskId = v2.TaskId,
                TaskInvalid = v2.TaskInvalid,
                TaskNumber = v2.TaskNumber,
                TransactionAmount = v2.TransactionAmount,
                TransactionDate = v2.TransactionDate,
                TransactionDescription = v2.TransactionDescription,
                TransactionId = v2.TransactionId,
                TransactionIdHash = v2.TransactionIdHash,
                TransactionType = v2.TransactionType,
                UserId = v2.UserId
            };

            return v1;
        }

    }
}
