/*
 * Names an existing time transaction by number and supplies a cost quantity, a reason code and a
 * note, for a company and user. It converts this V1 request implicitly to and from the V2 request.
 * Null converts to null; otherwise the six string and number properties are copied onto a new
 * instance, so the two objects share no mutable state.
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
  public class UpdateTimeTransactionUsingDefaultsRequest
  {

    #region Lifecycle

    public UpdateTimeTransactionUsingDefaultsRequest()
    {
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// This operator constructs its result through V2Prime, where sibling files write V2. Both
    /// aliases name the same namespace, so the type is the same.
    /// </summary>
    public static implicit operator V2Prime.TimeExpense.UpdateTimeTransactionUsingDefaultsRequest(UpdateTimeTransactionUsingDefaultsRequest v1)
    {
      return
        v1 == null
        ? null
        : new V2Prime.TimeExpense.UpdateTimeTransactionUsingDefaultsRequest()
        {
          CompanyId = v1.CompanyId,
          CostQuantity = v1.CostQuantity,
          ReasonCodeId = v1.ReasonCodeId,
          ReasonNote = v1.ReasonNote,
          TransactionNumber = v1.TransactionNumber,
          UserId = v1.UserId
        };
    }

    public static implicit operator UpdateTimeTransactionUsingDefaultsRequest(V2Prime.TimeExpense.UpdateTimeTransactionUsingDefaultsRequest v2)
    {
      return
        v2 == null
        ? null
        : new UpdateTimeTransactionUsingDefaultsRequest()
        {
          CompanyId = v2.CompanyId,
          CostQuantity = v2.CostQuantity,
          ReasonCodeId = v2.ReasonCodeId,
          ReasonNote = v2.ReasonNote,
          TransactionNumber = v2.TransactionNumber,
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
    /// CostQuantity is a decimal and TransactionNumber an int, so both arrive as 0 when missing
    /// from the JSON. A request for transaction 0 therefore cannot be told apart from one that gave
    /// no number.
    /// </summary>
    [JsonProperty]
    public decimal CostQuantity { get; set; }

    [JsonProperty]
    public string ReasonCodeId { get; set; }

    [JsonProperty]
    public string ReasonNote { get; set; }

    [JsonProperty]
    public int TransactionNumber { get; set; }

    [JsonProperty]
    public string UserId { get; set; }

    #endregion
  }
}
