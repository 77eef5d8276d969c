/*
 * Defines the V1 approval transaction contract and converts it implicitly to and from the V2 type
 * of the same name. The record is a flat set of billing and cost amounts, currency, pay code,
 * project, task, user and vendor fields. Every JSON name equals its C# property name. The two
 * operators list the same forty properties in both directions and map null to null. Each
 * conversion creates a new object and assigns the property values as they are, so changing the
 * converted object's properties leaves the source unchanged.
 */
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2.Approval;
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.Approval
{
    public class Transaction
    {
        [JsonProperty("BillingDescription")]
        public string BillingDescription { get; set; }

        /// <summary>
        /// Amounts and quantities are decimal, so JSON numbers are read into them without binary
        /// floating-point rounding. An amount missing from the JSON stays at 0.
        /// </summary>
        [JsonProperty("BillingExtendedAmount")]
        public decimal BillingExtendedAmount { get; set; }

        [JsonProperty("BillingQuantity")]
        public decimal BillingQuantity { get; set; }

        [JsonProperty("BillingUnitAmount")]
        public decimal BillingUnitAmount { get; set; }

        [JsonProperty("BillingWorkflowStatus")]
        public WorkflowStatus BillingWorkflowStatus { get; set; }

        /// <summary>
        /// CostExtendedAmount, CostEnteredExtendedAmount and the two Originating amounts are
        /// separate fields. Nothing here derives one from another or from ExchangeRate; each is
        /// only stored and copied.
        /// </summary>
        [JsonProperty("CostExtendedAmount")]
        public decimal CostExtendedAmount { get; set; }

        [JsonProperty("CostEnteredExtendedAmount")]
        public decimal CostEnteredExtendedAmount { get; set; }

        [JsonProperty("CostQuantity")]
        public decimal CostQuantity { get; set; }

        [JsonProperty("CostUnitAmount")]
        public decimal CostUnitAmount { get; set; }

        [JsonProperty("CostWorkflowStatus")]
        public WorkflowStatus CostWorkflowStatus { get; set; }

        [JsonProperty("CreditCardName")]
        public string CreditCardName { get; set; }

        [JsonProperty("CurrencyDisplayName")]
        public string CurrencyDisplayName { get; set; }

        [JsonProperty("CurrencyId")]
        public string CurrencyId { get; set; }

        /// <summary>
        /// When the JSON omits an int number field, Newtonsoft leaves it at 0, which cannot be told
        /// apart from a real 0.
        /// </summary>
        [JsonProperty("CustomerNumber")]
        public int CustomerNumber { get; set; }

        [JsonProperty("ExchangeRate")]
        public decimal ExchangeRate { get; set; }

        /// <summary>
        /// Both flags default to false when they are absent from the JSON.
        /// </summary>
        [JsonProperty("HasAttachment")]
        public bool HasAttachment { get; set; }

        [JsonProperty("HasNote")]
        public bool HasNote { get; set; }

        /// <summary>
        /// HoursEntered and HoursPaid are stored independently, and no check ties one to the other.
        /// </summary>
        [JsonProperty("HoursEntered")]
        public decimal HoursEntered { get; set; }

        [JsonProperty("HoursPaid")]
        public decimal HoursPaid { get; set; }

        [JsonProperty("LinkedTransactionNumber")]
        public int LinkedTransactionNumber { get; set; }

        [JsonProperty("MyRejection")]
        public bool MyRejection { get; set; }

        [JsonProperty("OriginatingCostExtendedAmount")]
        public decimal OriginatingCostExtendedAmount { get; set; }

        [JsonProperty("OriginatingCostUnitAmount")]
        public decimal OriginatingCostUnitAmount { get; set; }

        [JsonProperty("PayCodeDescription")]
        public string PayCodeDescription { get; set; }

        [JsonProperty("PayCodeId")]
        public string PayCodeId { get; set; }

        [JsonProperty("PayGroupId")]
        public string PayGroupId { get; set; }

        [JsonProperty("ProjectDescription")]
        public string ProjectDescription { get; set; }

        [JsonProperty("ProjectId")]
        public string ProjectId { get; set; }

        [JsonProperty("SubCostCategory")]
        public string SubCostCategory { get; set; }

        [JsonProperty("TaskDescription")]
        public string TaskDescription { get; set; }

        [JsonProperty("TaskId")]
        public string TaskId { get; set; }

        [JsonProperty("TaskNumber")]
        public int TaskNumber { get; set; }

        /// <summary>
        /// The date goes through DateOnlyConverter instead of Newtonsoft's default date handling,
        /// while the C# value stays a full DateTime.
        /// </summary>
        [JsonProperty("TransactionDate"), JsonConverter(typeof(DateOnlyConverter))]
        public DateTime TransactionDate { get; set; }

        [JsonProperty("TransactionDescription")]
        public string TransactionDescription { get; set; }

        [JsonProperty("TransactionNumber")]
        public int TransactionNumber { get; set; }

        /// <summary>
        /// TransactionType and the two WorkflowStatus properties are assigned directly in both
        /// operators, with no mapping step between versions.
        /// </summary>
        [JsonProperty("TransactionType")]
        public TransactionType TransactionType { get; set; }

        [JsonProperty("UserId")]
        public string UserId { get; set; }

        [JsonProperty("UserName")]
        public string UserName { get; set; }

        [JsonProperty("UserNumber")]
        public int UserNumber { get; set; }

        [JsonProperty("VendorInvoiceNumber")]
        public string VendorInvoiceNumber { get; set; }

        /// <summary>
        /// Returns null for a null source before any property is read. Otherwise it fills a new V2
        /// object from all forty V1 properties. A property missing from this initializer would be
        /// left at its default on the result; for example, if VendorInvoiceNumber were not listed,
        /// the V2 copy would carry null.
        /// </summary>
        public static implicit operator V2.Approval.Transaction(Transaction v1)
        {
            if (v1 == null) return null;
            V2.Approval.Transaction v2 = new V2.Approval.Transaction() { BillingDescription = v1.BillingDescription, BillingExtendedAmount = v1.BillingExtendedAmount, BillingQuantity = v1.BillingQuantity, BillingUnitAmount = v1.BillingUnitAmount, BillingWorkflowStatus = v1.BillingWorkflowStatus, CostEnteredExtendedAmount = v1.CostEnteredExtendedAmount, CostExtendedAmount = v1.CostExtendedAmount, CostQuantity = v1.CostQuantity, CostUnitAmount = v1.CostUnitAmount, CostWorkflowStatus = v1.CostWorkflowStatus, CreditCardName = v1.CreditCardName, CurrencyDisplayName = v1.CurrencyDisplayName, CurrencyId = v1.CurrencyId, CustomerNumber = v1.CustomerNumber, ExchangeRate = v1.ExchangeRate, HasAttachment = v1.HasAttachment, HasNote = v1.HasNote, HoursEntered = v1.HoursEntered, HoursPaid = v1.HoursPaid, LinkedTransactionNumber = v1.LinkedTransactionNumber, MyRejection = v1.MyRejection, OriginatingCostExtendedAmount = v1.OriginatingCostExtendedAmount, OriginatingCostUnitAmount = v1.OriginatingCostUnitAmount, PayCodeDescription = v1.PayCodeDescription, PayCodeId = v1.PayCodeId, PayGroupId = v1.PayGroupId, ProjectDescription = v1.ProjectDescription, ProjectId = v1.ProjectId, SubCostCategory = v1.SubCostCategory, TaskDescription = v1.TaskDescription, TaskId = v1.TaskId, TaskNumber = v1.TaskNumber, TransactionDate = v1.TransactionDate, TransactionDescription = v1.TransactionDescription, TransactionNumber = v1.TransactionNumber, TransactionType = v1.TransactionType, UserId = v1.UserId, UserName = v1.UserName, UserNumber = v1.UserNumber, VendorInvoiceNumber = v1.VendorInvoiceNumber };
            return v2;
        }

        /// <summary>
        /// Mirror of the V1-to-V2 operator with the same forty assignments in reverse. A property
        /// added to V2 but not listed here is dropped when the value comes back as V1.
        /// </summary>
        public static implicit operator Transaction(V2.Approval.Transaction v2)
        {
            if (v2 == null) return null;
            Transaction v1 = new Transaction() { BillingDescription = v2.BillingDescription, BillingExtendedAmount = v2.BillingExtendedAmount, BillingQuantity = v2.BillingQuantity, BillingUnitAmount = v2.BillingUnitAmount, BillingWorkflowStatus = v2.BillingWorkflowStatus, CostEnteredExtendedAmount = v2.CostEnteredExtendedAmount, CostExtendedAmount = v2.CostExtendedAmount, CostQuantity = v2.CostQuantity, CostUnitAmount = v2.CostUnitAmount, CostWorkflowStatus = v2.CostWorkflowStatus, CreditCardName = v2.CreditCardName, CurrencyDisplayName = v2.CurrencyDisplayName, CurrencyId = v2.CurrencyId, CustomerNumber = v2.CustomerNumber, ExchangeRate = v2.ExchangeRate, HasAttachment = v2.HasAttachment, HasNote = v2.HasNote, HoursEntered = v2.HoursEntered, HoursPaid = v2.HoursPaid, LinkedTransactionNumber = v2.LinkedTransactionNumber, MyRejection = v2.MyRejection, OriginatingCostExtendedAmount = v2.OriginatingCostExtendedAmount, OriginatingCostUnitAmount = v2.OriginatingCostUnitAmount, PayCodeDescription = v2.PayCodeDescription, PayCodeId = v2.PayCodeId, PayGroupId = v2.PayGroupId, ProjectDescription = v2.ProjectDescription, ProjectId = v2.ProjectId, SubCostCategory = v2.SubCostCategory, TaskDescription = v2.TaskDescription, TaskId = v2.TaskId, TaskNumber = v2.TaskNumber, TransactionDate = v2.TransactionDate, TransactionDescription = v2.TransactionDescription, TransactionNumber = v2.TransactionNumber, TransactionType = v2.TransactionType, UserId = v2.UserId, UserName = v2.UserName, UserNumber = v2.UserNumber, VendorInvoiceNumber = v2.VendorInvoiceNumber };
            return v1;
        }
    }
}
