/*
 * Asks to submit a set of transactions, identified by number, for one company and user at a given
 * time, and converts the request to and from the V2 form. Null converts to null; otherwise all
 * four properties are copied.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    using Newtonsoft.Json;
    using System;

    public class SaveSubmissionTransactionsRequest
    {
        [JsonProperty("CompanyId")]
        public string CompanyId { get; set; }

        /// <summary>
        /// Unlike the nullable timestamp on the get request, this timestamp cannot be null: a
        /// missing value deserializes as DateTime.MinValue.
        /// </summary>
        [JsonProperty("SubmissionDateTime")]
        public DateTime SubmissionDateTime { get; set; }

        /// <summary>
        /// A null or empty collection is passed through as it is, and nothing here checks the
        /// numbers.
        /// </summary>
        [JsonProperty("TransactionNumbers")]
        public IntCollection TransactionNumbers { get; set; }

        [JsonProperty("UserId")]
        public string UserId { get; set; }

        public static implicit operator V2.TimeExpense.SaveSubmissionTransactionsRequest(SaveSubmissionTransactionsRequest v1)
        {
            if (v1 == null)
            {
                return null;
            }

            return new V2.TimeExpense.SaveSubmissionTransactionsRequest()
            {
                CompanyId = v1.CompanyId,
                SubmissionDateTime = v1.SubmissionDateTime,
                TransactionNumbers = v1.TransactionNumbers,
                UserId = v1.UserId,
            };
        }

        public static implicit operator SaveSubmissionTransactionsRequest(V2.TimeExpense.SaveSubmissionTransactionsRequest v2)
        {
            if (v2 == null)
            {
                return null;
            }

            return new SaveSubmissionTransactionsRequest()
            {
                CompanyId = v2.CompanyId,
                SubmissionDateTime = v2.SubmissionDateTime,
                TransactionNumbers = v2.TransactionNumbers,
                UserId = v2.UserId,
            };
        }
    }
}
