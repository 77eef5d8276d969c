/*
 * Returns the number of a saved time transaction in V1 form and converts it both ways to the V2
 * response. Null gives null; otherwise the number is copied.
 */
namespace IxsaRen.ProjectCost.WebSuite.DataContracts.V1.TimeExpense
{
    using Newtonsoft.Json;

    public class SaveTimeTransactionResponse
    {
        /// <summary>
        /// This defaults to 0 when the field is absent from the JSON.
        /// </summary>
        [JsonProperty("TransactionNumber")]
        public int TransactionNumber { get; set; }

        public static implicit operator V2.TimeExpense.SaveTimeTransactionResponse(SaveTimeTransactionResponse v1)
        {
            if (v1 == null)
            {
                return null;
            }

            return new V2.TimeExpense.SaveTimeTransactionResponse()
            {
                TransactionNumber = v1.TransactionNumber,
            };
        }

        public static implicit operator SaveTimeTransactionResponse(V2.TimeExpense.SaveTimeTransactionResponse v2)
        {
            if (v2 == null)
            {
                return null;
            }

            return new SaveTimeTransactionResponse()
            {
                TransactionNumber = v2.TransactionNumber,
            };
        }
    }
}
