/*
 * Carries a V1 request for submission transactions (company, user and an optional submission time)
 * and converts it to and from the V2 contract of the same name. Each implicit operator maps null
 * to null and otherwise copies the three properties one for one, so a round trip keeps all three
 * values.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    using Newtonsoft.Json;
    using System;

    public class GetSubmissionTransactionsRequest
    {
        /// <summary>
        /// JsonProperty fixes the wire name, so renaming the C# property leaves the JSON unchanged.
        /// </summary>
        [JsonProperty("CompanyId")]
        public string CompanyId { get; set; }

        /// <summary>
        /// This is nullable, so a payload without the field leaves it null rather than
        /// DateTime.MinValue, and null passes through both conversions unchanged.
        /// </summary>
        [JsonProperty("SubmissionDateTime")]
        public DateTime? SubmissionDateTime { get; set; }

        [JsonProperty("UserId")]
        public string UserId { get; set; }

        public static implicit operator V2.TimeExpense.GetSubmissionTransactionsRequest(GetSubmissionTransactionsRequest v1)
        {
            if (v1 == null)
            {
                return null;
            }

            return new V2.TimeExpense.GetSubmissionTransactionsRequest()
            {
                CompanyId = v1.CompanyId,
                SubmissionDateTime = v1.SubmissionDateTime,
                UserId = v1.UserId,
            };
        }

        public static implicit operator GetSubmissionTransactionsRequest(V2.TimeExpense.GetSubmissionTransactionsRequest v2)
        {
            if (v2 == null)
            {
                return null;
            }

            return new GetSubmissionTransactionsRequest()
            {
                CompanyId = v2.CompanyId,
                SubmissionDateTime = v2.SubmissionDateTime,
                UserId = v2.UserId,
            };
        }
    }
}
