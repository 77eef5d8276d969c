/*
 * Saves a time entry from just the company, user, task, date, submission time and cost quantity.
 */
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.TimeExpense
{
    public class SaveTimeTransactionUsingDefaultsRequest
    {
        public string CompanyId { get; set; }

        /// <summary>
        /// Quantity for the cost (PR.HOURS.WORKED).
        /// </summary>
        public decimal CostQuantity { get; set; }

        public DateTime SubmittedDateTime { get; set; }

        public int TaskNumber { get; set; }

        /// <summary>
        /// Only TransactionDate goes through DateOnlyConverter, while SubmittedDateTime keeps its
        /// time part.
        /// </summary>
        [JsonConverter(typeof(DateOnlyConverter))]
        public DateTime TransactionDate { get; set; }

        public string UserId { get; set; }
    }
}
