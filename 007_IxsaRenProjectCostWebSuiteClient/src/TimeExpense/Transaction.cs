/*
 * Gives client code an editable wrapper around a time and expense transaction contract. Most
 * properties read and write straight through to the wrapped contract, while approval, status,
 * note, attachment and numbering fields are read-only. A transaction is either wrapped from an
 * existing contract and keyed by its number, or created new for a given type with a blank contract
 * and a Guid key. Implicit conversions pass the same contract object in and out, so edits made
 * through the wrapper show in the contract converted out.
 */
using System;
using IxsaRen.ProjectCost.WebSuite.DataContracts;
using IxsaRen.ProjectCost.WebSuite.Shared.Extensions;
using TransactionDataContract = IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.Transaction;

namespace IxsaRen.ProjectCost.WebSuite.Client.TimeExpense
{
    public class Transaction : IEquatable<Transaction>
    {
        /// <summary>
        /// Fixed at construction and not recomputed. A loaded transaction keys on its
        /// TransactionNumber and a new one on a Guid. A new transaction keeps its Guid key even if
        /// its contract later gets a number.
        /// </summary>
        readonly string transactionKey;
        TransactionDataContract transactionField;

        /// <summary>
        /// Creates an unsaved transaction. The private constructor first sets up the blank contract
        /// and Guid key, and then the type is stored on that contract.
        /// </summary>
        public Transaction(TransactionType transactionType) : this()
        {
            TransactionType = transactionType;
        }

        /// <summary>
        /// Wraps the given contract without copying it. Wrappers over contracts with the same
        /// TransactionNumber are equal even if their other fields differ.
        /// </summary>
        public Transaction(TransactionDataContract transaction)
        {
            if (transaction == null) throw new ArgumentNullException("transaction");

            transactionField = transaction;
            transactionKey = this.GetKey(transaction.TransactionNumber);
        }

        Transaction()
        {
            transactionField = new TransactionDataContract();
            // Each call keys on a fresh Guid, so new transactions are told apart even though all
            // of them have number zero. Zero also makes TransactionNumberDisplay render as an
            // empty string.
            transactionField.TransactionNumber = 0;
            transactionKey = this.GetKey(Guid.NewGuid());

            // Every string field starts as "" rather than null, so reading any of them on a new
            // transaction gives an empty string. Value-type fields keep whatever the new contract
            // holds.
            transactionField.BillingDescription = String.Empty;
            transactionField.CostCategoryString = String.Empty;
            transactionField.CreditCardName = String.Empty;
            transactionField.CurrencyId = String.Empty;
            transactionField.ExchangeTableId = String.Empty;
            transactionField.IsoCurrencyCode = String.Empty;
            // A new transaction starts open and not rejected. Neither flag has a setter here, so
            // client code cannot change them through this wrapper.
            transactionField.IsOpen = true;
            transactionField.IsRejected = false;
            transactionField.PayCodeId = String.Empty;
            transactionField.PayGroupId = String.Empty;
            transactionField.ProjectId = String.Empty;
            transactionField.PurchaseTaxId = String.Empty;
            transactionField.ReasonCodeId = String.Empty;
            transactionField.ReasonNote = String.Empty;
            // The note starts as an empty note with NoteOperation.None instead of null, so
            // RecordNote.NoteText can be read straight away.
            transactionField.RecordNote = new DataContracts.RecordNote() { NoteOperation = NoteOperation.None, NoteText = String.Empty };
            transactionField.TaskId = String.Empty;
            transactionField.TransactionDescription = String.Empty;
            transactionField.UserDefinedString1 = String.Empty;
            transactionField.UserDefinedString2 = String.Empty;
            transactionField.UserId = String.Empty;
            transactionField.VendorInvoiceNumber = String.Empty;
        }

        /// <summary>
        /// Setters from here on write directly into the wrapped contract, with no validation,
        /// rounding or change tracking in between.
        /// </summary>
        public string BillingDescription { 
            get { return transactionField.BillingDescription; }
            set { transactionField.BillingDescription = value; }
        }

        public decimal BillingExtendedAmount { 
            get { return transactionField.BillingExtendedAmount; }
            set { transactionField.BillingExtendedAmount = value; }
        }

        /// <summary>
        /// Read-only here, like the other approval, status and numbering flags below. Their values
        /// come from the wrapped contract or the new-transaction defaults.
        /// </summary>
        public bool BillingIsApproved { get { return transactionField.BillingIsApproved; } }

        public decimal BillingQuantity { 
            get { return transactionField.BillingQuantity; }
            set { transactionField.BillingQuantity = value; }
        }

        public decimal BillingUnitAmount { 
            get { return transactionField.BillingUnitAmount; }
            set { transactionField.BillingUnitAmount = value; }
        }

        /// <summary>
        /// CostCategory and CostCategoryString are separate contract fields. Setting one does not
        /// update the other, and the same holds for SubCostCategory and SubCostCategoryString.
        /// </summary>
        public int CostCategory { 
            get { return transactionField.CostCategory; }
            set { transactionField.CostCategory = value; }
        }

        public string CostCategoryString { 
            get { return transactionField.CostCategoryString; }
            set { transactionField.CostCategoryString = value; }
        }

        public decimal CostExtendedAmount { 
            get { return transactionField.CostExtendedAmount; }
            set { transactionField.CostExtendedAmount = value; }
        }

        public bool CostIsApproved { get { return transactionField.CostIsApproved; } }

        public decimal CostQuantity { 
            get { return transactionField.CostQuantity; }
            set { transactionField.CostQuantity = value; }
        }

        public decimal CostUnitAmount { 
            get { return transactionField.CostUnitAmount; }
            set { transactionField.CostUnitAmount = value; }
        }

        public string CreditCardName { 
            get { return transactionField.CreditCardName; }
            set { transactionField.CreditCardName = value; }
        }

        public string CurrencyId { 
            get { return transactionField.CurrencyId; }
            set { transactionField.CurrencyId = value; }
        }

        public DateTime ExchangeDateTime { 
            get { return transactionField.ExchangeDateTime; }
            set { transactionField.ExchangeDateTime = value; }
        }

        public decimal ExchangeRate { 
            get { return transactionField.ExchangeRate; }
            set { transactionField.ExchangeRate = value; }
        }

        public string ExchangeTableId { 
            get { return transactionField.ExchangeTableId; }
            set { transactionField.ExchangeTableId = value; }
        }

        public bool HasAttachment { get { return transactionField.HasAttachment; } }

        public bool HasNote { get { return transactionField.HasNote; } }

        /// <summary>
        /// Read-only, unlike CurrencyId. A new transaction starts with it empty.
        /// </summary>
        public string IsoCurrencyCode { get { return transactionField.IsoCurrencyCode; } }

        public bool IsOpen { get { return transactionField.IsOpen; } }

        public bool IsRejected { get { return transactionField.IsRejected; } }

        /// <summary>
        /// Read-only; when it is non-zero, TransactionNumberDisplay appends it in parentheses.
        /// </summary>
        public int LinkedTransactionNumber { get { return transactionField.LinkedTransactionNumber; } }

        public decimal NontaxableAmount { 
            get { return transactionField.NontaxableAmount; }
            set { transactionField.NontaxableAmount = value; }
        }

        /// <summary>
        /// No conversion through ExchangeRate happens here; each originating amount is stored
        /// exactly as set.
        /// </summary>
        public decimal OriginatingBillingExtendedAmount { 
            get { return transactionField.OriginatingBillingExtendedAmount; }
            set { transactionField.OriginatingBillingExtendedAmount = value; }
        }

        public decimal OriginatingBillingUnitAmount { 
            get { return transactionField.OriginatingBillingUnitAmount; }
            set { transactionField.OriginatingBillingUnitAmount = value; }
        }

        public decimal OriginatingCostExtendedAmount { 
            get { return transactionField.OriginatingCostExtendedAmount; }
            set { transactionField.OriginatingCostExtendedAmount = value; }
        }

        public decimal OriginatingCostUnitAmount { 
            get { return transactionField.OriginatingCostUnitAmount; }
            set { transactionField.OriginatingCostUnitAmount = value; }
        }

        public string PayCodeId { 
            get { return transactionField.PayCodeId; }
            set { transactionField.PayCodeId = value; }
        }

        public string PayGroupId { 
            get { return transactionField.PayGroupId; }
            set { transactionField.PayGroupId = value; }
        }

        public decimal PayrollQuantity { 
            get { return transactionField.PayrollQuantity; }
            set { transactionField.PayrollQuantity = value; }
        }

        public string ProjectId { 
            get { return transactionField.ProjectId; }
            set { transactionField.ProjectId = value; }
        }

        public string PurchaseTaxId { 
            get { return transactionField.PurchaseTaxId; }
            set { transactionField.PurchaseTaxId = value; }
        }

        public string ReasonCodeId { 
            get { return transactionField.ReasonCodeId; }
            set { transactionField.ReasonCodeId = value; }
        }

        public string ReasonNote { 
            get { return transactionField.ReasonNote; }
            set { transactionField.ReasonNote = value; }
        }

        public DataContracts.RecordNote RecordNote { 
            get { return transactionField.RecordNote; }
            set { transactionField.RecordNote = value; }
        }

        public int RespondToMessageNumber { 
            get { return transactionField.RespondToMessageNumber; }
            set { transactionField.RespondToMessageNumber = value; }
        }

        public int SubCostCategory { 
            get { return transactionField.SubCostCategory; }
            set { transactionField.SubCostCategory = value; }
        }

        public string SubCostCategoryString { 
            get { return transactionField.SubCostCategoryString; }
            set { transactionField.SubCostCategoryString = value; }
        }

        public string TaskId { 
            get { return transactionField.TaskId; }
            set { transactionField.TaskId = value; }
        }

        public int TaskNumber { 
            get { return transactionField.TaskNumber; }
            set { transactionField.TaskNumber = value; }
        }

        public DateTime TransactionDate { 
            get { return transactionField.TransactionDate; }
            set { transactionField.TransactionDate = value; }
        }

        public string TransactionDescription { 
            get { return transactionField.TransactionDescription; }
            set { transactionField.TransactionDescription = value; }
        }

        /// <summary>
        /// Zero for a transaction made through the TransactionType constructor, otherwise whatever
        /// the wrapped contract carries.
        /// </summary>
        public int TransactionNumber { get { return transactionField.TransactionNumber; } }

        public string TransactionNumberDisplay
        {
            // Each format has a positive section, an empty negative section (so the first section
            // serves all non-zero values) and a zero section '' that prints nothing. In a culture
            // that groups with commas, number 1234 with linked 56 gives "1,234  (56)", with linked
            // 0 gives "1,234", and a new transaction gives "".
            get { return String.Format("{0:#,#;;''}{1:  (#,#);;''}", TransactionNumber, LinkedTransactionNumber); }
        }

        public TransactionType TransactionType { 
            get { return transactionField.TransactionType; }
            set { transactionField.TransactionType = value; }
        }

        public decimal UserDefinedCurrency1 { 
            get { return transactionField.UserDefinedCurrency1; }
            set { transactionField.UserDefinedCurrency1 = value; }
        }

        public decimal UserDefinedCurrency2 { 
            get { return transactionField.UserDefinedCurrency2; }
            set { transactionField.UserDefinedCurrency2 = value; }
        }

        public DateTime? UserDefinedDate1 { 
            get { return transactionField.UserDefinedDate1; }
            set { transactionField.UserDefinedDate1 = value; }
        }

        public DateTime? UserDefinedDate2 { 
            get { return transactionField.UserDefinedDate2; }
            set { transactionField.UserDefinedDate2 = value; }
        }

        public string UserDefinedString1 { 
            get { return transactionField.UserDefinedString1; }
            set { transactionField.UserDefinedString1 = value; }
        }

        public string UserDefinedString2 { 
            get { return transactionField.UserDefinedString2; }
            set { transactionField.UserDefinedString2 = value; }
        }

        public string UserId { 
            get { return transactionField.UserId; }
            set { transactionField.UserId = value; }
        }

        public string VendorInvoiceNumber { 
            get { return transactionField.VendorInvoiceNumber; }
            set { transactionField.VendorInvoiceNumber = value; }
        }

        /// <summary>
        /// Builds a new wrapper on each conversion, so converting the same contract twice gives two
        /// distinct objects that still compare equal by number.
        /// </summary>
        public static implicit operator Transaction(TransactionDataContract transaction)
        {
            if (transaction == null) return null;
            return new Transaction(transaction);
        }

        public static implicit operator IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense.Transaction(Transaction transaction)
        {
            if (transaction == null) return null;
            // Returns the live contract, not a copy, so later edits through this wrapper still
            // change the object returned here.
            return transaction.transactionField;
        }

        public static bool operator ==(Transaction transaction1, Transaction transaction2)
        {
            return Equals(transaction1, transaction2);
        }

        public static bool operator !=(Transaction transaction1, Transaction transaction2)
        {
            return !(transaction1 == transaction2);
        }

        public bool Equals(Transaction other)
        {
            // Casting to object keeps these as reference checks; the overloaded == here would call
            // back into Equals without end.
            if ((object)other == null) return false;
            if ((object)other == (object)this) return true;
            return transactionKey == other.transactionKey;
        }

        public sealed override bool Equals(object obj)
        {
            return Equals(obj as Transaction);
        }

        public override int GetHashCode()
        {
            // Uses only transactionKey, as Equals does, so a transaction stays findable in a hash
            // set or dictionary after its other fields are edited.
            return transactionKey.GetHashCode();
        }
    }
}
