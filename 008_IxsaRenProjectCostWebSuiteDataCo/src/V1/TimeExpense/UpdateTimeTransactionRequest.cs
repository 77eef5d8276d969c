/*
 * Carries a V1 request to update a time transaction, with changed attachments and a note, for a
 * company and user. It converts implicitly to and from the V2 request: null maps to null, and
 * other input maps to a new instance with the five properties assigned.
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
  public class UpdateTimeTransactionRequest
  {

    #region Lifecycle

    public UpdateTimeTransactionRequest()
    {
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Transaction holds the V1 TimeTransaction. If the V2 request types it as the V2
    /// TimeTransaction, this assignment runs the implicit operator in TimeTransaction, which maps
    /// each field and passes null through.
    /// </summary>
    public static implicit operator V2Prime.TimeExpense.UpdateTimeTransactionRequest(UpdateTimeTransactionRequest v1)
    {
      return
        v1 == null
        ? null
        : new V2.TimeExpense.UpdateTimeTransactionRequest()
        {
          ChangedAttachments = v1.ChangedAttachments,
          CompanyId = v1.CompanyId,
          RecordNote = v1.RecordNote,
          Transaction = v1.Transaction,
          UserId = v1.UserId
        };
    }

    public static implicit operator UpdateTimeTransactionRequest(V2Prime.TimeExpense.UpdateTimeTransactionRequest v2)
    {
      return
        v2 == null
        ? null
        : new UpdateTimeTransactionRequest()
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

    [JsonProperty]
    public ChangedAttachmentCollection ChangedAttachments { get; set; }

    [JsonProperty]
    public string CompanyId { get; set; }

    [JsonProperty]
    public RecordNote RecordNote { get; set; }

    /// <summary>
    /// Resolves to TimeTransaction in this namespace rather than the one imported from V2, because
    /// the enclosing namespace is searched first.
    /// </summary>
    [JsonProperty]
    public TimeTransaction Transaction { get; set; }

    [JsonProperty]
    public string UserId { get; set; }

    #endregion
  }
}
