/*
 * Wraps a V1 request to save an expense transaction and its note for a company and user, and
 * converts it implicitly to and from the V2 request. A null request converts to null; otherwise
 * the four properties are assigned onto a new instance.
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
  public class SaveExpenseTransactionRequest
  {

    #region Lifecycle

    public SaveExpenseTransactionRequest()
    {
    }

    #endregion

    #region Public Methods

    public static implicit operator V2Prime.TimeExpense.SaveExpenseTransactionRequest(SaveExpenseTransactionRequest v1)
    {
      return
        v1 == null
        ? null
        : new V2.TimeExpense.SaveExpenseTransactionRequest()
        {
          CompanyId = v1.CompanyId,
          RecordNote = v1.RecordNote,
          Transaction = v1.Transaction,
          UserId = v1.UserId
        };
    }

    /// <summary>
    /// Here the unqualified SaveExpenseTransactionRequest resolves to this V1 class, because the
    /// enclosing namespace is searched before the imported V2 namespace. The V2 type can only be
    /// reached through the alias.
    /// </summary>
    public static implicit operator SaveExpenseTransactionRequest(V2Prime.TimeExpense.SaveExpenseTransactionRequest v2)
    {
      return
        v2 == null
        ? null
        : new SaveExpenseTransactionRequest()
        {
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

    [JsonProperty]
    public string CompanyId { get; set; }

    /// <summary>
    /// RecordNote and ExpenseTransaction have no version prefix, so they resolve to types in this
    /// namespace if such types exist there, and otherwise through the imported V2 namespace.
    /// </summary>
    [JsonProperty]
    public RecordNote RecordNote { get; set; }

    [JsonProperty]
    public ExpenseTransaction Transaction { get; set; }

    [JsonProperty]
    public string UserId { get; set; }

    #endregion
  }
}
