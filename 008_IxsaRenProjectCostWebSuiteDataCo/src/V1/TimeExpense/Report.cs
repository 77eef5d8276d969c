/*
 * Holds a V1 report entry with an id, title and description, and converts it to and from the V2
 * report. Null maps to null; any other value has all three strings copied.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    using Newtonsoft.Json;

    public class Report
    {
        [JsonProperty("Id")]
        public string Id { get; set; }

        [JsonProperty("Title")]
        public string Title { get; set; }
        
        [JsonProperty("ReportDescription")]
        public string ReportDescription { get; set; }

        public static implicit operator V2.TimeExpense.Report(Report v1)
        {
            if (v1 == null)
            {
                return null;
            }

            // The strings are assigned by reference, but strings are immutable, so neither object
            // can change the other through them.
            return new V2.TimeExpense.Report()
            {
                Id = v1.Id,
                ReportDescription = v1.ReportDescription,
                Title = v1.Title,
            };
        }

        public static implicit operator Report(V2.TimeExpense.Report v2)
        {
            if (v2 == null)
            {
                return null;
            }

            return new Report()
            {
                Id = v2.Id,
                ReportDescription = v2.ReportDescription,
                Title = v2.Title,
            };
        }
    }
}
