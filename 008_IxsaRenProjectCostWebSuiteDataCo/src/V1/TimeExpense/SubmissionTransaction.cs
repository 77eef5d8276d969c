/*
 * Describes one submitted line that carries both a time and an expense amount, along with its
 * project, task, pay code, voucher details and the same details for a linked voucher. It converts
 * implicitly to and from the V2 SubmissionTransaction. Both operators map null to null and
 * otherwise copy all 29 properties onto a new instance, with one assignment per property. Amounts
 * are moved as they are; nothing here reconciles document amounts with remaining amounts.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

#region UsingStatements


using V2Prime = IxsaRen.ProjectCost.WebSuite.DataContracts.V2;
using V1 = IxsaRen.ProjectCost.WebSuite.DataContracts.V1;
using V2 = IxsaRen.ProjectCost.WebSuite.DataContracts.V2;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
  public class SubmissionTransaction
  {

    #region Lifecycle

    public SubmissionTransaction()
    {
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Keep this initializer and the reverse one in step. A property left out of one direction
    /// comes back as its default after a round trip: null for strings, 0 for numbers, false for
    /// flags.
    /// </summary>
    public static implicit operator V2Prime.TimeExpense.SubmissionTransaction(SubmissionTransaction v1)
    {
      return
        v1 == null
        ? null
        : new V2.TimeExpense.SubmissionTransaction()
        {
          BillingDescription = v1.BillingDescription,
          CreditCardName = v1.CreditCardName,
          ExpenseAmount = v1.ExpenseAmount,
          LinkedTransactionNumber = v1.LinkedTransactionNumber,
          LinkedVoucherDocumentAmount = v1.LinkedVoucherDocumentAmount,
          LinkedVoucherNumber = v1.LinkedVoucherNumber,
          LinkedVoucherRemainingAmount = v1.LinkedVoucherRemainingAmount,
          LinkedVoucherStatus = v1.LinkedVoucherStatus,
          PayCodeDescription = v1.PayCodeDescription,
          PayCodeId = v1.PayCodeId,
          ProjectDescription = v1.ProjectDescription,
          ProjectId = v1.ProjectId,
          Status = v1.Status,
          StatusChangedDate = v1.StatusChangedDate,
          SubmittedDateTime = v1.SubmittedDateTime,
          TaskDescription = v1.TaskDescription,
          TaskId = v1.TaskId,
          TimeAmount = v1.TimeAmount,
          TransactionDate = v1.TransactionDate,
          TransactionDescription = v1.TransactionDescription,
          TransactionIsRejected = v1.TransactionIsRejected,
          TransactionNumber = v1.TransactionNumber,
          TransactionType = v1.TransactionType,
          UserId = v1.UserId,
          VendorInvoiceNumber = v1.VendorInvoiceNumber,
          VoucherDocumentAmount = v1.VoucherDocumentAmount,
          VoucherNumber = v1.VoucherNumber,
          VoucherRemainingAmount = v1.VoucherRemainingAmount,
          VoucherStatus = v1.VoucherStatus
        };
    }

    /// <summary>
    /// The values assigned back are exactly those read from the V2 object. For example,
    /// TransactionNumber 42 and a null SubmittedDateTime survive a V1-to-V2-to-V1 round trip as 42
    /// and null.
    /// </summary>
    public static implicit operator SubmissionTransaction(V2Prime.TimeExpense.SubmissionTransaction v2)
    {
      return
        v2 == null
        ? null
        : new SubmissionTransaction()
        {
          BillingDescription = v2.BillingDescription,
          CreditCardName = v2.CreditCardName,
          ExpenseAmount = v2.ExpenseAmount,
          LinkedTransactionNumber = v2.LinkedTransactionNumber,
          LinkedVoucherDocumentAmount = v2.LinkedVoucherDocumentAmount,
          LinkedVoucherNumber = v2.LinkedVoucherNumber,
          LinkedVoucherRemainingAmount = v2.LinkedVoucherRemainingAmount,
          LinkedVoucherStatus = v2.LinkedVoucherStatus,
          PayCodeDescription = v2.PayCodeDescription,
          PayCodeId = v2.PayCodeId,
          ProjectDescription = v2.ProjectDescription,
          ProjectId = v2.ProjectId,
          Status = v2.Status,
          StatusChangedDate = v2.StatusChangedDate,
          SubmittedDateTime = v2.SubmittedDateTime,
          TaskDescription = v2.TaskDescription,
          TaskId = v2.TaskId,
          TimeAmount = v2.TimeAmount,
          TransactionDate = v2.TransactionDate,
          TransactionDescription = v2.TransactionDescription,
          TransactionIsRejected = v2.TransactionIsRejected,
          TransactionNumber = v2.TransactionNumber,
          TransactionType = v2.TransactionType,
          UserId = v2.UserId,
          VendorInvoiceNumber = v2.VendorInvoiceNumber,
          VoucherDocumentAmount = v2.VoucherDocumentAmount,
          VoucherNumber = v2.VoucherNumber,
          VoucherRemainingAmount = v2.VoucherRemainingAmount,
          VoucherStatus = v2.VoucherStatus
        };
    }

    #endregion

    #region Private Methods

    #endregion

    #region Public Properties

    [JsonProperty]
    public string BillingDescription { get; set; }

    [JsonProperty]
    public string CreditCardName { get; set; }

    /// <summary>
    /// Amounts are non-nullable decimals. A member missing from incoming JSON therefore leaves 0
    /// rather than null, and a zero cannot be told apart from an absent value.
    /// </summary>
    [JsonProperty]
    public decimal ExpenseAmount { get; set; }

    /// <summary>
    /// This is a plain int, so an absent linked transaction reads as 0 after deserialization.
    /// </summary>
    [JsonProperty]
    public int LinkedTransactionNumber { get; set; }

    [JsonProperty]
    public decimal LinkedVoucherDocumentAmount { get; set; }

    [JsonProperty]
    public string LinkedVoucherNumber { get; set; }

    [JsonProperty]
    public decimal LinkedVoucherRemainingAmount { get; set; }

    [JsonProperty]
    public string LinkedVoucherStatus { get; set; }

    [JsonProperty]
    public string PayCodeDescription { get; set; }

    [JsonProperty]
    public string PayCodeId { get; set; }

    [JsonProperty]
    public string ProjectDescription { get; set; }

    [JsonProperty]
    public string ProjectId { get; set; }

    [JsonProperty]
    public string Status { get; set; }

    /// <summary>
    /// StatusChangedDate and TransactionDate are serialized through DateOnlyConverter.
    /// SubmittedDateTime below uses the serializer's default DateTime handling, so changing either
    /// choice changes the JSON format that clients see.
    /// </summary>
    [JsonConverter(typeof(DateOnlyConverter))]
    [JsonProperty]
    public DateTime StatusChangedDate { get; set; }

    /// <summary>
    /// Nullable, so this value can be absent. TimeTransaction's SubmittedDateTime, by contrast, is
    /// a non-nullable DateTime.
    /// </summary>
    [JsonProperty]
    public DateTime? SubmittedDateTime { get; set; }

    [JsonProperty]
    public string TaskDescription { get; set; }

    [JsonProperty]
    public string TaskId { get; set; }

    [JsonProperty]
    public decimal TimeAmount { get; set; }

    [JsonConverter(typeof(DateOnlyConverter))]
    [JsonProperty]
    public DateTime TransactionDate { get; set; }

    [JsonProperty]
    public string TransactionDescription { get; set; }

    /// <summary>
    /// A non-nullable bool, so a missing JSON member deserializes as false rather than being
    /// rejected.
    /// </summary>
    [JsonProperty]
    public bool TransactionIsRejected { get; set; }

    [JsonProperty]
    public int TransactionNumber { get; set; }

    /// <summary>
    /// TransactionType has no version prefix, and this file imports no V2 namespace. It therefore
    /// resolves through the enclosing namespaces and the file's using directives.
    /// </summary>
    [JsonProperty]
    public TransactionType TransactionType { get; set; }

    [JsonProperty]
    public string UserId { get; set; }

    [JsonProperty]
    public string VendorInvoiceNumber { get; set; }

    /// <summary>
    /// Voucher and linked-voucher amounts are independent fields. Nothing here checks that a
    /// remaining amount stays within its document amount.
    /// </summary>
    [JsonProperty]
    public decimal VoucherDocumentAmount { get; set; }

    [JsonProperty]
    public string VoucherNumber { get; set; }

    [JsonProperty]
    public decimal VoucherRemainingAmount { get; set; }

    [JsonProperty]
    public string VoucherStatus { get; set; }

    #endregion
  }
}
