/*
 * Summarizes one submission as its optional timestamp and a count of transactions, and converts
 * that pair to and from the V2 submission. Null input yields null.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    using Newtonsoft.Json;
    using System;

    public class Submission
    {
        /// <summary>
        /// This is nullable, so a submission without a timestamp stays null through JSON and both
        /// conversions, while TransactionCount defaults to 0.
        /// </summary>
        [JsonProperty("SubmissionDateTime")]
        public DateTime? SubmissionDateTime { get; set; }

        [JsonProperty("TransactionCount")]
        public int TransactionCount { get; set; }

        public static implicit operator V2.TimeExpense.Submission(Submission v1)
        {
            if (v1 == null)
            {
                return null;
            }

            return new V2.TimeExpense.Submission()
            {
                SubmissionDateTime = v1.SubmissionDateTime,
                TransactionCount = v1.TransactionCount,
            };
        }

        public static implicit operator Submission(V2.TimeExpense.Submission v2)
        {
            if (v2 == null)
            {
                return null;
            }

            return new Submission()
            {
                SubmissionDateTime = v2.SubmissionDateTime,
                TransactionCount = v2.TransactionCount,
            };
        }
    }
}
