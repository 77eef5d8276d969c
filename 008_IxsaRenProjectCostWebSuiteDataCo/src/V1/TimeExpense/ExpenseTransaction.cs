namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    
    /// <summary>
    /// ExpenseTransaction contains data relevant to an expense transaction.
    /// </summary>
    public class ExpenseTransaction {
        
        /// <summary>
        /// Data contract for JSON deserialization member: `BillingDescription`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("BillingDescription")]
        public string BillingDescription { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `BillingIsApproved`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("BillingIsApproved")]
        public bool BillingIsApproved { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `BillingExtendedAmount`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("BillingExtendedAmount")]
        public decimal BillingExtendedAmount { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `BillingQuantity`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("BillingQuantity")]
        public decimal BillingQuantity { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `BillingUnitAmount`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("BillingUnitAmount")]
        public decimal BillingUnitAmount { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `CostCategory`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("CostCategory")]
        public int CostCategory { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `CostCategoryString`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("CostCategoryString")]
        public string CostCategoryString { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `CostExtendedAmount`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("CostExtendedAmount")]
        public decimal CostExtendedAmount { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `CostIsApproved`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("CostIsApproved")]
        public bool CostIsApproved { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `CostQuantity`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("CostQuantity")]
        public decimal CostQuantity { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `CostUnitAmount`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("CostUnitAmount")]
        public decimal CostUnitAmount { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `CreditCardName`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("CreditCardName")]
        public string CreditCardName { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `CurrencyId`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("CurrencyId")]
        public string CurrencyId { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `ExchangeDateTime`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("ExchangeDateTime")]
        public System.DateTime ExchangeDateTime { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `ExchangeRate`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("ExchangeRate")]
        public decimal ExchangeRate { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `ExchangeTableId`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("ExchangeTableId")]
        public string ExchangeTableId { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `HasAttachment`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("HasAttachment")]
        public bool HasAttachment { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `HasNote`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("HasNote")]
        public bool HasNote { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `IsoCurrencyCode`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("IsoCurrencyCode")]
        public string IsoCurrencyCode { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `IsOpen`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("IsOpen")]
        public bool IsOpen { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `IsRejected`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("IsRejected")]
        public bool IsRejected { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `LinkedTransactionNumber`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("LinkedTransactionNumber")]
        public int LinkedTransactionNumber { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `NontaxableAmount`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("NontaxableAmount")]
        public decimal NontaxableAmount { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `OriginatingBillingExtendedAmount`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("OriginatingBillingExtendedAmount")]
        public decimal OriginatingBillingExtendedAmount { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `OriginatingBillingUnitAmount`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("OriginatingBillingUnitAmount")]
        public decimal OriginatingBillingUnitAmount { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `OriginatingCostExtendedAmount`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("OriginatingCostExtendedAmount")]
        public decimal OriginatingCostExtendedAmount { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `OriginatingCostUnitAmount`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("OriginatingCostUnitAmount")]
        public decimal OriginatingCostUnitAmount { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `PayCodeId`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("PayCodeId")]
        public string PayCodeId { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `PayGroupId`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("PayGroupId")]
        public string PayGroupId { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `ProjectId`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("ProjectId")]
        public string ProjectId { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `PurchaseTaxId`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("PurchaseTaxId")]
        public string PurchaseTaxId { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `ReasonCodeId`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("ReasonCodeId")]
        public string ReasonCodeId { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `ReasonNote`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("ReasonNote")]
        public string ReasonNote { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `RespondToMessageNumber`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("RespondToMessageNumber")]
        public int RespondToMessageNumber { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `StatementTransaction`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("StatementTransaction")]
        public StatementTransaction StatementTransaction { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `SubCostCategory`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("SubCostCategory")]
        public int SubCostCategory { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `SubCostCategoryString`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("SubCostCategoryString")]
        public string SubCostCategoryString { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `SubmittedDateTime`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("SubmittedDateTime")]
        public System.DateTime SubmittedDateTime { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `TaskId`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("TaskId")]
        public string TaskId { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `TaskNumber`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("TaskNumber")]
        public int TaskNumber { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `TransactionDate`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("TransactionDate")]
        [Newtonsoft.Json.JsonConverter(typeof(DateOnlyConverter))]
        public System.DateTime TransactionDate { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `TransactionDescription`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("TransactionDescription")]
        public string TransactionDescription { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `TransactionNumber`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("TransactionNumber")]
        public int TransactionNumber { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `UserDefinedCurrency1`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("UserDefinedCurrency1")]
        public decimal UserDefinedCurrency1 { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `UserDefinedCurrency2`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("UserDefinedCurrency2")]
        public decimal UserDefinedCurrency2 { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `UserDefinedDate1`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("UserDefinedDate1")]
        [Newtonsoft.Json.JsonConverter(typeof(DateOnlyConverter))]
        public Nullable<System.DateTime> UserDefinedDate1 { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `UserDefinedDate2`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("UserDefinedDate2")]
        [Newtonsoft.Json.JsonConverter(typeof(DateOnlyConverter))]
        public Nullable<System.DateTime> UserDefinedDate2 { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `UserDefinedString1`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("UserDefinedString1")]
        public string UserDefinedString1 { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `UserDefinedString2`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("UserDefinedString2")]
        public string UserDefinedString2 { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `UserId`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("UserId")]
        public string UserId { get; set; }
        
        /// <summary>
        /// Data contract for JSON deserialization member: `VendorInvoiceNumber`
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("VendorInvoiceNumber")]
        public string VendorInvoiceNumber { get; set; }
        
        /// <summary>
        /// Implicit conversion from V1 into V2
        /// </summary>
        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.ExpenseTransaction (ExpenseTransaction v1) {
            // A null V1 object converts to null rather than to an empty V2 object, so callers can
            // pass an absent transaction through unchanged. Every field is copied one to one with
            // no rounding, scaling or defaulting, so amounts, quantities, rates and flags keep
            // their exact decimal and boolean values. The nested StatementTransaction goes through
            // its own V1-to-V2 conversion, which means a null statement stays null.
            // TransactionDate and the two user-defined dates are plain DateTime values here; the
            // DateOnlyConverter attribute only affects JSON reading and writing, not this copy, so
            // any time-of-day part is carried across as it is.
            if (object.ReferenceEquals(v1, null)){ return null; }
            // The explicit casts on value-typed members are identity casts between the same types.
            // They only matter if a member's type changes in one version; in that case this line
            // is the place where a narrowing or nullable mismatch would first show up. The
            // nullable user dates keep null as null, while non-nullable dates such as
            // ExchangeDateTime and SubmittedDateTime carry DateTime.MinValue when they were never
            // set.
            return new IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.ExpenseTransaction() {
                BillingDescription = v1.BillingDescription,
                BillingExtendedAmount = ((decimal)v1.BillingExtendedAmount),
                BillingIsApproved = ((bool)v1.BillingIsApproved),
                BillingQuantity = ((decimal)v1.BillingQuantity),
                BillingUnitAmount = ((decimal)v1.BillingUnitAmount),
                CostCategory = ((int)v1.CostCategory),
                CostCategoryString = v1.CostCategoryString,
                CostExtendedAmount = ((decimal)v1.CostExtendedAmount),
                CostIsApproved = ((bool)v1.CostIsApproved),
                CostQuantity = ((decimal)v1.CostQuantity),
                CostUnitAmount = ((decimal)v1.CostUnitAmount),
                CreditCardName = v1.CreditCardName,
                CurrencyId = v1.CurrencyId,
                ExchangeDateTime = ((System.DateTime)v1.ExchangeDateTime),
                ExchangeRate = ((decimal)v1.ExchangeRate),
                ExchangeTableId = v1.ExchangeTableId,
                HasAttachment = ((bool)v1.HasAttachment),
                HasNote = ((bool)v1.HasNote),
                IsoCurrencyCode = v1.IsoCurrencyCode,
                IsOpen = ((bool)v1.IsOpen),
                IsRejected = ((bool)v1.IsRejected),
                LinkedTransactionNumber = ((int)v1.LinkedTransactionNumber),
                NontaxableAmount = ((decimal)v1.NontaxableAmount),
                OriginatingBillingExtendedAmount = ((decimal)v1.OriginatingBillingExtendedAmount),
                OriginatingBillingUnitAmount = ((decimal)v1.OriginatingBillingUnitAmount),
                OriginatingCostExtendedAmount = ((decimal)v1.OriginatingCostExtendedAmount),
                OriginatingCostUnitAmount = ((decimal)v1.OriginatingCostUnitAmount),
                PayCodeId = v1.PayCodeId,
                PayGroupId = v1.PayGroupId,
                ProjectId = v1.ProjectId,
                PurchaseTaxId = v1.PurchaseTaxId,
                ReasonCodeId = v1.ReasonCodeId,
                ReasonNote = v1.ReasonNote,
                RespondToMessageNumber = ((int)v1.RespondToMessageNumber),
                StatementTransaction = ((IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.StatementTransaction)v1.StatementTransaction),
                SubCostCategory = ((int)v1.SubCostCategory),
                SubCostCategoryString = v1.SubCostCategoryString,
                SubmittedDateTime = v1.SubmittedDateTime,
                TaskId = v1.TaskId,
                TaskNumber = ((int)v1.TaskNumber),
                TransactionDate = ((System.DateTime)v1.TransactionDate),
                TransactionDescription = v1.TransactionDescription,
                TransactionNumber = ((int)v1.TransactionNumber),
                UserDefinedCurrency1 = ((decimal)v1.UserDefinedCurrency1),
                UserDefinedCurrency2 = ((decimal)v1.UserDefinedCurrency2),
                UserDefinedDate1 = ((System.Nullable<System.DateTime>)v1.UserDefinedDate1),
                UserDefinedDate2 = ((System.Nullable<System.DateTime>)v1.UserDefinedDate2),
                UserDefinedString1 = v1.UserDefinedString1,
                UserDefinedString2 = v1.UserDefinedString2,
                UserId = v1.UserId,
                VendorInvoiceNumber = v1.VendorInvoiceNumber,
            };
        }
        
        /// <summary>
        /// Implicit conversion from V2 into V1
        /// </summary>
        public static implicit operator ExpenseTransaction (IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense.ExpenseTransaction v2) {
            // This is the mirror of the V1-to-V2 conversion. A null V2 object yields null, and
            // each member maps back by the same name. A property added to only one version is
            // silently dropped on the way across, because the initializer names every member
            // explicitly. Any field added to either class therefore has to be added to both
            // conversion operators, or a round trip will lose it.
            if (object.ReferenceEquals(v2, null)){ return null; }
            // The nested StatementTransaction is converted through its own V2-to-V1 operator. A
            // round trip through V2 and back should reproduce every value listed here, as long as
            // the two classes keep matching member types.
            return new ExpenseTransaction() {
                BillingDescription = v2.BillingDescription,
                BillingExtendedAmount = ((decimal)v2.BillingExtendedAmount),
                BillingIsApproved = ((bool)v2.BillingIsApproved),
                BillingQuantity = ((decimal)v2.BillingQuantity),
                BillingUnitAmount = ((decimal)v2.BillingUnitAmount),
                CostCategory = ((int)v2.CostCategory),
                CostCategoryString = v2.CostCategoryString,
                CostExtendedAmount = ((decimal)v2.CostExtendedAmount),
                CostIsApproved = ((bool)v2.CostIsApproved),
                CostQuantity = ((decimal)v2.CostQuantity),
                CostUnitAmount = ((decimal)v2.CostUnitAmount),
                CreditCardName = v2.CreditCardName,
                CurrencyId = v2.CurrencyId,
                ExchangeDateTime = ((System.DateTime)v2.ExchangeDateTime),
                ExchangeRate = ((decimal)v2.ExchangeRate),
                ExchangeTableId = v2.ExchangeTableId,
                HasAttachment = ((bool)v2.HasAttachment),
                HasNote = ((bool)v2.HasNote),
                IsoCurrencyCode = v2.IsoCurrencyCode,
                IsOpen = ((bool)v2.IsOpen),
                IsRejected = ((bool)v2.IsRejected),
                LinkedTransactionNumber = ((int)v2.LinkedTransactionNumber),
                NontaxableAmount = ((decimal)v2.NontaxableAmount),
                OriginatingBillingExtendedAmount = ((decimal)v2.OriginatingBillingExtendedAmount),
                OriginatingBillingUnitAmount = ((decimal)v2.OriginatingBillingUnitAmount),
                OriginatingCostExtendedAmount = ((decimal)v2.OriginatingCostExtendedAmount),
                OriginatingCostUnitAmount = ((decimal)v2.OriginatingCostUnitAmount),
                PayCodeId = v2.PayCodeId,
                PayGroupId = v2.PayGroupId,
                ProjectId = v2.ProjectId,
                PurchaseTaxId = v2.PurchaseTaxId,
                ReasonCodeId = v2.ReasonCodeId,
                ReasonNote = v2.ReasonNote,
                RespondToMessageNumber = ((int)v2.RespondToMessageNumber),
                StatementTransaction = ((StatementTransaction)v2.StatementTransaction),
                SubCostCategory = ((int)v2.SubCostCategory),
                SubCostCategoryString = v2.SubCostCategoryString,
                SubmittedDateTime = v2.SubmittedDateTime,
                TaskId = v2.TaskId,
                TaskNumber = ((int)v2.TaskNumber),
                TransactionDate = ((System.DateTime)v2.TransactionDate),
                TransactionDescription = v2.TransactionDescription,
                TransactionNumber = ((int)v2.TransactionNumber),
                UserDefinedCurrency1 = ((decimal)v2.UserDefinedCurrency1),
                UserDefinedCurrency2 = ((decimal)v2.UserDefinedCurrency2),
                UserDefinedDate1 = ((System.Nullable<System.DateTime>)v2.UserDefinedDate1),
                UserDefinedDate2 = ((System.Nullable<System.DateTime>)v2.UserDefinedDate2),
                UserDefinedString1 = v2.UserDefinedString1,
                UserDefinedString2 = v2.UserDefinedString2,
                UserId = v2.UserId,
                VendorInvoiceNumber = v2.VendorInvoiceNumber,
            };
        }
    }
}
