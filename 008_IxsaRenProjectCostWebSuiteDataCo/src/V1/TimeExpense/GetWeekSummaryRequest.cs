/*
 * Carries the V1 week-summary request, which holds a company, a user and a start date, and
 * converts it implicitly to and from the V2 request. V1 callers can therefore hand it to V2 code
 * without writing a mapping. Both operators return null for null input and otherwise build a new
 * object, one property at a time.
 */
using System;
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
  public class GetWeekSummaryRequest
  {

    #region Lifecycle

    public GetWeekSummaryRequest()
    {
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// V2Prime and V2 alias the same namespace, so the declared return type and the constructed
    /// type are the same type. A property left out of either initializer keeps its default value
    /// after conversion, so a new property must be added to both operators.
    /// </summary>
    public static implicit operator V2Prime.TimeExpense.GetWeekSummaryRequest(GetWeekSummaryRequest v1)
    {
      return
        v1 == null
        ? null
        : new V2.TimeExpense.GetWeekSummaryRequest()
        {
          CompanyId = v1.CompanyId,
          StartDate = v1.StartDate,
          UserId = v1.UserId
        };
    }

    public static implicit operator GetWeekSummaryRequest(V2Prime.TimeExpense.GetWeekSummaryRequest v2)
    {
      return
        v2 == null
        ? null
        : new GetWeekSummaryRequest()
        {
          CompanyId = v2.CompanyId,
          StartDate = v2.StartDate,
          UserId = v2.UserId
        };
    }

    #endregion

    #region Private Methods

    #endregion

    #region Public Properties

    [JsonProperty]
    public string CompanyId { get; set; }

    [JsonProperty]
    [JsonConverter(typeof(DateOnlyConverter))]
    public DateTime StartDate { get; set; }

    [JsonProperty]
    public string UserId { get; set; }

    #endregion
  }
}
