/*
 * Lists the available reports, each with an identifier, title and description, in a settable
 * collection.
 */
using System.Collections.ObjectModel;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    public class GetReportsResponse
    {
        public GetReportsResponse(
            Collection<Report> reports)
        {
            Reports = reports;
        }

        public Collection<Report> Reports { get; set; }

        /// <summary>
        /// As a nested type it is referred to as GetReportsResponse.Report outside this class.
        /// </summary>
        public class Report
        {
            public string Id { get; set; }

            public string Title { get; set; }

            public string ReportDescription { get; set; }
        }
    }
}
