namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    /// <summary>
    /// Response data required to find a report the service has prepared after receiving
    /// the PrepareReportRequest.
    /// </summary>
    public class PrepareReportResponse
    {
        /// <summary>
        /// Needed by the JSON serializer to create the object before it sets Context.
        /// </summary>
        public PrepareReportResponse()
        {
        }

        /// <summary>
        /// Holds the key the client uses to fetch the prepared report.
        /// </summary>
        public string Context { get; set; }
    }
}
