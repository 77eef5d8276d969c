/*
 * Describes one time entry: billing, cost and payroll quantities and amounts, approval and
 * rejection flags, cost categories, a reason code and note, user-defined fields and a nested
 * statement transaction. It converts implicitly to and from the V2 TimeTransaction. Both operators
 * map null to null and otherwise assign all 38 properties onto a new instance.
 * UpdateTimeTransactionRequest in this namespace holds one of these as its Transaction.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense;

#region UsingStatements


using V2Prime = IxsaRen.ProjectCost.WebSuite.DataContracts.V2;
using V1 = IxsaRen.ProjectCost.WebSuite.DataContracts.V1;
using V2 = IxsaRen.ProjectCost.WebSuite.DataContracts.V2;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
  public class TimeTransaction
  {

    #region Lifecycle

    public TimeTransaction()
    {
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Every value is assigned as it is, and no extended amount is recomputed from quantity times
    /// unit amount. For example, BillingQuantity 2 and BillingUnitAmount 50 arrive together with
    /// whatever BillingExtendedAmount the source held, whether 100 or not.
    /// </summary>
    public static implicit operator V2Prime.TimeExpense.TimeTransaction(TimeTransaction v1)
    {
      return
        v1 == null
        ? null
        : new V2.TimeExpense.TimeTransaction()
        {
          BillingDescription = v1.BillingDescription,
          BillingExtendedAmount = v1.BillingExtendedAmount,
          BillingIsApproved = v1.BillingIsApproved,
          BillingQuantity = v1.BillingQuantity,
          BillingUnitAmount = v1.BillingUnitAmount,
          CostCategory = v1.CostCategory,
          CostCategoryString = v1.CostCategoryString,
          CostExtendedAmount = v1.CostExtendedAmount,
          CostIsApproved = v1.CostIsApproved,
          CostQuantity = v1.CostQuantity,
          CostUnitAmount = v1.CostUnitAmount,
          HasAttachment = v1.HasAttachment,
          HasNote = v1.HasNote,
          IsOpen = v1.IsOpen,
          IsRejected = v1.IsRejected,
          PayCodeId = v1.PayCodeId,
          PayGroupId = v1.PayGroupId,
          PayrollQuantity = v1.PayrollQuantity,
          ProjectId = v1.ProjectId,
          ReasonCodeId = v1.ReasonCodeId,
          ReasonNote = v1.ReasonNote,
          RespondToMessageNumber = v1.RespondToMessageNumber,
          StatementTransaction = v1.StatementTransaction,
          SubCostCategory = v1.SubCostCategory,
          SubCostCategoryString = v1.SubCostCategoryString,
          SubmittedDateTime = v1.SubmittedDateTime,
          TaskId = v1.TaskId,
          TaskNumber = v1.TaskNumber,
          TransactionDate = v1.TransactionDate,
          TransactionDescription = v1.TransactionDescription,
          TransactionNumber = v1.TransactionNumber,
          UserDefinedCurrency1 = v1.UserDefinedCurrency1,
          UserDefinedCurrency2 = v1.UserDefinedCurrency2,
          UserDefinedDate1 = v1.UserDefinedDate1,
          UserDefinedDate2 = v1.UserDefinedDate2,
          UserDefinedString1 = v1.UserDefinedString1,
          UserDefinedString2 = v1.UserDefinedString2,
          UserId = v1.UserId
        };
    }

    /// <summary>
    /// Here the unqualified TimeTransaction resolves to this V1 class, because the enclosing
    /// namespace is searched before the imported V2 namespace. That is why the V2 type is written
    /// through the V2Prime alias.
    /// </summary>
    public static implicit operator TimeTransaction(V2Prime.TimeExpense.TimeTransaction v2)
    {
      return
        v2 == null
        ? null
        : new TimeTransaction()
        {
          BillingDescription = v2.BillingDescription,
          BillingExtendedAmount = v2.BillingExtendedAmount,
          BillingIsApproved = v2.BillingIsApproved,
          BillingQuantity = v2.BillingQuantity,
          BillingUnitAmount = v2.BillingUnitAmount,
          CostCategory = v2.CostCategory,
          CostCategoryString = v2.CostCategoryString,
          CostExtendedAmount = v2.CostExtendedAmount,
          CostIsApproved = v2.CostIsApproved,
          CostQuantity = v2.CostQuantity,
          CostUnitAmount = v2.CostUnitAmount,
          HasAttachment = v2.HasAttachment,
          HasNote = v2.HasNote,
          IsOpen = v2.IsOpen,
          IsRejected = v2.IsRejected,
          PayCodeId = v2.PayCodeId,
          PayGroupId = v2.PayGroupId,
          PayrollQuantity = v2.PayrollQuantity,
          ProjectId = v2.ProjectId,
          ReasonCodeId = v2.ReasonCodeId,
          ReasonNote = v2.ReasonNote,
          RespondToMessageNumber = v2.RespondToMessageNumber,
          StatementTransaction = v2.StatementTransaction,
          SubCostCategory = v2.SubCostCategory,
          SubCostCategoryString = v2.SubCostCategoryString,
          SubmittedDateTime = v2.SubmittedDateTime,
          TaskId = v2.TaskId,
          TaskNumber = v2.TaskNumber,
          TransactionDate = v2.TransactionDate,
          TransactionDescription = v2.TransactionDescription,
          TransactionNumber = v2.TransactionNumber,
          UserDefinedCurrency1 = v2.UserDefinedCurrency1,
          UserDefinedCurrency2 = v2.UserDefinedCurrency2,
          UserDefinedDate1 = v2.UserDefinedDate1,
          UserDefinedDate2 = v2.UserDefinedDate2,
          UserDefinedString1 = v2.UserDefinedString1,
          UserDefinedString2 = v2.UserDefinedString2,
          UserId = v2.UserId
        };
    }

    #endregion

    #region Private Methods

    #endregion

    #region Public Properties

    [JsonProperty]
    public string BillingDescription { get; set; }

    [JsonProperty]
    public bool BillingIsApproved { get; set; }

    [JsonProperty]
    public decimal BillingExtendedAmount { get; set; }

    [JsonProperty]
    public decimal BillingQuantity { get; set; }

    [JsonProperty]
    public decimal BillingUnitAmount { get; set; }

    /// <summary>
    /// CostCategory and CostCategoryString are separate fields that both operators carry. Nothing
    /// here keeps them consistent, and the same holds for SubCostCategory and its string.
    /// </summary>
    [JsonProperty]
    public int CostCategory { get; set; }

    [JsonProperty]
    public string CostCategoryString { get; set; }

    [JsonProperty]
    public decimal CostExtendedAmount { get; set; }

    [JsonProperty]
    public bool CostIsApproved { get; set; }

    [JsonProperty]
    public decimal CostQuantity { get; set; }

    [JsonProperty]
    public decimal CostUnitAmount { get; set; }

    [JsonProperty]
    public bool HasAttachment { get; set; }

    [JsonProperty]
    public bool HasNote { get; set; }

    [JsonProperty]
    public bool IsOpen { get; set; }

    [JsonProperty]
    public bool IsRejected { get; set; }

    [JsonProperty]
    public string PayCodeId { get; set; }

    [JsonProperty]
    public string PayGroupId { get; set; }

    /// <summary>
    /// A decimal quantity kept separately from CostQuantity and BillingQuantity; each of the three
    /// is carried independently.
    /// </summary>
    [JsonProperty]
    public decimal PayrollQuantity { get; set; }

    [JsonProperty]
    public string ProjectId { get; set; }

    [JsonProperty]
    public string ReasonCodeId { get; set; }

    [JsonProperty]
    public string ReasonNote { get; set; }

    /// <summary>
    /// A plain int, so an absent value reads as 0 after deserialization.
    /// </summary>
    [JsonProperty]
    public int RespondToMessageNumber { get; set; }

    /// <summary>
    /// Assigned whole in both directions, so how it moves between versions depends on its own type,
    /// unlike the scalar fields around it.
    /// </summary>
    [JsonProperty]
    public StatementTransaction StatementTransaction { get; set; }

    [JsonProperty]
    public int SubCostCategory { get; set; }

    [JsonProperty]
    public string SubCostCategoryString { get; set; }

    /// <summary>
    /// Not nullable, unlike SubmissionTransaction.SubmittedDateTime. A missing JSON value leaves
    /// DateTime.MinValue, and the default DateTime format applies because no DateOnlyConverter is
    /// set.
    /// </summary>
    [JsonProperty]
    public DateTime SubmittedDateTime { get; set; }

    [JsonProperty]
    public string TaskId { get; set; }

    [JsonProperty]
    public int TaskNumber { get; set; }

    /// <summary>
    /// TransactionDate and both user-defined dates go through DateOnlyConverter. The user-defined
    /// dates are nullable, so they can be null where TransactionDate cannot.
    /// </summary>
    [JsonConverter(typeof(DateOnlyConverter))]
    [JsonProperty]
    public DateTime TransactionDate { get; set; }

    [JsonProperty]
    public string TransactionDescription { get; set; }

    [JsonProperty]
    public int TransactionNumber { get; set; }

    /// <summary>
    /// User-defined currency amounts are non-nullable decimals, so they are 0 when absent from the
    /// JSON.
    /// </summary>
    [JsonProperty]
    public decimal UserDefinedCurrency1 { get; set; }

    [JsonProperty]
    public decimal UserDefinedCurrency2 { get; set; }

    [JsonConverter(typeof(DateOnlyConverter))]
    [JsonProperty]
    public DateTime? UserDefinedDate1 { get; set; }

    [JsonConverter(typeof(DateOnlyConverter))]
    [JsonProperty]
    public DateTime? UserDefinedDate2 { get; set; }

    [JsonProperty]
    public string UserDefinedString1 { get; set; }

    [JsonProperty]
    public string UserDefinedString2 { get; set; }

    [JsonProperty]
    public string UserId { get; set; }

    #endregion
  }
}
