/*
 * Carries a date range, a project and time and expense choices for a report, and renders them as
 * indented text lines through ToString.
 */
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    /// <summary>
    /// Represents the required data to prepare a report for viewing.
    /// </summary>
    public class PrepareReportRequest : Request
    {
        public PrepareReportRequest()
        {
        }

        /// <summary>
        /// DateBegin and DateEnd use DateOnlyConverter, while ReportDateTime keeps default DateTime
        /// serialization.
        /// </summary>
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime DateBegin { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime DateEnd { get; set; }

        public bool IncludeExpense { get; set; }

        public bool IncludeTime { get; set; }

        public string ProjectId { get; set; }

        public DateTime ReportDateTime { get; set; }

        /// <summary>
        /// Each field prints on its own line with two leading spaces and a trailing newline, for
        /// example "  IncludeTime: True". The dates use the current culture's default format.
        /// </summary>
        public override string ToString()
        {
            return
            string.Format("  DateBegin: {0}\n" +
                          "  DateEnd: {1}\n" +
                          "  IncludeExpense: {2}\n" +
                          "  IncludeTime: {3}\n" +
                          "  ProjectId: {4}\n" +
                          "  ReportDateTime: {5}\n",
                          DateBegin,
                          DateEnd,
                          IncludeExpense,
                          IncludeTime,
                          ProjectId,
                          ReportDateTime);
        }
    }
}
