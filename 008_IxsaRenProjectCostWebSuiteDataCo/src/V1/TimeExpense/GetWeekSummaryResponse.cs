/*
 * Holds the V1 week-summary result, which is two collections of project-task summaries, and
 * converts it implicitly to and from the V2 response. Null converts to null. Any other input gives
 * a new instance with both collections assigned across.
 */
using System.ComponentModel.DataAnnotations;
using IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense;
using Newtonsoft.Json;

#region UsingStatements


using V2Prime = IxsaRen.ProjectCost.WebSuite.DataContracts.V2;
using V1 = IxsaRen.ProjectCost.WebSuite.DataContracts.V1;
using V2 = IxsaRen.ProjectCost.WebSuite.DataContracts.V2;

#endregion

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
  public class GetWeekSummaryResponse
  {

    #region Lifecycle

    public GetWeekSummaryResponse()
    {
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Each collection is assigned in one step, with no per-item mapping in this operator. Whether
    /// the V2 object ends up sharing or holding different collection objects depends on how the
    /// collection types of the two versions relate.
    /// </summary>
    public static implicit operator V2Prime.TimeExpense.GetWeekSummaryResponse(GetWeekSummaryResponse v1)
    {
      return
        v1 == null
        ? null
        : new V2.TimeExpense.GetWeekSummaryResponse()
        {
          ProjectTaskSummaries = v1.ProjectTaskSummaries,
          RecentProjectTaskSummaries = v1.RecentProjectTaskSummaries
        };
    }

    public static implicit operator GetWeekSummaryResponse(V2Prime.TimeExpense.GetWeekSummaryResponse v2)
    {
      return
        v2 == null
        ? null
        : new GetWeekSummaryResponse()
        {
          ProjectTaskSummaries = v2.ProjectTaskSummaries,
          RecentProjectTaskSummaries = v2.RecentProjectTaskSummaries
        };
    }

    #endregion

    #region Private Methods

    #endregion

    #region Public Properties

    [JsonProperty]
    public WeekSummaryProjectTaskCollection ProjectTaskSummaries { get; set; }

    [JsonProperty]
    public WeekSummaryRecentProjectTaskCollection RecentProjectTaskSummaries { get; set; }

    #endregion
  }
}
