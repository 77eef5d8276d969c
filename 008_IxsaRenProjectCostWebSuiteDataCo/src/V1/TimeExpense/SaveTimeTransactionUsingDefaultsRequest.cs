/*
 * Requests a time entry from a short set of inputs: company, user, task number, a cost quantity,
 * the transaction date and the submission time. Implicit operators convert it to and from the V2
 * request, returning null for null and otherwise copying all six properties.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    using Newtonsoft.Json;
    using System;

    public class SaveTimeTransactionUsingDefaultsRequest
    {
        [JsonProperty("CompanyId")]
        public string CompanyId { get; set; }

        /// <summary>
        /// As a decimal, a quantity such as 7.5 is held exactly and copied unchanged in both
        /// conversions.
        /// </summary>
        [JsonProperty("CostQuantity")]
        public decimal CostQuantity { get; set; }

        /// <summary>
        /// There are two different dates. TransactionDate goes through DateOnlyConverter, while
        /// SubmittedDateTime uses the default DateTime handling, and either one stays
        /// DateTime.MinValue if it is absent.
        /// </summary>
        [JsonProperty("SubmittedDateTime")]
        public DateTime SubmittedDateTime { get; set; }

        /// <summary>
        /// An absent task number deserializes as 0.
        /// </summary>
        [JsonProperty("TaskNumber")]
        public int TaskNumber { get; set; }

        [JsonConverter(typeof(DateOnlyConverter))]
        [JsonProperty("TransactionDate")]
        public DateTime TransactionDate { get; set; }

        [JsonProperty("UserId")]
        public string UserId { get; set; }

        public static implicit operator V2.TimeExpense.SaveTimeTransactionUsingDefaultsRequest(SaveTimeTransactionUsingDefaultsRequest v1)
        {
            if (v1 == null)
            {
                return null;
            }

            return new V2.TimeExpense.SaveTimeTransactionUsingDefaultsRequest()
            {
                CompanyId = v1.CompanyId,
                CostQuantity = v1.CostQuantity,
                SubmittedDateTime = v1.SubmittedDateTime,
                TaskNumber = v1.TaskNumber,
                TransactionDate = v1.TransactionDate,
                UserId = v1.UserId,
            };
        }

        public static implicit operator SaveTimeTransactionUsingDefaultsRequest(V2.TimeExpense.SaveTimeTransactionUsingDefaultsRequest v2)
        {
            if (v2 == null)
            {
                return null;
            }

            return new SaveTimeTransactionUsingDefaultsRequest()
            {
                CompanyId = v2.CompanyId,
                CostQuantity = v2.CostQuantity,
                SubmittedDateTime = v2.SubmittedDateTime,
                TaskNumber = v2.TaskNumber,
                TransactionDate = v2.TransactionDate,
                UserId = v2.UserId,
            };
        }
    }
}
