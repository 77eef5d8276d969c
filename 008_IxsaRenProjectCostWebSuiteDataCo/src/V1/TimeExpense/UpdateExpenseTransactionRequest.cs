/*
 * Carries a V1 request to update an expense transaction, with its changed attachments and note,
 * for a company and user. It converts implicitly to and from the V2 request. Null converts to
 * null; otherwise the five properties are assigned onto a new instance.
 */
using System.ComponentModel.DataAnnotations;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V2.TimeExpense;
using Newtonsoft.Json;

#region UsingStatements


using V2Prime = IxsaRen.ProjectCost.WebSuite.DataContracts.V2;
using V1 = IxsaRen.ProjectCost.WebSuite.DataContracts.V1;
using V2 = IxsaRen.ProjectCost.WebSuite.DataContracts.V2;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
  public class UpdateExpenseTransactionRequest
  {

    #region Lifecycle

    public UpdateExpenseTransactionRequest()
    {
    }

    #endregion

    #region Public Methods
    
    /// <summary>
    /// Spelled with the V1 and V2 aliases instead of V2Prime. Because V2Prime and V2 name the same
    /// namespace, these operators convert between the same pair of types as in the sibling request
    /// classes.
    /// </summary>
    public static implicit operator V2.TimeExpense.UpdateExpenseTransactionRequest(V1.TimeExpense.UpdateExpenseTransactionRequest v1)
    {
      return 
        v1 == null
        ? null
        : new V2.TimeExpense.UpdateExpenseTransactionRequest()
        {
          ChangedAttachments = v1.ChangedAttachments,
          CompanyId = v1.CompanyId,
          RecordNote = v1.RecordNote,
          Transaction = v1.Transaction,
          UserId = v1.UserId
        };
    }

    public static implicit operator V1.TimeExpense.UpdateExpenseTransactionRequest(V2.TimeExpense.UpdateExpenseTransactionRequest v2)
    {
      return 
        v2 == null 
        ? null 
        : new V1.TimeExpense.UpdateExpenseTransactionRequest()
        {
          ChangedAttachments = v2.ChangedAttachments,
          CompanyId = v2.CompanyId,
          RecordNote = v2.RecordNote,
          Transaction = v2.Transaction,
          UserId = v2.UserId
        };
    }

    #endregion

    #region Private Methods

    #endregion

    #region Public Properties

    /// <summary>
    /// ChangedAttachments, RecordNote and Transaction are each assigned whole by both operators.
    /// How they move between versions depends on their own types, not on this class.
    /// </summary>
    [JsonProperty]
    public ChangedAttachmentCollection ChangedAttachments { get; set; }

    [JsonProperty]
    public string CompanyId { get; set; }

    [JsonProperty]
    public RecordNote RecordNote { get; set; }

    [JsonProperty]
    public ExpenseTransaction Transaction { get; set; }

    [JsonProperty]
    public string UserId { get; set; }

    #endregion
  }
}
