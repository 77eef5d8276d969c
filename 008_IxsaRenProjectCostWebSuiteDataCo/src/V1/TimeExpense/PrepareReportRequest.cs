/*
 * Describes a V1 report preparation request: company, user, project, a begin and end date, flags
 * for including time and expense entries, and a report timestamp. Implicit operators convert it to
 * and from the V2 request by copying all eight properties, returning null for null input. ToString
 * gives a multi-line text dump of most of the values.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    using Newtonsoft.Json;
    using System;

    public class PrepareReportRequest
    {
        [JsonProperty("CompanyId")]
        public string CompanyId { get; set; }

        /// <summary>
        /// The two date bounds go through DateOnlyConverter, while ReportDateTime uses the default
        /// DateTime handling.
        /// </summary>
        [JsonConverter(typeof(DateOnlyConverter))]
        [JsonProperty("DateBegin")]
        public DateTime DateBegin { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        [JsonProperty("DateEnd")]
        public DateTime DateEnd { get; set; }

        /// <summary>
        /// The two include flags are independent, and nothing here requires either one to be true.
        /// </summary>
        [JsonProperty("IncludeExpense")]
        public bool IncludeExpense { get; set; }

        [JsonProperty("IncludeTime")]
        public bool IncludeTime { get; set; }

        [JsonProperty("ProjectId")]
        public string ProjectId { get; set; }

        /// <summary>
        /// This is non-nullable, so a payload that lacks it leaves DateTime.MinValue, which the
        /// conversions carry across unchanged.
        /// </summary>
        [JsonProperty("ReportDateTime")]
        public DateTime ReportDateTime { get; set; }

        [JsonProperty("UserId")]
        public string UserId { get; set; }

        public static implicit operator V2.TimeExpense.PrepareReportRequest(PrepareReportRequest v1)
        {
            if (v1 == null)
            {
                return null;
            }

            return new V2.TimeExpense.PrepareReportRequest()
            {
                CompanyId = v1.CompanyId,
                DateBegin = v1.DateBegin,
                DateEnd = v1.DateEnd,
                IncludeExpense = v1.IncludeExpense,
                IncludeTime = v1.IncludeTime,
                ProjectId = v1.ProjectId,
                ReportDateTime = v1.ReportDateTime,
                UserId = v1.UserId,
            };
        }

        public static implicit operator PrepareReportRequest(V2.TimeExpense.PrepareReportRequest v2)
        {
            if (v2 == null)
            {
                return null;
            }

            return new PrepareReportRequest()
            {
                CompanyId = v2.CompanyId,
                DateBegin = v2.DateBegin,
                DateEnd = v2.DateEnd,
                IncludeExpense = v2.IncludeExpense,
                IncludeTime = v2.IncludeTime,
                ProjectId = v2.ProjectId,
                ReportDateTime = v2.ReportDateTime,
                UserId = v2.UserId,
            };
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Each name and value pair becomes one line: two spaces, the name, a colon, the value
            // and a newline. Six properties are listed; CompanyId and UserId are not. A null
            // ProjectId prints as nothing after the colon. Booleans print as True or False, so a
            // set IncludeTime gives "  IncludeTime: True" followed by a newline. Dates use the
            // current culture's default format.
            return string.Format(
                "  {0}: {1}\n" +
                "  {2}: {3}\n" +
                "  {4}: {5}\n" +
                "  {6}: {7}\n" +
                "  {8}: {9}\n" +
                "  {10}: {11}\n",
                nameof(this.DateBegin), this.DateBegin,
                nameof(this.DateEnd), this.DateEnd,
                nameof(this.IncludeExpense), this.IncludeExpense,
                nameof(this.IncludeTime), this.IncludeTime,
                nameof(this.ProjectId), this.ProjectId,
                nameof(this.ReportDateTime), this.ReportDateTime);
        }
    }
}
