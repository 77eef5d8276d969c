/*
 * Returns the transaction number from a V1 time-transaction update and converts it implicitly to
 * and from the V2 response. Null passes through; otherwise the single number is copied into a new
 * instance.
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
  public class UpdateTimeTransactionResponse
  {

    #region Lifecycle

    public UpdateTimeTransactionResponse()
    {
    }

    #endregion

    #region Public Methods

    public static implicit operator V2Prime.TimeExpense.UpdateTimeTransactionResponse(UpdateTimeTransactionResponse v1)
    {
      return
        v1 == null
        ? null
        : new V2.TimeExpense.UpdateTimeTransactionResponse()
        {
          TransactionNumber = v1.TransactionNumber
        };
    }

    public static implicit operator UpdateTimeTransactionResponse(V2Prime.TimeExpense.UpdateTimeTransactionResponse v2)
    {
      return
        v2 == null
        ? null
        : new UpdateTimeTransactionResponse()
        {
          TransactionNumber = v2.TransactionNumber
        };
    }

    #endregion

    #region Private Methods

    #endregion

    #region Public Properties

    /// <summary>
    /// A plain int, so JSON with no number deserializes to 0. The conversions pass that 0 on
    /// unchanged: a V2 response holding 0 becomes a V1 response holding 0.
    /// </summary>
    [JsonProperty]
    public int TransactionNumber { get; set; }

    #endregion
  }
}
