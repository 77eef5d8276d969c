/*
 * Records one reason message on a transaction: who wrote it, the action and code, the note, when
 * it was written and which earlier message it answers.
 */
using Newtonsoft.Json;
using System;

namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V2
{
    public class ReasonMessage
    {
        [JsonProperty("authorUserId")]
        public string AuthorUserId { get; set; }

        [JsonProperty("authorUserName")]
        public string AuthorUserName { get; set; }

        [JsonProperty("authorUserType")]
        public UserType AuthorUserType { get; set; }

        [JsonProperty("reasonAction")]
        public ReasonAction ReasonAction { get; set; }

        [JsonProperty("reasonCodeDescription")]
        public string ReasonCodeDescription { get; set; }

        [JsonProperty("reasonCodeId")]
        public string ReasonCodeId { get; set; }

        /// <summary>
        /// Has no DateOnlyConverter, unlike the date-only fields elsewhere, so the serializer's
        /// default date handling applies and the time of day is kept.
        /// </summary>
        [JsonProperty("reasonMessageDateTime")]
        public DateTime ReasonMessageDateTime { get; set; }

        [JsonProperty("reasonNote")]
        public string ReasonNote { get; set; }

        /// <summary>
        /// Defaults to 0 when the key is absent from the JSON.
        /// </summary>
        [JsonProperty("respondToMessageNumber")]
        public int RespondToMessageNumber { get; set; }

        [JsonProperty("transactionNumber")]
        public int TransactionNumber { get; set; }

        [JsonProperty("transactionType")]
        public TransactionType TransactionType { get; set; }
    }
}
